using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Body of a consumer ack: the receipt of the message taken from the queue.
    /// </summary>
    public class AckRequest<T>
    {
        public AckRequest(T receiptId)
        {
            ReceiptId = receiptId;
        }

        [JsonProperty("receiptId")]
        public T ReceiptId { get; }
    }
}
