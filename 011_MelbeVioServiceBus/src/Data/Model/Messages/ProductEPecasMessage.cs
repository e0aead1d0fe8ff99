using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Bson = MongoDB.Bson;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Model to sending product that has skus
    /// </summary>
    [DataContract]
    public class ProductEPecasMessage : ICanonicalModel, IDisposable
    {
        /// <summary>
        /// Product unique identifier in the retailer system
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "productId", Required = Required.Always)]
        public string ProductId { get; set; }

        /// <summary>
        /// Product relative URL on retailer website
        /// </summary>
        [JsonProperty(PropertyName = "url", NullValueHandling = NullValueHandling.Ignore)]
        public string URL { get; set; }

        /// <summary>
        /// Product title
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "title", Required = Required.Always)]
        public string Title { get; set; }

        /// <summary>
        /// Product brand model
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "brand", Required = Required.Always)]
        public SimpleObjectEPecasMessage Brand { get; set; }

        /// <summary>
        /// Product manufacturer
        /// </summary>
        [JsonProperty]
        public SimpleObjectEPecasMessage Manufacturer { get; set; }

        /// <summary>
        /// Product description
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "description", Required = Required.Always)]
        public string Description { get; set; }

        /// <summary>
        /// Product warranty
        /// </summary>
        [JsonProperty(PropertyName = "warranty", NullValueHandling = NullValueHandling.Ignore)]
        public string Warranty { get; set; }

        /// <summary>
        /// Product category model
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "category", Required = Required.Always)]
        public CategoryEPecasMessage Category { get; set; }

        /// <summary>
        /// Product additional categories model
        /// </summary>
        [JsonProperty(PropertyName = "additionalCategories", NullValueHandling = NullValueHandling.Ignore)]
        public CategoryEPecasMessage[] AdditionalCategories { get; set; }

        /// <summary>
        /// Product tags model
        /// </summary>
        [JsonProperty(PropertyName = "tags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectEPecasMessage[] Tags { get; set; }

        /// <summary>
        /// Product flags model
        /// </summary>
        [JsonProperty(PropertyName = "flags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectEPecasMessage[] Flags { get; set; }

        /// <summary>
        /// Product's list of attributes model
        /// </summary>
        [JsonProperty(PropertyName = "attributes", NullValueHandling = NullValueHandling.Ignore)]
        public MelbeVio.ServiceBus.SDK.Data.Model.Messages.AttributesEPecas[] Attributes { get; set; }


        /// <summary>
        /// Product's list of images model
        /// </summary>
        [JsonProperty(PropertyName = "images", NullValueHandling = NullValueHandling.Ignore)]
        public ImageEPecasMessage[] Images { get; set; }

        /// <summary>
        /// Product's list of video urls
        /// </summary>
        [JsonProperty(PropertyName = "videos", NullValueHandling = NullValueHandling.Ignore)]
        public VideoEPecasMessage[] Videos { get; set; }


        /// <summary>
        /// Product's list of variations model (generic attribute with name and type)
        /// </summary>
        [JsonProperty(PropertyName = "variations", NullValueHandling = NullValueHandling.Ignore)]
        public MelbeVio.ServiceBus.SDK.Data.Model.Messages.ProductVariationsAleph[] Variations { get; set; }
        /// <summary>
        /// Product list of SKUs model
        /// </summary>
        [JsonProperty(PropertyName = "skus", NullValueHandling = NullValueHandling.Ignore)]
        public ProductSkuEPecas[] Skus { get; set; }

        /// <summary>
        /// Product creation date for the retailer
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "createdAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Product date of last update to the retailer
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "updatedAt", Required = Required.AllowNull)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Product last activation date on the retailer website
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "publishedAt", Required = Required.AllowNull)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? PublishedAt { get; set; }

        /// <summary>
        /// Product scope where is published
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "publishedScope", Required = Required.Always)]
        public string PublishedScope { get; set; }

        /// <summary>
        /// Product activation status on the retailer website
        /// </summary>
        [JsonProperty(PropertyName = "enabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // This type holds no unmanaged resources, so Dispose only suppresses finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Manufacturer has no JsonProperty attribute, so it is written under the default name
            // "Manufacturer", not a camelCase key. Enabled is a non-nullable bool, so it is always
            // written, even when false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
