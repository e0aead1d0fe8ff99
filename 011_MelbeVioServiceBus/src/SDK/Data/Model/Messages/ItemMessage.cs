/*
 * Ordered item line with a price, quantity and shipping price. The three numbers are non-nullable,
 * so the null-ignore setting never drops them, while skuId is dropped when null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class ItemMessage
    {
        [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Price { get; set; }

        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public int Quantity { get; set; }

        [JsonProperty("shippingPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal ShippingPrice { get; set; }

        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuId { get; set; }
    }
}
