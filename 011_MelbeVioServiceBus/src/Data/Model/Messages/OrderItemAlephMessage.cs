using System.Runtime.Serialization;
using MelbeVio.ServiceBus.Data.Model;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System;
using System.Text;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using Newtonsoft.Json.Converters;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Order item.
    /// </summary>
    [DataContract]
    public class OrderItemAlephMessage : ICanonicalModel
    {
        /// <summary>
        /// Gets or sets the product color identifier.
        /// </summary>
        /// <value>The product color identifier.</value>
        [JsonProperty("productColorId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductColorId { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        [Required]
        [JsonProperty("quantity", Required = Required.Always)]
        public int? Quantity { get; set; }

        /// <summary>
        /// Gets or sets the liquid price.
        /// </summary>
        /// <value>The liquid price.</value>
        [JsonProperty("liquidPrice", NullValueHandling = NullValueHandling.Ignore)]
        public double? LiquidPrice { get; set; }

        /// <summary>
        /// Gets or sets the discount.
        /// </summary>
        /// <value>The discount.</value>
        [Required]
        [JsonProperty("discount", Required = Required.Always)]
        public double? Discount { get; set; }

        /// <summary>
        /// Gets or sets the gift package.
        /// </summary>
        /// <value>The gift package.</value>
        [Required]
        [JsonProperty("giftPackage", Required = Required.Always)]
        public bool? giftPackage { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        [Required]
        [JsonProperty("price", Required = Required.Always)]
        public decimal? Price { get; set; }

        /// <summary>
        /// Gets or sets the gift package sku identifier.
        /// </summary>
        /// <value>The gift package sku identifier.</value>
        [JsonProperty("giftPackageSkuId", NullValueHandling = NullValueHandling.Ignore)]
        public string GiftPackageSkuId { get; set; }

        /// <summary>
        /// Gets or sets the gift product.
        /// </summary>
        /// <value>The gift product.</value>
        [Required]
        [JsonProperty("giftProduct", Required = Required.Always)]
        public bool giftProduct { get; set; }

        /// <summary>
        /// Gets or sets the related sku identifier.
        /// </summary>
        /// <value>The related sku identifier.</value>
        [JsonProperty("codrelatedSkuIde", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedSkuId { get; set; }

        /// <summary>
        /// Gets or sets the sub total.
        /// </summary>
        /// <value>The sub total.</value>
        [Required]
        [JsonProperty("subTotal", Required = Required.Always)]
        public decimal? SubTotal { get; set; }

        /// <summary>
        /// Gets or sets the tax amount.
        /// </summary>
        /// <value>The tax amount.</value>
        [JsonProperty("taxAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>The sku.</value>
        [Required]
        [JsonProperty("sku", Required = Required.Always)]
        public OrderItemSkuAleph sku { get; set; }

        /// <summary>
        /// Gets or sets the gift package price.
        /// </summary>
        /// <value>The gift package price.</value>
        [JsonProperty("giftPackagePrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? GiftPackagePrice { get; set; }
        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The builder is returned without any content, so this always yields an empty string;
            // use ToJson for a readable dump of the item.
            var sb = new StringBuilder();
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented output is also what Equals compares, so any change to formatting or to the
            // JSON attributes changes equality for every instance.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);

        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal, so a non-null instance compared with null gives
            // false before any serialization happens.
            if (obj == null) return false;
            // The same reference short-circuits to true without serializing either side.
            if (ReferenceEquals(this,obj)) return true;

            // Equality is by serialized content: two items are equal when their exact types match
            // and their indented JSON text is identical. Property order, null handling and number
            // formatting all take part, so a Price of 1.0m and one of 1.00m serialize differently
            // and compare unequal.
            return obj.GetType() == GetType() && ToJson() == ((OrderItemAlephMessage)obj).ToJson();
        }


        /// <summary>
        /// Returns true if OrderItem instances are equal
        /// </summary>
        /// <param name="left">Instance of OrderItem to be compared</param>
        /// <param name="right">Instance of OrderItem to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(OrderItemAlephMessage left, OrderItemAlephMessage right)
        {
            // This calls the static object.Equals, which handles two nulls (true) and one null
            // (false) before reaching the override, so the operator cannot recurse into itself.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns true if OrderItem instances are not equal
        /// </summary>
        /// <param name="left">Instance of OrderItem to be compared</param>
        /// <param name="right">Instance of OrderItem to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(OrderItemAlephMessage left, OrderItemAlephMessage right)
        {
            // This is the exact negation of the equality operator, with the same null handling.
            return !Equals(left, right);
        }

        /// <summary>
        /// No rule is checked here; every instance reports valid, including one whose required
        /// fields are null.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }
    }
}
