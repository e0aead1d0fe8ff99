using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// The order canonical model for e-pecas, as the bus carries it.
    /// </summary>
    public class OrderEPecasMessage : RecordMessage
    {
        [JsonProperty("fulfillments", NullValueHandling = NullValueHandling.Ignore)]
        public FulfillmentLocationMessage[] Fulfillments { get; set; }
    }
}
