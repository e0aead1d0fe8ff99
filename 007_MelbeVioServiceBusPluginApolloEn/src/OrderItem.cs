/*
 * Describes one order line: quantity, pricing, gift options and the nested OrderItemSku. Most
 * fields are Required.Always, so a line missing any of them fails deserialization, while the
 * optional ones fall back to null or zero.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;

    public class OrderItem
    {
        /// <summary>
        /// Nullable but required to be present and non-null, so after a successful read Quantity,
        /// Discount and giftPackage always hold values.
        /// </summary>
        [Required]
        [JsonProperty("quantity", Required = Required.Always)]

        public int? Quantity { get; set; }

        [Required]
        [JsonProperty("discount", Required = Required.Always)]

        public double? Discount { get; set; }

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

        [JsonProperty("relatedSkuId", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedSkuId { get; set; }

        [Required]
        [JsonProperty("subTotal", Required = Required.Always)]

        public decimal SubTotal { get; set; }

        /// <summary>
        /// An absent or null taxAmount leaves 0, and 0 is still written on output because a decimal
        /// is never null; the same holds for GiftPackagePrice.
        /// </summary>
        [JsonProperty("taxAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal TaxAmount { get; set; }

        [Required]
        [JsonProperty("sku", Required = Required.Always)]
        public OrderItemSku sku { get; set; }

        [JsonProperty("giftPackagePrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal GiftPackagePrice { get; set; }
    }
}
