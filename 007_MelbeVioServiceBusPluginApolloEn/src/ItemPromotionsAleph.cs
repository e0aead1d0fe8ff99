/*
 * Records one promotion applied to an item: its code, description, discount and target SKU, all as
 * strings, so discount is text, not a number.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ItemPromotionsAleph
    {
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string code { get; set; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }
        
        [JsonProperty("discount", NullValueHandling = NullValueHandling.Ignore)]
        public string discount { get; set; }
        
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public string sku { get; set; }
    }
}
