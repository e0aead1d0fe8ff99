/*
 * Lists fulfillment statuses, declared from PENDING through DELIVERED and then CANCELED, numbered
 * by position from zero.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum StatusFullfillment
    {
        PENDING,
        WAITING,
        PICKING,
        CHECKED,
        BILLING,
        BILLING_CONFIRMATION,
        INVOICED,
        SHIPPED,
        PICKUP_READY,
        DELIVERED,
        CANCELED,       
    }
}
