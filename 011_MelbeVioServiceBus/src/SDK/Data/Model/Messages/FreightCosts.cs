/*
 * Freight price and time figures held as nullable long, so only whole numbers fit. Each is omitted
 * from the JSON when null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class FreightCosts
    {
        [JsonProperty("handlingPrice", NullValueHandling = NullValueHandling.Ignore)]
        public long? HandlingPrice { get; set; }

        [JsonProperty("totalPrice", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalPrice { get; set; }

        [JsonProperty("totalTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? TotalTime { get; set; }

        [JsonProperty("handlingTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? HandlingTime { get; set; }
    }
}
