/*
 * Lists who ships: carrier, store or marketplace, with carrier the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesofShipment
    {
        SHIPMENT_BY_CARRIER,
        SHIPMENT_BY_STORE,
        SHIPMENT_BY_MARKETPLACE
    }
}
