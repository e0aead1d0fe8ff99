/*
 * Holds one promotion applied to an order: code, description and discount. All three are optional
 * strings that are omitted when null. The discount stays as text, so no numeric parsing happens
 * here.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderPromotionsAleph
    {
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string code { get; set; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }

        [JsonProperty("discount", NullValueHandling = NullValueHandling.Ignore)]
        public string discount { get; set; }
    }

}
