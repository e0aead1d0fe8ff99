using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// SKU payload nested inside an order item. Its SkuId is rewritten on read by RemoveSKU.
    /// </summary>
    public class OrderItemSkuEPecas 
    {
        /// <summary>
        /// Sku unique identifier in the seller system
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "skuId", Required = Required.Always)]
        public string SkuId {
            // The getter returns the stripped form, not the stored value. Json.NET also serializes
            // this stripped form. Example: "ABC-123" is written out as "123".
            get => RemoveSKU(skuId);
            // Stores the raw value unchanged. Only the getter applies RemoveSKU, so the field
            // keeps the prefixed text.
            set =>skuId = value;
        }
        
        /// <summary>
        /// Sku unique identifier in the other system
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "sku", Required = Required.Always)]
        public string Sku { get; set; }

        /// <summary>
        /// Default sku barcode followed by other optional barcodes, if threr are any  
        /// </summary>
        [JsonProperty(PropertyName = "barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Barcode { get; set; }

        /// <summary>
        /// SKU name
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "title", Required = Required.Always)]
        public string Title { get; set; }

        /// <summary>
        /// Sku weight
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "weight", Required = Required.Always)]
        public Unit Weight { get; set; }

        /// <summary>
        /// Sku width (x) dimension
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "width", Required = Required.Always)]
        public Unit Width { get; set; }

        /// <summary>
        /// Sku height (y) dimension
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "height", Required = Required.Always)]
        public Unit Height { get; set; }

        /// <summary>
        /// Sku length (z) dimension
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "length", Required = Required.Always)]
        public Unit Length { get; set; }



        /// <summary>
        /// Sku identifiers
        /// </summary>
        [JsonProperty(PropertyName = "identifiers", NullValueHandling = NullValueHandling.Ignore)]
        public IdentifierEPecasMessage Identifiers { get; set; }

        /// <summary>
        /// Sku attributes
        /// </summary>
        [JsonProperty(PropertyName = "attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AttributeEPecasMessage[] Attributes { get; set; }

        /// <summary>
        /// Indicates if the sku needs shipping
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "requiresShipping", Required = Required.Always)]
        public bool RequiresShipping { get; set; }

        /// <summary>
        /// Sku variation options
        /// </summary>
        [JsonProperty(PropertyName = "variationOptions", NullValueHandling = NullValueHandling.Ignore)]
        public MelbeVio.ServiceBus.SDK.Data.Model.Messages.VariationOptionsEPecas[] options { get; set; }


        /// <summary>
        /// Sku date of last update
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "updatedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }


        // this method is use to to remove the SKU word from the SkuId
        private string skuId = "";
        /// <summary>
        /// Returns what follows the first hyphen of value. Examples: "ABC-123" gives "123"
        /// and "A-B-C" gives "B-C".
        /// </summary>
        public string RemoveSKU(string value)
        {
            // Null, empty, whitespace-only and hyphen-free inputs all fail this test. A value that
            // has already been stripped, such as "123", also fails it.
            if (!String.IsNullOrWhiteSpace(value) && (value.Split('-').Length) > 1)
            {
                return value.Substring(value.IndexOf('-') + 1);
            }
            else
            {
                // A value without a hyphen is kept, so reading SkuId back after storing "123"
                // yields "123"; null and blank values become an empty string.
                return String.IsNullOrWhiteSpace(value) ? "" : value;
            }
        }
    }
}
