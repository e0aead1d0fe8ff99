/*
 * Gift message content is TEXT or HTML, with TEXT as the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesofGiftMessageValue
    {
        TEXT,
        HTML
    }
}
