/*
 * Identifies the marketplace an order came from. All three fields must be present and non-null
 * when read, and none may be null when written.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;

    public class OrderMarketplace
    {
        [JsonProperty("group", Required = Required.Always)]
        public string Group { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("referenceOrderId", Required = Required.Always)]
        public string ReferenceOrderId { get; set; }
    }
}
