/*
 * Wraps the marketplace context of an order; deserialization throws if the marketplace object is
 * missing or null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class OrderDetailsAlephMessage
    {
        /// <summary>
        /// marketplace order context
        /// </summary>
        [JsonProperty("marketplace", Required = Required.Always)]
        public OrderMarketplaceAlephMessage Marketplace { get; set; }
    }
}
