using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// The fulfillment-status canonical model for e-pecas, as the bus carries it.
    /// </summary>
    public class FulfillmentsStatusEPecasMessage : RecordMessage
    {
        [JsonProperty("locationId", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationId { get; set; }
    }
}
