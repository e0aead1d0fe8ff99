/*
 * Holds freight cost and time figures for an order as long values. A JSON null leaves a field at
 * 0, and all four are always written because a long is never null.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;

    public class OrderFreightCosts
    {
        [JsonProperty("handlingPrice", NullValueHandling = NullValueHandling.Ignore)]
        public long HandlingPrice { get; set; }

        [JsonProperty("handlingTime", NullValueHandling = NullValueHandling.Ignore)]
        public long HandlingTime { get; set; }

        [JsonProperty("totalPrice", NullValueHandling = NullValueHandling.Ignore)]
        public long TotalPrice { get; set; }

        [JsonProperty("totalTime", NullValueHandling = NullValueHandling.Ignore)]
        public long TotalTime { get; set; }
    }
}
