/*
 * Promotion applied to an item. description, discount and sku must be present in the JSON and
 * non-empty for validators. discount is text, so no numeric format is checked here, and code is
 * optional.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class ItemPromotions
    {
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }

        [Required]
        [JsonProperty("description", Required = Required.Always)]
        public string Description { get; set; }

        [Required]
        [JsonProperty("discount", Required = Required.Always)]
        public string Discount { get; set; }

        [Required]
        [JsonProperty("sku", Required = Required.Always)]
        public string Sku { get; set; }
    }
}
