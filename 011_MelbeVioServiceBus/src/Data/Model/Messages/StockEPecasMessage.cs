using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Bson = MongoDB.Bson;
using Enum = MelbeVio.ServiceBus.Data.Model.Enumerator;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Model to sending sku's stock
    /// </summary>
    [DataContract]
    public class StockEPecasMessage : ICanonicalModel, IDisposable
    {
      


        /// <summary>
        /// Backing enum for the StockType string. The JSON carries only the name, never the numeric
        /// value. Until StockType is set, this holds the enum's zero value.
        /// </summary>
        [JsonIgnore]
        private Enum.StockType StockTypes { get; set; }

        /// <summary>
        /// Sku unique identifier in the retailer system
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "skuId", Required = Required.Always)]
        public string SkuId { get; set; }


        /// <summary>
        /// LocationId
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "locationId", Required = Required.Always)]
        public string LocationId { get; set; }


        /// <summary>
        /// Barcode
        /// </summary>
        [JsonProperty(PropertyName = "barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Barcode { get; set; }

        /// <summary>
        /// TotalQuantity
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "totalQuantity", Required = Required.Always)]
        public int? Quantity { get; set; }


        /// <summary>
        /// Sku
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "sku", Required = Required.Always)]
        public string Sku { get; set; }

   
        ///<summary>
        /// Indicates if the Item information enabled on store.
        /// <br>Required.
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "enabled", Required = Required.Always)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Update date for the specific item
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "updatedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

      

        /// <summary>
        /// Estimated delivery time in days.
        /// <br>Optional    
        /// </summary>
        [JsonProperty(PropertyName = "daysToDelivery", NullValueHandling = NullValueHandling.Ignore)]
        public int? DaysToDelivery { get; set; }


        /// <summary>
        /// Indicates the type of stock unit.
        /// <br>Required.
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "stockType", Required = Required.Always)]
        public string StockType
        {
            // Returns the enum member name. If the backing value has no named member, GetName
            // returns null, and Json.NET then rejects the value as required.
            get { return Enum.StockType.GetName(typeof(Enum.StockType), StockTypes); }
            // Enum.Parse is case-sensitive here. It throws ArgumentException for an unknown name
            // and ArgumentNullException for null, so a bad "stockType" makes deserialization fail.
            set { StockTypes = (Enum.StockType)System.Enum.Parse(typeof(Enum.StockType), value); }
        }
        /// <summary>
        /// Origin of the stock threshold.
        /// <br>Optional    
        /// </summary>
        [JsonProperty(PropertyName = "stockThresholdOrigin", NullValueHandling = NullValueHandling.Ignore)]
        public string StockThresholdOrigin { get; set; }

        /// <summary>
        /// Quantity available for sale.
        /// <br>Required.
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "availableQuantity", Required = Required.Always)]
        public int AvailableQuantity { get; set; }

  
        /// <summary>
        /// Date when the billing information starts to be generated.
        /// </summary>
        [JsonProperty(PropertyName = "billingStartsAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? BillingStartsAt { get; set; }

        /// <summary>
        /// Expected delivery date.
        /// </summary>
        [JsonProperty(PropertyName = "deliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DeliveryDate { get; set; }


        /// <summary>
        /// Reason why an item has been disabled.
        /// </summary>
        [JsonProperty(PropertyName = "disableReason", NullValueHandling = NullValueHandling.Ignore)]
        public string DisableReason { get; set; }

        /// <summary>
        /// Quantity of an Item reserved for sale.
        /// </summary>
        [JsonProperty(PropertyName = "appliedSreservedQuantitytockThreshold", NullValueHandling = NullValueHandling.Ignore)]
        public int? ReservedQuantity { get; set; }



        /// <summary>
        /// Date when the item stops being available for sale.
        /// </summary>
        [JsonProperty(PropertyName = "salesEndsAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? SalesEndsAt { get; set; }

        /// <summary>
        /// Date when account is activated for sale.
        /// </summary>
        [JsonProperty(PropertyName = "salesStartsAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? SalesStartsAt { get; set; }

        /// <summary>
        /// Number of days to release (pickup) an order to shipping on the seller for this SKU.
        /// </summary>
        [JsonProperty(PropertyName = "additionalHandlingDays", NullValueHandling = NullValueHandling.Ignore)]
        public int additionalHandlingDays { get; set; }


        /// <summary>
        /// Date on which the last sale took place.
        /// </summary>
        [JsonProperty(PropertyName = "dateLastSale", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DateLastSale { get; set; }

        /// <summary>
        /// Date of last purchase.
        /// </summary>
        [JsonProperty(PropertyName = "dateLastPurchase", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DateLastPurchase { get; set; }


        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // A short human-readable summary for logs. It includes only SkuId, Barcode, Quantity
            // and UpdatedAt; use ToJson for the full payload.
            var sb = new StringBuilder();
            sb.Append("class Inventory {\n");
            sb.Append("  SkuId: ").Append(SkuId).Append("\n");
            // StringBuilder.Append(object) calls ToString on the array, so this prints the array's
            // type name, not the barcodes.
            sb.Append("  Barcode: ").Append(Barcode).Append("\n");
            sb.Append("  Quantity: ").Append(Quantity).Append("\n");
            // UpdatedAt is formatted with the current culture here, not with the JSON date
            // pattern.
            sb.Append("  UpdateDate: ").Append(UpdatedAt).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented JSON. additionalHandlingDays is a non-nullable int, so it is always
            // written, even when it is 0.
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
            // The same reference is always equal.
            if (ReferenceEquals(this, obj)) return true;
            // Only the exact same runtime type can match.
            if (obj.GetType() != GetType()) return false;
            return Equals((StockEPecasMessage)obj);
        }

        /// <summary>
        /// Returns true if Inventory instances are equal
        /// </summary>
        /// <param name="other">Instance of Inventory to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(StockEPecasMessage left, StockEPecasMessage right)
        {
            // Goes through object.Equals(left, right), which handles a null on either side before
            // calling the instance override.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns false as Inventory instances are equal
        /// </summary>
        /// <param name="other">Instance of Inventory to be compared</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(StockEPecasMessage left, StockEPecasMessage right)
        {
            // Defined as the exact negation of ==, so the two operators always agree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Indicates if all required properties are filled
        /// </summary>
        /// <returns>True if all required properties are filled, otherwise false</returns>
        public bool IsValid()
        {
            // Returns true for every instance. The required fields are checked only by Json.NET
            // during deserialization.
            return true;
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // This type holds no unmanaged resources, so Dispose only suppresses finalization.
            GC.SuppressFinalize(this);
        }
    }
}
