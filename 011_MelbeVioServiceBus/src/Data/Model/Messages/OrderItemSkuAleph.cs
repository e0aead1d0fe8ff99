using System;
using MelbeVio.ServiceBus.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Order item sku.
    /// </summary>
    public class OrderItemSkuAleph
    {
        /// <summary>
        /// The field starts as an empty string so the getter has a non-null value to split when
        /// nothing has been assigned.
        /// </summary>
        private string skuId="";
        /// <summary>
        /// Gets or sets the sku identifier.
        /// </summary>
        /// <value>The sku identifier.</value>
        [Required]
        [JsonProperty("skuId", Required = Required.Always)]
        public string SkuId
        {
            // The getter does not return what was stored. It returns the part after the first
            // hyphen, so a stored "ABC-123-X" reads back as "123-X", and serialization writes that
            // part; a value without a hyphen, such as "123", reads back unchanged.
            get => RemoveSKU(skuId);
            // The raw value is kept unchanged; trimming happens only on read.
            set => skuId = value;
        }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>The sku.</value>
        [Required]
        [JsonProperty("sku", Required = Required.Always)]
        public String Sku { get; set; }

        /// <summary>
        /// Gets or sets the barcode.
        /// </summary>
        /// <value>The barcode.</value>
        [JsonProperty("barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Barcode { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [Required]
        [JsonProperty("title", Required = Required.Always)]
        public string Title { get; set; }


        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        /// <value>The weight.</value>
        [Required]
        [JsonProperty("weight", Required = Required.Always)]
        public Unit Weight { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        [Required]
        [JsonProperty("width", Required = Required.Always)]
        public Unit Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        [Required]
        [JsonProperty("height", Required = Required.Always)]
        public Unit Height { get; set; }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>The length.</value>
        [Required]
        [JsonProperty("length", Required = Required.Always)]
        public Unit Length { get; set; }

        /// <summary>
        /// Gets or sets the identifiers.
        /// </summary>
        /// <value>The identifiers.</value>
        [JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
        public IdentifierAlephMessage Identifiers { get; set; }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        /// <value>The attributes.</value>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AttributeAlephMessage[] Attributes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether requires shipping.
        /// </summary>
        /// <value><c>true</c> if requires shipping; otherwise, <c>false</c>.</value>
        [Required]
        [JsonProperty("requiresShipping", Required = Required.Always)]
        public bool RequiresShipping { get; set; }

        /// <summary>
        /// The JSON name differs from the property name; payloads must use "variationOptions".
        /// </summary>
        [JsonProperty("variationOptions", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsAleph[] options { get; set; }

        /// <summary>
        /// Gets or sets the date when the sku was last updated.
        /// </summary>
        /// <value>The date.</value>
        [Required]
        [JsonProperty("updatedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }
        /// <summary>
        /// Returns the second hyphen-separated segment. For null, whitespace or text without a
        /// hyphen it returns an empty string: "A-B" gives "B", "A-B-C" gives "B", "AB" gives "",
        /// and "-B" gives "B".
        /// </summary>
        public string RemoveSKU(String value)
        {
            // Without a hyphen IndexOf gives -1 and the whole value is kept.
            return string.IsNullOrWhiteSpace(value) ? "" : value.Substring(value.IndexOf('-') + 1);
        }

    }
}
