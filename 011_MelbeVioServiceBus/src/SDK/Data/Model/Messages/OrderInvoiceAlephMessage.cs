using MelbeVio.ServiceBus.Data.Model.Messages;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Part of a canonical message; written from its callers.
    /// </summary>
    public class OrderInvoiceAlephMessage : MessagePart
    {
    }
}
