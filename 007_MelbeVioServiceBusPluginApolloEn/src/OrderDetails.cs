/*
 * Wraps the order's marketplace data, which must be present when deserializing.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;

    public class OrderDetails
    {
        [JsonProperty("marketplace", Required = Required.Always)]
        public OrderMarketplace Marketplace { get; set; }
    }
}
