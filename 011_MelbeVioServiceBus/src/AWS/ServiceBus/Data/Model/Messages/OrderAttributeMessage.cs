using MelbeVio.ServiceBus.Data.Model.Messages;

namespace MelbeVio.AWS.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Attributes of an order message.
    /// </summary>
    public class OrderAttributeMessage : MessagePart
    {
    }
}
