using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Both the DataContract attribute and the JsonProperty attributes apply, but ToJson uses only
    /// the Newtonsoft attributes.
    /// </summary>
    [DataContract]
    public class OrderItemsMessage : ICanonicalModel
    {
        /// <summary>
        /// Discount Price,
        /// </summary>
        [JsonProperty("discount", Required = Required.Always)]
        [Required]
        public double? Discount { get; set; }

        /// <summary>
        /// Identifies if the item is a Gift Package (Prezent) or normal item
        /// </summary>
        [JsonProperty("giftPackage", Required = Required.Always)]
        [Required]
        public bool? giftPackage { get; set; }

        /// <summary>
        /// The price of the gift package
        /// </summary>
        [CanBeNull]
        [JsonProperty("giftPackagePrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? GiftPackagePrice { get; set; }

        /// <summary>
        /// The SKU of the gift package
        /// </summary>
        [CanBeNull]
        [JsonProperty("giftPackageSkuId", NullValueHandling = NullValueHandling.Ignore)]
        public string GiftPackageSkuId { get; set; }

        /// <summary>
        /// Identifies if the item is a free gift item
        /// </summary>
        [JsonProperty("giftProduct", Required = Required.Always)]
        [Required]
        public bool giftProduct { get; set; }
        /// <summary>
        /// The total price of the order item
        /// </summary>
        [JsonProperty("price", Required = Required.Always)]
        [Required]
        public decimal? Price { get; set; }

        /// <summary>
        /// The number of pieces ordered of this particular product and warehouse.
        /// </summary>
        [JsonProperty("quantity", Required = Required.Always)]
        [Required]
        public int? Quantity { get; set; }

        /// <summary>
        /// The SKU ID for the SKU of a product in the catalog api
        /// </summary>
        [CanBeNull]
        [JsonProperty("relatedSkuId", NullValueHandling = NullValueHandling.Ignore)]
        public string RelatedSkuId { get; set; }

        /// <summary>
        /// The Product Which is subscribed by the customer
        /// </summary>
        [JsonProperty("sku", Required = Required.Always)]
        [Required]
        public OrderItemSku sku { get; set; }

        /// <summary>
        /// SKU Total Without Taxes and Discount
        /// </summary>
        [JsonProperty("subTotal", Required = Required.Always)]
        [Required]
        public decimal? SubTotal { set; get; }

        /// <summary>
        /// Taxes for an order
        /// </summary>
        [CanBeNull]
        [JsonProperty("taxAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? TaxAmount { get; set; }

        public override string ToString()
        {
            var s = new StringBuilder();

            return s.ToString();
        }

        public string ToJson()
        {
            // Required.Always members that are null make serialization throw, so Discount,
            // giftPackage, Price, Quantity, sku and SubTotal must be set before calling this.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Null is never equal, and the same instance is always equal without comparing fields.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so an instance of a derived type never equals
            // a base instance even when all fields agree.
            return obj.GetType() == GetType() && Equals((OrderItemsMessage)obj);
        }

        private bool Equals(OrderItemsMessage other)
        {
            // Nullable fields are equal when both are null. sku is compared through
            // OrderItemSku.Equals, which that class does not override, so two separately built but
            // identical skus make the messages unequal.
            return Discount == other.Discount && giftPackage == other.giftPackage && GiftPackagePrice == other.GiftPackagePrice
                   && GiftPackageSkuId == other.GiftPackageSkuId && giftProduct == other.giftProduct && Price == other.Price
                   && Quantity == other.Quantity && RelatedSkuId == other.RelatedSkuId && Equals(sku, other.sku)
                   && SubTotal == other.SubTotal && TaxAmount == other.TaxAmount;
        }

        /// <summary>
        /// This goes through static object.Equals, which handles null on either side before calling
        /// the override, so comparing with null never throws.
        /// </summary>
        public static bool operator ==(OrderItemsMessage left, OrderItemsMessage right) => Equals(left, right);

        /// <summary>
        /// Always the exact negation of ==, so both operators stay consistent.
        /// </summary>
        public static bool operator !=(OrderItemsMessage left, OrderItemsMessage right) => !Equals(left, right);

        /// <summary>
        /// Validate the message
        /// </summary>
        public bool IsValid()
        {
            return true;
        }
    }
}
