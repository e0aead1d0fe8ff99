/*
 * Describes one order line: quantity, prices, discount, gift flags and the nested SKU, all mapped
 * by Json.NET. Seven properties are Required.Always, so a payload lacking any of them fails to
 * deserialize, and writing one with a null in them throws. RelatedSkuId travels under the key
 * codrelatedSkuIde, which both sides must use exactly.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
	public class OrderItemEPecas
	{
        [JsonProperty("productColorId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductColorId { get; set; }

        /// <summary>
        /// The type is nullable, but Required.Always rejects a null quantity, and DataAnnotations
        /// validation flags it as well.
        /// </summary>
        [Required]
        [JsonProperty("quantity", Required = Required.Always)]
        public int? Quantity { get; set; }
        //quantidade

        [JsonProperty("liquidPrice", NullValueHandling = NullValueHandling.Ignore)]
        public double? LiquidPrice { get; set; }

        [Required]
        [JsonProperty("discount", Required = Required.Always)]
        public double? Discount { get; set; }

        [Required]
        [JsonProperty("giftPackage", Required = Required.Always)]
        public bool? giftPackage { get; set; }
        //pacote para presente

        [Required]
        [JsonProperty("price", Required = Required.Always)]
        public decimal Price { get; set; }
        //preço

        [JsonProperty("giftPackageSkuId", NullValueHandling = NullValueHandling.Ignore)]
        public string GiftPackageSkuId { get; set; }

        [Required]
        [JsonProperty("giftProduct", Required = Required.Always)]
        public bool giftProduct { get; set; }
        //produto como presente

        [JsonProperty("codrelatedSkuIde", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedSkuId { get; set; }

        [Required]
        [JsonProperty("subTotal", Required = Required.Always)]
        public decimal SubTotal { get; set; }

        /// <summary>
        /// TaxAmount is a non-nullable decimal, so the Ignore setting never applies and 0 is
        /// written when unset.
        /// </summary>
        [JsonProperty("taxAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal TaxAmount { get; set; }

        [Required]
		[JsonProperty("sku", Required = Required.Always)]
		public OrderItemSkuEPecas sku { get; set; }

        /// <summary>
        /// Behaves like TaxAmount: always written, and 0 when unset.
        /// </summary>
        [JsonProperty("giftPackagePrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal GiftPackagePrice { get; set; }

    }
}
