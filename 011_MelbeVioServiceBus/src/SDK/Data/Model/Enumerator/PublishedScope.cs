/*
 * Lists the publishing scopes, pos or web, written in lower case as member names.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum PublishedScope
    {
        pos,
        web
    }
}
