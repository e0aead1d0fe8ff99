/*
 * Identifies a seller or broker by a required document number and an optional seller id.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class SellerBrokerAleph
    {
        [JsonProperty("documentNumber", Required = Required.Always)]
        public string documentNumber { get; set; }

        [JsonProperty("sellerId", NullValueHandling = NullValueHandling.Ignore)]
        public string sellerId { get; set; }
    }
}
