/*
 * An order cancellation reason is either EXPIRED or REFUNDED; EXPIRED is the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum ReasonsOfCancelOrder
    {
        EXPIRED,
        REFUNDED
    }
}
