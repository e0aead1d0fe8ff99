using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// DataContract puts Json.NET in opt-in mode, so members serialize only through their
    /// JsonProperty attributes.
    /// </summary>
    [DataContract]
    public class OrderPaymentsMessage : ICanonicalModel
    {
        /// <summary>
        /// The enum fields hold the state and JSON carries their names. Every member uses
        /// NullValueHandling.Ignore and none is required, so a JSON null or a missing key leaves a
        /// field at its zero value, and no member here makes serializing throw on null.
        /// </summary>
        [JsonIgnore]
        private SDK.Data.Model.Enumerator.PaymentType paymentType;
        [JsonIgnore]
        private SDK.Data.Model.Enumerator.TypesOfCurrency TypesOfCurrency;
        /// <summary>
        /// An unknown or differently cased name in "status", "paymentType" or "currency" makes
        /// Enum.Parse throw, so deserialization fails. A numeric string with no matching member is
        /// stored and reads back as null.
        /// </summary>
        [JsonIgnore]
        private SDK.Data.Model.Enumerator.StatusOrderPayment status;

        [JsonProperty("due", NullValueHandling = NullValueHandling.Ignore)]
        public SDK.Data.Model.Messages.Due Due { get; set; }
        [JsonProperty("credit", NullValueHandling = NullValueHandling.Ignore)]
        public SDK.Data.Model.Messages.Credit Credit { get; set; }
        /// <summary>
        /// Numero do pagamento.
        /// </summary>
        /// <value>Numero do pagamento.</value>
        [JsonProperty("paymentId", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentId { get; set; }
        /// <summary>
        /// Tipo do pagamento.
        /// </summary>
        /// <value>Tipo do pagamento.</value>
        [JsonProperty("paymentType", NullValueHandling = NullValueHandling.Ignore)]
        public string PaymentType { get => Enum.GetName(typeof(SDK.Data.Model.Enumerator.PaymentType), paymentType); set => paymentType = (SDK.Data.Model.Enumerator.PaymentType)Enum.Parse(typeof(SDK.Data.Model.Enumerator.PaymentType), value); }

        /// <summary>
        /// Status do pagamento.
        /// </summary>
        /// <value>Status do pagamento.</value>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get => Enum.GetName(typeof(SDK.Data.Model.Enumerator.StatusOrderPayment), status); set => status = (SDK.Data.Model.Enumerator.StatusOrderPayment)Enum.Parse(typeof(SDK.Data.Model.Enumerator.StatusOrderPayment), value); }

        /// <summary>
        /// Moeda do pagamento.
        /// </summary>
        /// <value>Moeda do pagamento.</value>
        [JsonProperty("currency", NullValueHandling = NullValueHandling.Ignore)]
        public string Currency { get => Enum.GetName(typeof(SDK.Data.Model.Enumerator.TypesOfCurrency), TypesOfCurrency); set => TypesOfCurrency = (SDK.Data.Model.Enumerator.TypesOfCurrency)Enum.Parse(typeof(SDK.Data.Model.Enumerator.TypesOfCurrency), value); }

        /// <summary>
        /// Gets or Sets Bank
        /// </summary>
        [JsonProperty("Bank", NullValueHandling = NullValueHandling.Ignore)]
        public Bank Bank { get; set; }

        /// <summary>
        /// Gets or Sets Fraud
        /// </summary>
        [JsonProperty("fraud", NullValueHandling = NullValueHandling.Ignore)]
        public Fraud Fraud { get; set; }

        /// <summary>
        /// Gets or Sets Paid
        /// </summary>
        [JsonProperty("paid", NullValueHandling = NullValueHandling.Ignore)]
        public Paid Paid { get; set; }

        /// <summary>
        /// Gets or Sets Details
        /// </summary>
        [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
        public PaymentDetail Details { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Type and currency print as enum names; Status, Due, Credit, Fraud, Paid and Details
            // are left out.
            var sb = new StringBuilder();
            sb.Append("class OrderPayments {\n");
            sb.Append("  PaymentNumber: ").Append(PaymentId).Append("\n");
            sb.Append("  PaymentTypeId: ").Append(PaymentType).Append("\n");
            sb.Append("  Currency: ").Append(Currency).Append("\n");
            sb.Append("  Bank: ").Append(Bank).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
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
            // Requiring the exact runtime type keeps equality symmetric across derived types.
            return obj.GetType() == GetType() && Equals((OrderPaymentsMessage)obj);
        }

        /// <summary>
        /// Returns true if OrderPayments instances are equal
        /// </summary>
        /// <param name="other">Instance of OrderPayments to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OrderPaymentsMessage other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Equality looks only at PaymentId, PaymentType, Currency and Bank; status, Due,
            // Credit, Fraud, Paid and Details are ignored. The enum-backed ones compare by name,
            // so two values with no defined name both read null and count as equal.
            return
                (
                    PaymentId == other.PaymentId ||
                    PaymentId != null &&
                    PaymentId.Equals(other.PaymentId)
                ) &&
                (
                    PaymentType == other.PaymentType ||
                    PaymentType != null &&
                    PaymentType.Equals(other.PaymentType)
                ) &&
                (
                    Currency == other.Currency ||
                    Currency != null &&
                    Currency.Equals(other.Currency)
                ) &&
                (
                    Bank == other.Bank ||
                    Bank != null &&
                    Bank.Equals(other.Bank)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash mixes the same four fields as equality. With all four null the result stays
            // at the seed, 41, and with only PaymentId set it is 41 * 59 + PaymentId's hash.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                
                if (PaymentId != null)
                    hashCode = hashCode * 59 + PaymentId.GetHashCode();
                
                if (PaymentType != null)
                    hashCode = hashCode * 59 + PaymentType.GetHashCode();
                
                if (Currency != null)
                    hashCode = hashCode * 59 + Currency.GetHashCode();
                
                if (Bank != null)
                    hashCode = hashCode * 59 + Bank.GetHashCode();
                
                return hashCode;
            }
        }

        #region Operators

        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="left">OrderPayments</param>
        /// <param name="right">OrderPayments</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(OrderPaymentsMessage left, OrderPaymentsMessage right)
        {
            // The static object.Equals handles nulls first: two nulls are equal, and one null is
            // not.
            return Equals(left, right);
        }

        /// <summary>
        /// Not Equals
        /// </summary>
        /// <param name="left">OrderPayments</param>
        /// <param name="right">OrderPayments</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(OrderPaymentsMessage left, OrderPaymentsMessage right)
        {
            return !Equals(left, right);
        }

        #endregion Operators

        public bool IsValid()
        {
            return true;
        }

       

    }
}
