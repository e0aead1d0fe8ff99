/*
 * Describes one payment on an order. It has one slot for each kind of payment, such as credit
 * card, debit card, deposit, financing, gift card, slip and transfer, and each slot is omitted
 * when null. A provider and a required type string sit alongside them. The code does not check
 * that the filled slot matches type, or that only one slot is set.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class PaymentDetailAleph
    {
        [JsonProperty("creditCard", NullValueHandling = NullValueHandling.Ignore)]
        public CreditCardAleph CreditCard { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft keeps whatever JSON arrives here as its own token types
        /// rather than mapping it to a class.
        /// </summary>
        [JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
        public object Custom { get; set; }

        [JsonProperty("customCard", NullValueHandling = NullValueHandling.Ignore)]
        public CustomCardAleph CustomCard { get; set; }

        [JsonProperty("customerCredit", NullValueHandling = NullValueHandling.Ignore)]
        public CustomerCreditAleph CustomerCredit { get; set; }

        [JsonProperty("debitCard", NullValueHandling = NullValueHandling.Ignore)]
        public DebitCardAleph DebitCard { get; set; }

        [JsonProperty("deposit", NullValueHandling = NullValueHandling.Ignore)]
        public DepositAleph Deposit { get; set; }

        [JsonProperty("financing", NullValueHandling = NullValueHandling.Ignore)]
        public FinancingAleph Financing { get; set; }

        [JsonProperty("giftCard", NullValueHandling = NullValueHandling.Ignore)]
        public GiftCardAleph GiftCard { get; set; }

        [JsonProperty("slip", NullValueHandling = NullValueHandling.Ignore)]
        public SlipAleph Slip { get; set; }

        [JsonProperty("transfer", NullValueHandling = NullValueHandling.Ignore)]
        public TransferAleph Transfer { get; set; }

        /// <summary>
        /// Optional free text, dropped from the output when null.
        /// </summary>
        [JsonProperty("provider", NullValueHandling = NullValueHandling.Ignore)]
        public string Provider { get; set; }

        /// <summary>
        /// The only member Newtonsoft enforces on this type; reading or writing throws if it is
        /// missing or null.
        /// </summary>
        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }
    }

}
