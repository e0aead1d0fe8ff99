namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Part of a canonical message; written from its callers.
    /// </summary>
    public class OrderPayment : MessagePart
    {
    }
}
