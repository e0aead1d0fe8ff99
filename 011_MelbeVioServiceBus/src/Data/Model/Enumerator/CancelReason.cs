/*
 * Lists the cancel reasons, with OTHER as the catch-all entry.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum CancelReason
    {
        WITHDRAW,
        STOCKOUT,
        LOST,
        OTHER
    }
}
