/*
 * Lists order payment states DUE, PAID and CANCELED; DUE is zero, the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum StatusOrderPayment
    {
        DUE,
        PAID,
        CANCELED
    }
}
