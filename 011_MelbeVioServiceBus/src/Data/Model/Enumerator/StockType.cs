/*
 * Lists the four stock types; PHYSICAL is zero and so the default.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum StockType
    {
        PHYSICAL,
        VIRTUAL,
        PRESALE,
        XDOCKING
    }
}
