/*
 * Holds the SKU detail nested in an order line: identifiers, dimensions as UnitEPecas, attributes
 * and variation options. The width value can be reached under two JSON keys that share one backing
 * property.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
	public class OrderItemSkuEPecas
	{
        /// <summary>
        /// Starts as an empty string, so SkuId reads "" rather than null until it is set. An unset
        /// instance still writes "skuId": "", and only an explicit null makes Ignore drop it.
        /// </summary>
        string skuId = "";
        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuId { get { return skuId; } set { skuId = value; } }

        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuCompl { get; set; }

        [JsonProperty("height", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Height { get; set; }

        [JsonProperty("length", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Length { get; set; }

        /// <summary>
        /// Width forwards to Widht, so serializing writes the same object under both "width" and
        /// "widht". On read, whichever of the two keys comes later in the JSON overwrites the
        /// other.
        /// </summary>
        [JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Width { get { return Widht; } set { Widht = value; } }

        [JsonProperty("widht", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Widht { get; set; }

        [JsonProperty("weight", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Weight { get; set; }

        [JsonProperty("requiresShipping", NullValueHandling = NullValueHandling.Ignore)]
        public bool RequiresShipping { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AttributeEPecasMessage[] Attributes { get; set; }

        /// <summary>
        /// UpdatedAt is a non-nullable DateTime, so it is always written, as DateTime.MinValue when
        /// unset.
        /// </summary>
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime UpdatedAt { get; set; }

        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        [JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
        public IdentifierEPecasMessage Identifiers { get; set; }

        [JsonProperty("variationOptions", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsEPecas[] options { get; set; }
    }

}
