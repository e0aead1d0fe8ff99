/*
 * Lists cancellation reasons, from STOCKOUT to PICKUP_FAIL, with OTHER closing the list.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum CancelationReason
    {
        STOCKOUT,
        CUSTOMER_DECISION,
        CANCELED_PAYMENT,
        DELIVERY_FAILED,
        PICKUP_FAIL,
        OTHER
    }
}
