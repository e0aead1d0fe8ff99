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
    /// Product.
    /// </summary>
    [DataContract]
    public class ProductAlephMessage : ICanonicalModel, IDisposable
    {
        /// <summary>
        /// Gets or sets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        [Required]
        [JsonProperty("productId", Required = Required.Always)]
        public string ProductId { get; set; }

        /// <summary>
        /// Gets or sets the UR.
        /// </summary>
        /// <value>The UR.</value>
        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public string URL { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [Required]
        [JsonProperty("title", Required = Required.Always)]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the brand.
        /// </summary>
        /// <value>The brand.</value>
        [Required]
        [JsonProperty("brand", Required = Required.Always)]
        public SimpleObjectAlephMessage Brand { get; set; }

        /// <summary>
        /// This property has no JsonProperty attribute, so Newtonsoft falls back to its default
        /// naming and optional handling: the key is "Manufacturer", and a null value is written as
        /// null.
        /// </summary>
        public SimpleObjectAlephMessage Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [Required]
        [JsonProperty("description", Required = Required.Always)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the warranty.
        /// </summary>
        /// <value>The warranty.</value>
        [JsonProperty("warranty", NullValueHandling = NullValueHandling.Ignore)]
        public string Warranty { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        [Required]
        [JsonProperty("category", Required = Required.Always)]
        public CategoryAlephMessage Category { get; set; }

        /// <summary>
        /// Gets or sets the additional categories.
        /// </summary>
        /// <value>The additional categories.</value>
        [JsonProperty("additionalCategories", NullValueHandling = NullValueHandling.Ignore)]
        public CategoryAlephMessage[] AdditionalCategories { get; set; }

        /// <summary>
        /// Gets or sets the tags.
        /// </summary>
        /// <value>The tags.</value>
        [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectAlephMessage[] Tags { get; set; }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        /// <value>The flags.</value>
        [JsonProperty("flags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectAlephMessage[] Flags { get; set; }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        /// <value>The attributes.</value>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AttributesAleph[] Attributes { get; set; }

        /// <summary>
        /// Gets or sets the images.
        /// </summary>
        /// <value>The images.</value>
        [JsonProperty("images", NullValueHandling = NullValueHandling.Ignore)]
        public ImageAlephMessage[] Images { get; set; }

        /// <summary>
        /// Gets or sets the videos.
        /// </summary>
        /// <value>The videos.</value>
        [JsonProperty("videos", NullValueHandling = NullValueHandling.Ignore)]
        public VideoAlephMessage[] Videos { get; set; }

        /// <summary>
        /// Gets or sets the variations.
        /// </summary>
        /// <value>The variations.</value>
        [JsonProperty("variations", NullValueHandling = NullValueHandling.Ignore)]
        public ProductVariationsAleph[] Variations { get; set; }

        /// <summary>
        /// Gets or sets the skus.
        /// </summary>
        /// <value>The skus.</value>
        [JsonProperty("skus", NullValueHandling = NullValueHandling.Ignore)]
        public ProductSkuAleph[] Skus { get; set; }

        /// <summary>
        /// Gets or sets the created at.
        /// </summary>
        /// <value>The created at.</value>
        [Required]
        [JsonProperty("createdAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the updated at.
        /// </summary>
        /// <value>The updated at.</value>
        [Required]
        [JsonProperty("updatedAt", Required = Required.AllowNull)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Gets or sets the published at.
        /// </summary>
        /// <value>The published at.</value>
        [Required]
        [JsonProperty("publishedAt", Required = Required.AllowNull)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? PublishedAt { get; set; }

        /// <summary>
        /// Gets or sets the published scope.
        /// </summary>
        /// <value>The published scope.</value>
        [Required]
        [JsonProperty("publishedScope", Required = Required.Always)]
        public string PublishedScope { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:MelbeVio.ServiceBus.Data.Model.Product"/> enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        [JsonProperty("enabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool Enabled { get; set; }
        /// <summary>
        /// Nothing is released; this only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // UpdatedAt and PublishedAt are nullable and marked Required.AllowNull; the key is
            // always written, with null when no date is set.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);

        }
    }
}
