/*
 * Lists the directions a message takes; ChangeTracking is zero, the default.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum MessageDirection
    {
        ChangeTracking,
        Inbound,
        Outbound,
        Request,
        Producer
    }
}
