/*
 * Lists the six treatment types, from STOCKOUT through DELIVERY_NOT_COLLECTED, numbered by
 * position.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum TreatmentType
    {
        STOCKOUT,
        PICKUP_FAIL,
        ORDER_NOT_PAID,
        DELIVERY_LOST,
        DELIVERY_FAILED,
        DELIVERY_NOT_COLLECTED
    }
}
