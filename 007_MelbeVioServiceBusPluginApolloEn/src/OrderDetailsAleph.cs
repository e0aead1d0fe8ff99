/*
 * Carries an order's marketplace block, which Newtonsoft requires to be present and non-null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderDetailsAleph
    {
        [JsonProperty("marketplace", Required = Required.Always)]
        public OrderMarketplaceAleph Marketplace { get; set; }
    }
}
