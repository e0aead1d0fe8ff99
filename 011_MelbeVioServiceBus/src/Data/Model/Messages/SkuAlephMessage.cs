using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using MelbeVio.ServiceBus.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{

    /// <summary>
    /// Sku.
    /// </summary>
    [DataContract]
    public class SkuAlephMessage : ICanonicalModel, IDisposable
    {
        /// <summary>
        /// Gets or sets the sku identifier.
        /// </summary>
        /// <value>The sku identifier.</value>
        [Required]
        [JsonProperty("skuId", Required = Required.Always)]
        public string SkuId { get; set; }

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
        /// The property is named "Variations" but holds attribute messages, and it is written under
        /// the key "variations".
        /// </summary>
        [JsonProperty("variations", NullValueHandling = NullValueHandling.Ignore)]
        public AttributeAlephMessage[] Variations { get; set; }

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
        /// The property keeps its lowercase name; it is required and serialized as "productId".
        /// </summary>
        [Required]
        [JsonProperty("productId", Required = Required.Always)]
        public string productId { get; set; }

        /// <summary>
        /// This key, "variationOptions", differs from the one on VariationOptions below,
        /// "variationoptions", only by letter case. Both properties are written, and reading may
        /// match either key because Newtonsoft falls back to case-insensitive matching.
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
        /// This is a separate property from options with the same element type; each keeps its own
        /// value.
        /// </summary>
        [JsonProperty("variationoptions", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsAleph[] VariationOptions { get; set; }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public override string ToString()
        {
            // Unlike the other messages, this produces compact JSON with no indentation, and
            // Equals compares this text.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);

        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            // Equality is by compact JSON text with the exact type matched. GetHashCode is not
            // overridden, so equal SKUs need not share a hash code.
            return obj.GetType() == GetType() && ToString() == ((SkuAlephMessage)obj).ToString();
        }

        /// <summary>
        /// Always reports valid.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Nothing is released; this only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
