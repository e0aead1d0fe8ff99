using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// The order canonical model for Aleph, as the bus carries it.
    /// </summary>
    public class OrderAlephMessage : RecordMessage
    {
        [JsonProperty("fulfillments", NullValueHandling = NullValueHandling.Ignore)]
        public FulfillmentLocationMessage[] Fulfillments { get; set; }
    }
}
