/*
 * Describes one order line for JSON exchange: quantity, pricing, gift flags and the nested sku.
 * Several mandatory members use nullable types, so it is Required.Always, not the CLR type, that
 * rejects a missing or null value while reading. Money values mix double and decimal.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderItemAleph
    {
        [JsonProperty("productColorId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductColorId { get; set; }

        /// <summary>
        /// Nullable int, but Required.Always means a deserialized item always has a value here.
        /// </summary>
        [Required]
        [JsonProperty("quantity", Required = Required.Always)]
        public int? Quantity { get; set; }

        /// <summary>
        /// Optional and nullable, so it is omitted when absent, unlike TaxAmount below.
        /// </summary>
        [JsonProperty("liquidPrice", NullValueHandling = NullValueHandling.Ignore)]
        public double? LiquidPrice { get; set; }

        [Required]
        [JsonProperty("discount", Required = Required.Always)]
        public double? Discount { get; set; }

        /// <summary>
        /// Both gift flags are required keys, but only giftPackage is nullable in code.
        /// </summary>
        [Required]
        [JsonProperty("giftPackage", Required = Required.Always)]
        public bool? giftPackage { get; set; }

        [Required]
        [JsonProperty("price", Required = Required.Always)]
        public decimal Price { get; set; }

        [JsonProperty("giftPackageSkuId", NullValueHandling = NullValueHandling.Ignore)]
        public string GiftPackageSkuId { get; set; }

        [Required]
        [JsonProperty("giftProduct", Required = Required.Always)]
        public bool giftProduct { get; set; }

        /// <summary>
        /// Reads and writes the key "codrelatedSkuIde", not "relatedSkuId"; payloads must use that
        /// exact spelling to fill this property.
        /// </summary>
        [JsonProperty("codrelatedSkuIde", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedSkuId { get; set; }

        [Required]
        [JsonProperty("subTotal", Required = Required.Always)]
        public decimal SubTotal { get; set; }

        /// <summary>
        /// A non-nullable decimal, so NullValueHandling.Ignore never omits it: an unset amount is
        /// written as 0.
        /// </summary>
        [JsonProperty("taxAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// The nested SKU must be present; Newtonsoft throws if "sku" is missing or null.
        /// </summary>
        [Required]
        [JsonProperty("sku", Required = Required.Always)]
        public OrderItemSkuAleph sku { get; set; }

        /// <summary>
        /// Like TaxAmount, this is always serialized and is 0 when unset.
        /// </summary>
        [JsonProperty("giftPackagePrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal GiftPackagePrice { get; set; }
    }
}
