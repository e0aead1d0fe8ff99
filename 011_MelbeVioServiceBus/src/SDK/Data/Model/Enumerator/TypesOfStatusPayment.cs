/*
 * A payment status is DUE or COMPLETE; DUE is zero, the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesOfStatusPayment
    {
        DUE,
        COMPLETE
    }
}
