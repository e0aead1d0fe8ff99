using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Bson = MongoDB.Bson;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Model to sending sku with complete information
    /// </summary>
    [DataContract]
    public class SkuEPecasMessage : ICanonicalModel, IDisposable
    {
        /// <summary>
        /// Sku unique identifier in the retailer system
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "skuId", Required = Required.Always)]
        public string SkuId { get; set; }

        /// <summary>
        /// Sku unique identifier in the seller system that is commonly known as SKU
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
        /// Sku variations
        /// </summary>
        [JsonProperty(PropertyName = "variations", NullValueHandling = NullValueHandling.Ignore)]
        public AttributeEPecasMessage[] Variations { get; set; }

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
        /// Links the SKU to its parent product. Json.NET throws on deserialization if the key is
        /// missing or null.
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "productId", Required = Required.Always)]
        public string productId { get; set; }       
       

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

        

        /// <summary>
        /// Sku variation options
        /// </summary>
        [JsonProperty(PropertyName = "variationoptions", NullValueHandling = NullValueHandling.Ignore)]
        public MelbeVio.ServiceBus.SDK.Data.Model.Messages.VariationOptionsEPecas[] VariationOptions { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public override string ToString()
        {
            // Unlike ToJson in the other messages, this output is compact (not indented). Both
            // "variationOptions" and "variationoptions" are written whenever options and
            // VariationOptions are set.
            return JsonConvert.SerializeObject(this);
        }


        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance.
            if (obj == null) return false;
            // The same reference is always equal.
            if (ReferenceEquals(this, obj)) return true;
            // Only the exact same runtime type can match.
            if (obj.GetType() != GetType()) return false;
            return Equals((SkuEPecasMessage)obj);
        }

        /// <summary>
        /// Returns true for every instance. The required fields are checked only by Json.NET during
        /// deserialization.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// This type holds no unmanaged resources, so Dispose only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
