using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Model to buy a product in the system
    /// </summary>
    [DataContract]
    public class OrderItemEPecasMessage : ICanonicalModel
    {

        /// <summary>
        /// Product color identifier
        /// </summary>
        [JsonProperty(PropertyName = "productColorId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductColorId { get; set; }

        /// <summary>
        /// Product quantity to be ordered by the customer
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "quantity", Required = Required.Always)]
        public int? Quantity { get; set; }


        /// <summary>
        /// Product liquid price without discounts or taxes
        /// </summary>
        [JsonProperty(PropertyName = "liquidPrice", NullValueHandling = NullValueHandling.Ignore)]
        public double? LiquidPrice { get; set; }

        /// <summary>
        /// Discount applied to the product
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "discount", Required = Required.Always)]
        public double? Discount { get; set; }

        /// <summary>
        /// Indicates if the product will be wrapped as a gift.
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "giftPackage", Required = Required.Always)]
        public bool? giftPackage { get; set; }

        /// <summary>
        /// Indicates the product price.
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "price", Required = Required.Always)]
        public decimal? Price { get; set; }

        /// <summary>
        /// Optional gift-wrap SKU identifier. When null, the key is left out of the JSON instead of
        /// being written as null.
        /// </summary>
        [JsonProperty(PropertyName = "giftPackageSkuId", NullValueHandling = NullValueHandling.Ignore)]
        public string GiftPackageSkuId { get; set; }

        /// <summary>
        /// Indicates if the product is a gift
        /// </summary>
		[Required]
        [JsonProperty(PropertyName = "giftProduct", Required = Required.Always)]
        public bool giftProduct { get; set; }

        /// <summary>
        /// Related sku identifier
        /// </summary>
        [JsonProperty(PropertyName = "codrelatedSkuIde", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedSkuId { get; set; }

        /// <summary>
        /// Item subtotal
        /// </summary>
		[Required]
        [JsonProperty(PropertyName = "subTotal", Required = Required.Always)]
        public decimal? SubTotal { get; set; }

        /// <summary>
        /// Optional tax amount. When null, it is left out of the JSON, unlike SubTotal, which must
        /// always be present.
        /// </summary>
        [JsonProperty(PropertyName = "taxAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? TaxAmount { get; set; }

        /// <summary>
        /// SKU model
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "sku", Required = Required.Always)]
        public OrderItemSkuEPecas sku { get; set; }

 
        /// <summary>
        /// Indicates the gift package price.
        /// </summary>
        [JsonProperty(PropertyName = "giftPackagePrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? GiftPackagePrice { get; set; }
        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>Empty string</returns>
        public override string ToString()
        {
            // Nothing is appended, so this always returns an empty string. Use ToJson to get the
            // field contents.
            var sb = new System.Text.StringBuilder();
            return sb.ToString();
        }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented output includes every property, including the nested sku object. Null
            // optional fields are skipped through their NullValueHandling setting.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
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
            // The same reference is always equal, so no further checks are needed.
            if (ReferenceEquals(this, obj)) return true;
            // Only instances of exactly the same runtime type can match, so derived types never
            // compare equal to the base type.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderItemEPecasMessage)obj);
        }

        /// <summary>
        /// Returns true if OrderItemEPecasMessage instances are equal
        /// </summary>
        /// <param name="other">Instance of OrderItemEPecasMessage to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(OrderItemEPecasMessage left, OrderItemEPecasMessage right)
        {
            // Goes through object.Equals(left, right), which handles a null on either side before
            // calling the instance override.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns false as OrderItemEPecasMessage instances are equal
        /// </summary>
        /// <param name="other">Instance of OrderItemEPecasMessage to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(OrderItemEPecasMessage left, OrderItemEPecasMessage right)
        {
            // Defined as the exact negation of ==, so the two operators always stay consistent.
            return !Equals(left, right);
        }

        /// <summary>
        /// Indicates if all required properties are filled
        /// </summary>
        /// <returns>True if all required properties are filled, otherwise false</returns>
        public bool IsValid()
        {
            
            // Returns true for every instance. Json.NET enforces the Required.Always fields only
            // during deserialization, by throwing when one of them is missing.
            return true;
        }
    }
}
