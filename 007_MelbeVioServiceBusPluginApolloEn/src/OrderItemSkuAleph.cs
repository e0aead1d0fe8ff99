/*
 * Describes the SKU nested in an order item: its codes, dimensions, attributes, identifiers and
 * variation options. Width and Widht share a single value, because Width's getter and setter
 * forward to Widht. Either JSON key therefore fills the same slot, and when the value is set,
 * serialization writes both "width" and "widht" with the same object.
 */
using System;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderItemSkuAleph
    {
        /// <summary>
        /// Starts as an empty string, so an unset SkuId is written as "" rather than omitted.
        /// Because NullValueHandling.Ignore also applies when reading, a JSON null leaves "" in
        /// place.
        /// </summary>
        private string skuId = "";

        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuId 
        { 
            get => skuId; 
            set => skuId = value; 
        }

        /// <summary>
        /// The "sku" key maps to SkuCompl, separate from the skuId key above.
        /// </summary>
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuCompl { get; set; }

        [JsonProperty("height", NullValueHandling = NullValueHandling.Ignore)]
        public UnitAleph Height { get; set; }

        [JsonProperty("length", NullValueHandling = NullValueHandling.Ignore)]
        public UnitAleph Length { get; set; }

        /// <summary>
        /// Has no storage of its own. If a payload carries both "width" and "widht", whichever key
        /// is read last wins.
        /// </summary>
        [JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)]
        public UnitAleph Width 
        { 
            get { return Widht;} 
            set { Widht = value; } 
        }

        /// <summary>
        /// Backing slot for Width; setting either property changes both.
        /// </summary>
        [JsonProperty("widht", NullValueHandling = NullValueHandling.Ignore)]
        public UnitAleph Widht 
        { 
            get; set; 
        }

        [JsonProperty("weight", NullValueHandling = NullValueHandling.Ignore)]
        public UnitAleph Weight { get; set; }

        /// <summary>
        /// A non-nullable bool, so it is always written, and a missing key leaves it false.
        /// </summary>
        [JsonProperty("requiresShipping", NullValueHandling = NullValueHandling.Ignore)]
        public bool RequiresShipping { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AttributeAlephMessage[] Attributes { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so it is always written, even when unset (DateTime.MinValue),
        /// in the millisecond Z format.
        /// </summary>
        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        [JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
        public IdentifierAlephMessage Identifiers { get; set; }

        /// <summary>
        /// The JSON key "variationOptions" fills the property named options.
        /// </summary>
        [JsonProperty("variationOptions", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsAleph[] options { get; set; }
    }
}
