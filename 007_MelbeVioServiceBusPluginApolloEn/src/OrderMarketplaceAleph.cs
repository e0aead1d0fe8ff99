/*
 * Identifies the marketplace an order came from by group, name and reference order id; Newtonsoft
 * throws if any of the three keys is missing or null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderMarketplaceAleph
    {
        [JsonProperty("group", Required = Required.Always)]
        public string Group { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("referenceOrderId", Required = Required.Always)]
        public string ReferenceOrderId { get; set; }
    }

}
