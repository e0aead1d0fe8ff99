using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// With DataContract on the class, Json.NET serializes only members that carry JsonProperty or
    /// DataMember, so a new member without JsonProperty never reaches the bus.
    /// </summary>
    [DataContract]
    public class OrderMessage : ICanonicalModel, IDisposable
    {
        /// <summary>
        /// The three private enums hold the real state, and JSON carries only their names through
        /// the string properties. Setting a name runs Enum.Parse, which is case-sensitive and
        /// throws on null or an unknown name. It also accepts a number: "99" is stored even when no
        /// member has that value, and the getter then returns null.
        /// </summary>
        [JsonIgnore]
        private ChannelType ChannelType { get; set; }
        /// <summary>
        /// Device uses NullValueHandling.Ignore, so a JSON null skips its setter and a value with
        /// no defined name is left out of the output.
        /// </summary>
        [JsonIgnore]
        private TypeDevice TypeDevice { get; set; }
        /// <summary>
        /// Before any set, the getter reports the name of the member equal to zero, or null when
        /// zero is undefined. Because channelType and paymentStatus are Required.Always, such a
        /// null makes serialization throw.
        /// </summary>
        [JsonIgnore]
        private TypesOfStatusPayment StatusPayment { get; set; }

        /// <summary>
        /// Gets or Sets Attributes
        /// </summary>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AWS.ServiceBus.Data.Model.Messages.OrderAttributeMessage attributes { get; set; }
        /// <summary>
        /// Endereço de cobrança da compra
        /// </summary>
        /// <value>Endereço de cobrança da compra</value>
        [Required]
        [JsonProperty("billingAddress", Required = Required.Always)]
        public OrderCustomerAddress BillingAddress { get; set; }
        /// <summary>
        /// Identificação de loja ou marca que está envolvida na compra
        /// </summary>
        /// <value>Identificação de loja ou marca que está envolvida na compra</value>
        [Required]
        [JsonProperty("brandid", Required = Required.Always)]
        public string BrandId { get; set; }
        /// <summary>
        /// Canal de venda da compra
        /// </summary>
        /// <value>Canal de venda da compra</value>
        [Required]
        [JsonProperty("channelType", Required = Required.Always)]
        public string ChannelTypeDesc { get => Enum.GetName(typeof(ChannelType), ChannelType); set => ChannelType = (ChannelType)Enum.Parse(typeof(ChannelType), value); }
        /// <summary>
        /// Código identificador da empresa
        /// </summary>
        /// <value>Código identificador da empresa</value>
        [Required]
        [JsonProperty("companyid", Required = Required.Always)]
        public string CompanyId { get; set; }
        /// <summary>
        /// Gets or Sets Customer
        /// </summary>
        [Required]
        [JsonProperty("customer", Required = Required.Always)]
        public OrderCustomerMessage Customer { get; set; }
        /// <summary>
        /// Gets or Sets Details
        /// </summary>
        [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
        public OrderDetailsMessage Details { get; set; }
        /// <summary>
        /// Tipo de dispositivo que fez a compra
        /// </summary>
        /// <value>Tipo de dispositivo que fez a compra</value>
        [JsonProperty("device", NullValueHandling = NullValueHandling.Ignore)]
        public string Device { get => Enum.GetName(typeof(TypeDevice), TypeDevice); set => TypeDevice = (TypeDevice)Enum.Parse(typeof(TypeDevice), value); }
        /// <summary>
        /// Valor total de desconto da compra
        /// </summary>
        /// <value>Valor total de desconto da compra</value>
        [Required]
        [JsonProperty("discount", Required = Required.Always)]
        public decimal Discount { get; set; }
        /// <summary>
        /// Gets or Sets Fulfillments
        /// </summary>
        [Required]
        [JsonProperty("fulfillments", Required = Required.Always)]
        public FulfillmentMessage[] Fulfillments { get; set; }
        /// <summary>
        /// Gets or Sets Items
        /// </summary>
        [Required]
        [JsonProperty("items", Required = Required.Always)]
        public OrderItemsMessage[] Items { get; set; }
        /// <summary>
        /// Código identificador da compra
        /// </summary>
        /// <value>Código identificador da compra</value>
        [Required]
        [JsonProperty("orderId", Required = Required.Always)]
        public string OrderId { get; set; }
        /// <summary>
        /// Tipo de status da compra no processo de pagamento
        /// </summary>
        /// <value>Tipo de status da compra no processo de pagamento</value>
        [JsonProperty("paymentStatus", Required = Required.Always)]
        public string PaymentStatus { get => Enum.GetName(typeof(TypesOfStatusPayment), StatusPayment); set => StatusPayment = (TypesOfStatusPayment)Enum.Parse(typeof(TypesOfStatusPayment), value); }
        /// <summary>
        /// Gets or Sets Payments
        /// </summary>
        [Required]
        [JsonProperty("payments", Required = Required.Always)]
        public OrderPayment[] Payments { get; set; }
        /// <summary>
        /// Data em que a compra foi finalizada
        /// </summary>
        /// <value>Data em que a compra foi finalizada</value>
        [Required]
        [JsonProperty("placedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? PlacedAt { get; set; }
        /// <summary>
        /// Código identificador de caixa, PDV ou loja utilizado na venda
        /// </summary>
        /// <value>Código identificador de caixa, PDV ou loja utilizado na venda</value>
        [Required]
        [JsonProperty("pointOfSaleId", Required = Required.Always)]
        public string PointOfSaleId { get; set; }
        /// <summary>
        /// Gets or Sets Promotions
        /// </summary>
        [JsonProperty("promotions", NullValueHandling = NullValueHandling.Ignore)]
        public Promotions Promotions { get; set; }
        /// <summary>
        /// Local de onde a compra foi realizada
        /// </summary>
        /// <value>Local de onde a compra foi realizada</value>
        [JsonProperty("purchasePlace", NullValueHandling = NullValueHandling.Ignore)]
        public string PurchasePlace { get; set; }
        /// <summary>
        /// Gets or Sets SalesAgent
        /// </summary>
        [JsonProperty("salesAgent", NullValueHandling = NullValueHandling.Ignore)]
        public OrderSalesAgent SalesAgent { get; set; }
        /// <summary>
        /// Código de status do pedido dentro do sistema que realiza a venda
        /// </summary>
        /// <value>Código de status do pedido dentro do sistema que realiza a venda</value>
        [Required]
        [JsonProperty("status", Required = Required.Always)]
        public string Status { get; set; }
        /// <summary>
        /// Tags do pedido
        /// </summary>
        /// <value>Tags do pedido</value>
        [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Tags { get; set; }
        /// <summary>
        /// Valor total da compra
        /// </summary>
        /// <value>Valor total da compra</value>
        [Required]
        [JsonProperty("total", Required = Required.Always)]
        public decimal Total { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Order {\n");
            sb.Append("  Id: ").Append(OrderId).Append("\n");
            // Discount and PlacedAt render with the current culture, and a null PlacedAt appends
            // nothing.
            sb.Append("  Discount: ").Append(Discount).Append("\n");
            sb.Append("  Date: ").Append(PlacedAt).Append("\n");
            sb.Append("  Customer: ").Append(Customer).Append("\n");
            sb.Append("  OrderItems: ").Append(Items).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Json.NET throws JsonSerializationException here when any Required.Always member is
            // null, so a half-filled message cannot be rendered.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact runtime type keeps equality symmetric: an instance of a derived
            // type never equals a base instance.
            return obj.GetType() == GetType() && Equals((OrderMessage)obj);
        }

        /// <summary>
        /// Returns true if Order instances are equal
        /// </summary>
        /// <param name="other">Instance of Order to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OrderMessage other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Only OrderId, Discount, PlacedAt, Customer and Items decide equality; every other
            // field may differ. Decimals compare by value, so 1.0m equals 1.00m, and DateTime
            // compares ticks without Kind.
            return
                (
                    OrderId == other.OrderId ||
                    !string.IsNullOrWhiteSpace(OrderId) &&
                    OrderId.Equals(other.OrderId)
                ) &&
                (
                    OrderId == other.OrderId ||
                    OrderId != null &&
                    OrderId.Equals(other.OrderId)
                ) &&
                (
                    Discount == other.Discount ||
                    Discount.Equals(other.Discount)
                ) &&
                (
                    PlacedAt == other.PlacedAt ||
                    PlacedAt != null &&
                    PlacedAt.Equals(other.PlacedAt)
                ) &&
                (
                    Customer == other.Customer ||
                    Customer != null &&
                    Customer.Equals(other.Customer)
                ) &&
                (
                    Items == other.Items ||
                    Items != null && other.Items != null &&
                    Items.SequenceEqual(other.Items)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Each present field folds in as hash * 59 + fieldHash, wrapping on overflow. With
            // OrderId null the seed moves straight to 41 * 59 = 2419 plus Discount's hash. String
            // hashes can differ between processes, so this value must not be stored or sent.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;

                if (OrderId != null)
                    hashCode = hashCode * 59 + OrderId.GetHashCode();

                hashCode = hashCode * 59 + Discount.GetHashCode();

                if (PlacedAt != null)
                    hashCode = hashCode * 59 + PlacedAt.GetHashCode();

                if (Customer != null)
                    hashCode = hashCode * 59 + Customer.GetHashCode();

                if (Items != null)
                    foreach (var item in Items)
                        hashCode = hashCode * 59 + (item?.GetHashCode() ?? 0);

                return hashCode;
            }
        }

        #region Operators

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="left">Order</param>
        /// <param name="right">Order</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(OrderMessage left, OrderMessage right)
        {
            // The static object.Equals returns true for two nulls and false when only one side is
            // null, and only then calls Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Not Equals
        /// </summary>
        /// <param name="left">Order</param>
        /// <param name="right">Order</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(OrderMessage left, OrderMessage right)
        {
            return !Equals(left, right);
        }

        #endregion Operators

        public bool IsValid()
        {


            return true;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
