/*
 * Defines the customer-credit message that Newtonsoft.Json reads and writes, with value-based
 * equality over all fourteen properties. Every property is nullable, and the JSON attributes drop
 * null values, so a message with missing fields serializes without those keys. The [Required]
 * marks are metadata only and nothing in this class enforces them. Equals(object), the typed
 * Equals, GetHashCode and both operators form one chain: the operators defer to the object
 * overload, which defers to the typed comparison. The hash reads the same properties, so equal
 * messages hash alike.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{ 
    /// <summary>
    ///  CustomerCredits model
    /// </summary>
    [DataContract]
    public class CustomerCreditsMessage : ICanonicalModel
    {
        /// <summary>
        /// Gets or Sets CreditKey
        /// </summary>
        [Required]
        [JsonProperty("creditKey", NullValueHandling =  NullValueHandling.Ignore)]
        public string CreditKey { get; set; }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [Required]
        [JsonProperty("amount", NullValueHandling =  NullValueHandling.Ignore)]
        public double? Amount { get; set; }

        /// <summary>
        /// Gets or Sets TitleNumber
        /// </summary>
        [Required]
        [JsonProperty("titleNumber", NullValueHandling =  NullValueHandling.Ignore)]
        public string TitleNumber { get; set; }

        /// <summary>
        /// Gets or Sets CheckNumber
        /// </summary>
        [Required]
        [JsonProperty("checkNumber", NullValueHandling =  NullValueHandling.Ignore)]
        public string CheckNumber { get; set; }

        /// <summary>
        /// Gets or Sets CustomerCreditId
        /// </summary>
        [Required]
        [JsonProperty("customerCreditId", NullValueHandling =  NullValueHandling.Ignore)]
        public double? CustomerCreditId { get; set; }

        /// <summary>
        /// Gets or Sets OrderId
        /// </summary>
        [Required]
        [JsonProperty("orderId", NullValueHandling =  NullValueHandling.Ignore)]
        public double? OrderId { get; set; }

        /// <summary>
        /// Gets or Sets OriginBranch
        /// </summary>
        [Required]
        [JsonProperty("originBranch", NullValueHandling =  NullValueHandling.Ignore)]
        public string OriginBranch { get; set; }

        /// <summary>
        /// Gets or Sets CustomerId
        /// </summary>
        [Required]
        [JsonProperty("customerId", NullValueHandling =  NullValueHandling.Ignore)]
        public string CustomerId { get; set; }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [Required]
        [JsonProperty("date", NullValueHandling =  NullValueHandling.Ignore)]
        public string Date { get; set; }

        /// <summary>
        /// Gets or Sets ExpirationDays
        /// </summary>
        [Required]
        [JsonProperty("expirationDays", NullValueHandling =  NullValueHandling.Ignore)]
        public double? ExpirationDays { get; set; }

        /// <summary>
        /// Gets or Sets IsActive
        /// </summary>
        [Required]
        [JsonProperty("isActive", NullValueHandling =  NullValueHandling.Ignore)]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Gets or Sets UpdateDate
        /// </summary>
        [Required]
        [JsonProperty("updateDate", NullValueHandling =  NullValueHandling.Ignore)]
        public string UpdateDate { get; set; }

        /// <summary>
        /// Gets or Sets Customer
        /// </summary>
        [Required]
        [JsonProperty("customer", NullValueHandling =  NullValueHandling.Ignore)]
        public CustomerCreditsCustomerMessage Customer { get; set; }

        /// <summary>
        /// Gets or Sets Order
        /// </summary>
        [Required]
        [JsonProperty("order", NullValueHandling =  NullValueHandling.Ignore)]
        public System.Object Order { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a human-readable dump with one property per line, for logging or debugging;
            // its format is not meant to be parsed back.
            var sb = new StringBuilder();
            // The header label omits the Message suffix of the class name, so searches of log
            // output must use this text rather than the type name.
            sb.Append("class CustomerCredits {\n");
            sb.Append("  CreditKey: ").Append(CreditKey).Append("\n");
            // Nullable numbers go through Append(object): a null adds nothing after the label, and
            // a value is formatted with the current culture, so 12.5 prints as "12,5" under a
            // comma-decimal culture.
            sb.Append("  Amount: ").Append(Amount).Append("\n");
            sb.Append("  TitleNumber: ").Append(TitleNumber).Append("\n");
            sb.Append("  CheckNumber: ").Append(CheckNumber).Append("\n");
            sb.Append("  CustomerCreditId: ").Append(CustomerCreditId).Append("\n");
            sb.Append("  OrderId: ").Append(OrderId).Append("\n");
            sb.Append("  OriginBranch: ").Append(OriginBranch).Append("\n");
            sb.Append("  CustomerId: ").Append(CustomerId).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  ExpirationDays: ").Append(ExpirationDays).Append("\n");
            sb.Append("  IsActive: ").Append(IsActive).Append("\n");
            sb.Append("  UpdateDate: ").Append(UpdateDate).Append("\n");
            // The nested customer is rendered by its own ToString, so its lines appear inline
            // under this label.
            sb.Append("  Customer: ").Append(Customer).Append("\n");
            // Order is typed as object, so whatever its runtime type's ToString returns is written
            // here.
            sb.Append("  Order: ").Append(Order).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented output is for readability; because of NullValueHandling.Ignore, null
            // properties are left out rather than written as null, unlike ToString, which always
            // lists every label.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument can never equal an existing instance.
            if (obj is null) return false;
            // Checks for the same instance first, which skips the property comparison.
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a derived instance never equals a base one;
            // this keeps the comparison symmetric, and the cast that follows cannot fail.
            return obj.GetType() == GetType() && Equals((CustomerCreditsMessage)obj);
        }

        /// <summary>
        /// Returns true if CustomerCredits instances are equal
        /// </summary>
        /// <param name="other">Instance of CustomerCredits to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CustomerCreditsMessage other)
        {
            // Handles a direct call with null, which bypasses the object overload.
            if (other is null) return false;
            // Checks for the same instance first, which skips the property comparison.
            if (ReferenceEquals(this, other)) return true;

            // Each clause is true when both sides are null or both hold equal values, and the
            // first unequal property stops the evaluation. For the double? fields, == treats NaN
            // as unequal, but the Equals branch then returns true, so two NaN amounts compare
            // equal. Order compares through its runtime type's Equals, so two separate instances
            // of a type without value equality never match.
            return 
                (
                    CreditKey == other.CreditKey ||
                    CreditKey != null &&
                    CreditKey.Equals(other.CreditKey)
                ) && 
                (
                    Amount == other.Amount ||
                    Amount != null &&
                    Amount.Equals(other.Amount)
                ) && 
                (
                    TitleNumber == other.TitleNumber ||
                    TitleNumber != null &&
                    TitleNumber.Equals(other.TitleNumber)
                ) && 
                (
                    CheckNumber == other.CheckNumber ||
                    CheckNumber != null &&
                    CheckNumber.Equals(other.CheckNumber)
                ) && 
                (
                    CustomerCreditId == other.CustomerCreditId ||
                    CustomerCreditId != null &&
                    CustomerCreditId.Equals(other.CustomerCreditId)
                ) && 
                (
                    OrderId == other.OrderId ||
                    OrderId != null &&
                    OrderId.Equals(other.OrderId)
                ) && 
                (
                    OriginBranch == other.OriginBranch ||
                    OriginBranch != null &&
                    OriginBranch.Equals(other.OriginBranch)
                ) && 
                (
                    CustomerId == other.CustomerId ||
                    CustomerId != null &&
                    CustomerId.Equals(other.CustomerId)
                ) && 
                (
                    Date == other.Date ||
                    Date != null &&
                    Date.Equals(other.Date)
                ) && 
                (
                    ExpirationDays == other.ExpirationDays ||
                    ExpirationDays != null &&
                    ExpirationDays.Equals(other.ExpirationDays)
                ) && 
                (
                    IsActive == other.IsActive ||
                    IsActive != null &&
                    IsActive.Equals(other.IsActive)
                ) && 
                (
                    UpdateDate == other.UpdateDate ||
                    UpdateDate != null &&
                    UpdateDate.Equals(other.UpdateDate)
                ) && 
                (
                    Customer == other.Customer ||
                    Customer != null &&
                    Customer.Equals(other.Customer)
                ) && 
                (
                    Order == other.Order ||
                    Order != null &&
                    Order.Equals(other.Order)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The multiply-and-add below can exceed int range; wrapping is acceptable because only
            // consistency matters, not the magnitude.
            unchecked // Overflow is fine, just wrap
            {
                // Seeds the hash so that a message with every property null hashes to 41 rather
                // than 0.
                int hash = 41;

                    // Null properties are skipped rather than mixed in as a constant. Equal
                    // messages have the same nulls, so they still hash alike. Example: with only
                    // CreditKey set and its hash h, the result is 41 * 59 + h = 2419 + h.
                    if (CreditKey != null)
                    hash = hash * 59 + CreditKey.GetHashCode();
                
                    // A nullable double hashes as the underlying value, matching the Equals clause
                    // for Amount.
                    if (Amount != null)
                    hash = hash * 59 + Amount.GetHashCode();
                
                    if (TitleNumber != null)
                    hash = hash * 59 + TitleNumber.GetHashCode();
                
                    if (CheckNumber != null)
                    hash = hash * 59 + CheckNumber.GetHashCode();
                
                    if (CustomerCreditId != null)
                    hash = hash * 59 + CustomerCreditId.GetHashCode();
                
                    if (OrderId != null)
                    hash = hash * 59 + OrderId.GetHashCode();
                
                    if (OriginBranch != null)
                    hash = hash * 59 + OriginBranch.GetHashCode();
                
                    if (CustomerId != null)
                    hash = hash * 59 + CustomerId.GetHashCode();
                
                    if (Date != null)
                    hash = hash * 59 + Date.GetHashCode();
                
                    if (ExpirationDays != null)
                    hash = hash * 59 + ExpirationDays.GetHashCode();
                
                    if (IsActive != null)
                    hash = hash * 59 + IsActive.GetHashCode();
                
                    if (UpdateDate != null)
                    hash = hash * 59 + UpdateDate.GetHashCode();
                
                    // Relies on the nested message's GetHashCode agreeing with its Equals, just as
                    // the Customer clause in Equals relies on that type's equality.
                    if (Customer != null)
                    hash = hash * 59 + Customer.GetHashCode();
                
                    // With an Order type that lacks value hashing, the hash depends on the
                    // instance, which still agrees with the reference-based Equals for such types.
                    if (Order != null)
                    hash = hash * 59 + Order.GetHashCode();
                
                // The properties are mutable, so changing any of them after the message is stored
                // in a hash-based collection changes this value, and the entry can then no longer
                // be found.
                return hash;
            }
        }

        #region Operators

        /// <summary>
        /// Return truw if objects are same
        /// </summary>
        /// <param name="left">left object</param>
        /// <param name="right">right object</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(CustomerCreditsMessage left, CustomerCreditsMessage right)
        {
            // The static object.Equals returns true for two nulls and false for one null, then
            // calls the virtual Equals(object). Using it rather than == avoids recursing into this
            // operator.
            return Equals(left, right);
        }

        /// <summary>
        /// Return false if objects are same
        /// </summary>
        /// <param name="left">left object</param>
        /// <param name="right">right object</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(CustomerCreditsMessage left, CustomerCreditsMessage right)
        {
            // Negates the same null-aware comparison, so != always gives the opposite of ==.
            return !Equals(left, right);
        }

        #endregion Operators
        

        /// <summary>
        /// Perform model validation
        /// </summary>
        /// <returns>a boolean indicates passed validation</returns>
        public bool IsValid()
        {
            return true;
        }
    }
}
