/*
 * A fulfillment is either PICKUP or SHIPMENT; PICKUP is the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesOfFulFillment
    {
        PICKUP,
        SHIPMENT
    }
}
