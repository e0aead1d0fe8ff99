/*
 * Lists the four message operations, up and down, each with a delivering variant.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum MessageOperation
    {
        MessageUp,
        MessageDown,
        MessageDownDelivering,
        MessageUpDelivering
    }
}
