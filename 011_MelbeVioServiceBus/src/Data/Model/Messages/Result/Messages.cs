namespace MelbeVio.ServiceBus.Data.Model.Messages.Result
{
    /// <summary>
    /// One message consumed from a queue; ReceiptId is handed back in its ack.
    /// </summary>
    public class Messages
    {
        public object Body { get; set; }
        public string MessageId { get; set; }
        public string ReceiptId { get; set; }
    }
}
