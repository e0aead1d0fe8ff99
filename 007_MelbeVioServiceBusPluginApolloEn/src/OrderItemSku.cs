/*
 * Describes the SKU of an order line, with its identifiers and four Unit measurements; every field
 * is required except Identifiers.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;

    public class OrderItemSku
    {

        /// <summary>
        /// Starts as an empty string, so a newly built instance serializes without tripping
        /// Required.Always on skuId; deserialization still rejects a missing or null skuId.
        /// </summary>
        private string skuId = "";
        [Required]
        [JsonProperty("skuId", Required = Required.Always)]

        public string SkuId { get => skuId; set => skuId = value; }

        /// <summary>
        /// The property name differs from the JSON name "sku"; the attribute controls the wire
        /// format.
        /// </summary>
        [Required]
        [JsonProperty("sku", Required = Required.Always)]

        public string SkuCompl { get; set; }

        [Required]
        [JsonProperty("height", Required = Required.Always)]

        public Unit Height { get; set; }

        [Required]
        [JsonProperty("length", Required = Required.Always)]

        public Unit Length { get; set; }

        [Required]
        [JsonProperty("width", Required = Required.Always)]

        public Unit Width { get; set; }

        [Required]
        [JsonProperty("weight", Required = Required.Always)]

        public Unit Weight { get; set; }

        [JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
        public IdentifierMessage Identifiers { get; set; }
    }
}
