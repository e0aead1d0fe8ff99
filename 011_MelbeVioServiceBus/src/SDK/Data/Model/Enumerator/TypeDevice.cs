/*
 * Lists device types DESKTOP, MOBILE and MIXED, with DESKTOP as the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypeDevice
    {
        DESKTOP,
        MOBILE,
        MIXED
    }
}
