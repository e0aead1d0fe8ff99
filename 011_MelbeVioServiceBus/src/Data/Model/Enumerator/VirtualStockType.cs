/*
 * Lists two virtual stock kinds; VIRTUAL_STOCK is zero and so the default.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum VirtualStockType
    {
        VIRTUAL_STOCK,
        XDOCKING_STOCK
    }
}
