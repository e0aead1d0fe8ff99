/*
 * Holds the marketplace group, name and reference order id; Json.NET throws when any of them is
 * missing or null, on read or write.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderMarketplaceEPecas
    {
        [JsonProperty("group", Required = Required.Always)]
        public string Group { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("referenceOrderId", Required = Required.Always)]
        public string ReferenceOrderId { get; set; }

    }
}
