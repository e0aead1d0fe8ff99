using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Inventory.
    /// </summary>
    [DataContract]
    public class StockAlephMessage : ICanonicalModel, IDisposable
    {

        /// <summary>
        /// The enum is the real storage for the stockType text and is excluded from the JSON so the
        /// string property below is the only one written. Until it is set it holds the enum's
        /// default value.
        /// </summary>
        [JsonIgnore]
        private StockType StockTypes { get; set; }
        /// <summary>
        /// Gets or sets the sku identifier.
        /// </summary>
        /// <value>The sku identifier.</value>
        [Required]
        [JsonProperty("skuId", Required = Required.Always)]
        public string SkuId { get; set; }

        /// <summary>
        /// Gets or sets the location identifier.
        /// </summary>
        /// <value>The location identifier.</value>
        [Required]
        [JsonProperty("locationId", Required = Required.Always)]
        public string LocationId { get; set; }

        /// <summary>
        /// Gets or sets the barcode.
        /// </summary>
        /// <value>The barcode.</value>
        [JsonProperty("barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Barcode { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        [Required]
        [JsonProperty("totalQuantity", Required = Required.Always)]
        public int? Quantity { get; set; }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>The sku.</value>
        [Required]
        [JsonProperty("sku", Required = Required.Always)]
        public string Sku { get; set; }

        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>The enabled.</value>
        [Required]
        [JsonProperty("enabled", Required = Required.Always)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the date when the inventory was updated.
        /// </summary>
        /// <value>The date.</value>
        [Required]
        [JsonProperty("updatedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Gets or sets the days to delivery.
        /// </summary>
        /// <value>The days to delivery.</value>
        [JsonProperty("daysToDelivery", NullValueHandling = NullValueHandling.Ignore)]
        public int? DaysToDelivery { get; set; }

        /// <summary>
        /// Gets or sets the type of the stock.
        /// </summary>
        /// <value>The type of the stock.</value>
        [Required]
        [JsonProperty("stockType", Required = Required.Always)]
        public string StockType 
        {
            // Writes the enum member's name. If the stored value matches no named member, GetName
            // returns null, and serializing a null for this required field throws.
            get => Enum.GetName(typeof(Enumerator.StockType), this.StockTypes);
            // Parsing is case-sensitive. A null value throws ArgumentNullException, and text that
            // is not a member name throws ArgumentException, so one bad stockType fails
            // deserialization of the whole message. A numeric string such as "7" parses even when
            // it is not a defined member.
            set => this.StockTypes = (Enumerator.StockType)Enum.Parse(typeof(Enumerator.StockType), value);
        }

        /// <summary>
        /// Gets or sets the stock threshold origin.
        /// </summary>
        /// <value>The stock threshold origin.</value>
        [JsonProperty("stockThresholdOrigin", NullValueHandling = NullValueHandling.Ignore)]
        public string StockThresholdOrigin { get; set; }

        /// <summary>
        /// Gets or sets the available quantity.
        /// </summary>
        /// <value>The available quantity.</value>
        [Required]
        [JsonProperty("availableQuantity", Required = Required.Always)]
        public int AvailableQuantity { get; set; }

        /// <summary>
        /// Gets or sets the billing starts at.
        /// </summary>
        /// <value>The billing starts at.</value>
        [JsonProperty("billingStartsAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? BillingStartsAt { get; set; }

        /// <summary>
        /// Gets or sets the delivery date.
        /// </summary>
        /// <value>The delivery date.</value>
        [JsonProperty("deliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the disable reason.
        /// </summary>
        /// <value>The disable reason.</value>
        [JsonProperty("disableReason", NullValueHandling = NullValueHandling.Ignore)]
        public string DisableReason { get; set; }

        /// <summary>
        /// Gets or sets the reserved quantity.
        /// </summary>
        /// <value>The reserved quantity.</value>
        [JsonProperty("appliedSreservedQuantitytockThreshold", NullValueHandling = NullValueHandling.Ignore)]
        public int? ReservedQuantity { get; set; }
        /// <summary>
        /// Gets or sets the sales ends at.
        /// </summary>
        /// <value>The sales ends at.</value>
        [JsonProperty("salesEndsAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? SalesEndsAt { get; set; }

        /// <summary>
        /// Gets or sets the sales starts at.
        /// </summary>
        /// <value>The sales starts at.</value>
        [JsonProperty("salesStartsAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? SalesStartsAt { get; set; }

        /// <summary>
        /// Gets or sets the additional handling days.
        /// </summary>
        /// <value>The additional handling days.</value>
        [JsonProperty("additionalHandlingDays", NullValueHandling = NullValueHandling.Ignore)]
        public int additionalHandlingDays { get; set; }
        /// <summary>
        /// Like the other optional dates here, this is left out when null and otherwise written as
        /// text in the fixed format.
        /// </summary>
        [JsonProperty("dateLastSale", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DateLastSale { get; set; }

        /// <summary>
        /// This is optional and omitted when null.
        /// </summary>
        [JsonProperty("dateLastPurchase", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DateLastPurchase { get; set; }

        /// <summary>
        /// Gets the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // This gives a short debug summary, not the JSON, and covers only four fields.
            var sb = new StringBuilder();
            sb.Append("class Inventory {\n");
            sb.Append("  SkuId: ").Append(SkuId).Append("\n");
            // Appending a string array appends its type name, not its elements, so this line never
            // shows the barcode values.
            sb.Append("  Barcode: ").Append(Barcode).Append("\n");
            // A null quantity appends nothing, leaving the label with an empty value.
            sb.Append("  Quantity: ").Append(Quantity).Append("\n");
            // The date is written using the current culture's default format, not the ISO format
            // used in the JSON.
            sb.Append("  UpdateDate: ").Append(UpdatedAt).Append("\n");
            // The text ends with a newline after the closing brace.
            sb.Append("}\n");
            // The output begins with "class Inventory" although the type is StockAlephMessage.
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The indented JSON is also what Equals compares.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);

        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal.
            if (obj == null) return false;
            // The same reference is equal without serializing either side.
            if (ReferenceEquals(this, obj)) return true;

            // Equality is by indented JSON text with the exact type matched, so StockTypes takes
            // part only through the stockType string, and GetHashCode is not overridden.
            return obj.GetType() == GetType() && ToJson() == ((StockAlephMessage)obj).ToJson();
        }


        /// <summary>
        /// Returns true if Inventory instances are equal
        /// </summary>
        /// <param name="left">Instance of Inventory to be compared</param>
        /// <param name="right">Instance of Inventory to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(StockAlephMessage left, StockAlephMessage right)
        {
            // The static object.Equals handles nulls first, so the operator does not call itself.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns true if Inventory instances are not equal
        /// </summary>
        /// <param name="left">Instance of Inventory to be compared</param>
        /// <param name="right">Instance of Inventory to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(StockAlephMessage left, StockAlephMessage right)
        {
            // This is the exact negation of the equality operator.
            return !Equals(left, right);
        }
        /// <summary>
        /// Always reports valid, whatever the field values.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Nothing is released; this only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
