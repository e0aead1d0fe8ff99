/*
 * Describes one payment of an order. Balance, payment id and status are mandatory in JSON, while
 * currency, method details and fraud analysis are optional and dropped when null. [Required] also
 * lets DataAnnotations validation reject missing values on objects built in code.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Payment.
    /// </summary>
    public class OrderPaymentAleph
    {
        /// <summary>
        /// balance.
        /// </summary>
        [Required]
        [JsonProperty("balance", Required = Required.Always)]
        public BalanceAleph Balance { get; set; }
        
        /// <summary>
        /// currency.
        /// </summary>
        [JsonProperty("currency", NullValueHandling = NullValueHandling.Ignore)]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        [JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
        public PaymentDetailAleph Details { get; set; }

        /// <summary>
        /// Holds the fraud result, whose status travels as an enum name, and is omitted from output
        /// when no analysis is set.
        /// </summary>
        [JsonProperty("fraud", NullValueHandling = NullValueHandling.Ignore)]
        public FraudAleph Fraud { get; set; }

        [Required]
        [JsonProperty("paymentId", Required = Required.Always)]
        public string PaymentId { get; set; }

        [Required]
        [JsonProperty("status", Required = Required.Always)]
        public string Status { get; set; }
    }
}
