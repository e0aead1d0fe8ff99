/*
 * Lists the four reason codes, with OTHERS as the catch-all entry.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum Reason
    {
        RUPTURE,
        XDOCKING,
        PRANG,
        OTHERS
    }
}
