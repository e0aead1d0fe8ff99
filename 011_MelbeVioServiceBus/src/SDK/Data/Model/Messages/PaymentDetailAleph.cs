using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Payment details holding one optional block per payment kind next to a required type string.
    /// </summary>
    public class PaymentDetailAleph
    {
        /// <summary>
        /// Never set or read by the shown members; Type is the serialized value.
        /// </summary>
        [JsonIgnore]
        private PaymentType PaymentType;

        /// <summary>
        /// Gets or sets the creditCard.
        /// </summary>
        /// <value>The creditCard.</value>
        [JsonProperty("creditCard", NullValueHandling = NullValueHandling.Ignore)]
        public CreditCardAleph CreditCard { get; set; }

        /// <summary>
        /// Gets or sets any attribute from payment
        /// </summary>
        /// <value>The custom.</value>
        [JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
        public object Custom { get; set; }

        /// <summary>
        /// Omitted when null, like every other payment block here.
        /// </summary>
        [JsonProperty("customCard", NullValueHandling = NullValueHandling.Ignore)]
        public CustomCardAleph CustomCard { get; set; }

        /// <summary>
        /// Gets or sets the customerCredit.
        /// </summary>
        /// <value>The customerCredit.</value>
        [JsonProperty("customerCredit", NullValueHandling = NullValueHandling.Ignore)]
        public CustomerCreditAleph CustomerCredit { get; set; }

        /// <summary>
        /// Gets or sets the debitCard.
        /// </summary>
        /// <value>The debitCard.</value>
        [JsonProperty("debitCard", NullValueHandling = NullValueHandling.Ignore)]
        public DebitCardAleph DebitCard { get; set; }

        /// <summary>
        /// Gets or sets the deposit.
        /// </summary>
        /// <value>The deposit.</value>
        [JsonProperty("deposit", NullValueHandling = NullValueHandling.Ignore)]
        public DepositAleph Deposit { get; set; }

        /// <summary>
        /// Gets or sets the financing.
        /// </summary>
        /// <value>The financing.</value>
        [JsonProperty("financing", NullValueHandling = NullValueHandling.Ignore)]
        public FinancingAleph Financing { get; set; }

        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>The provider.</value>
        [JsonProperty("provider", NullValueHandling = NullValueHandling.Ignore)]
        public string Provider { get; set; }

        /// <summary>
        /// Gets or sets the giftCard.
        /// </summary>
        /// <value>The giftCard.</value>
        [JsonProperty("giftCard", NullValueHandling = NullValueHandling.Ignore)]
        public GiftCardAleph GiftCard { get; set; }

        /// <summary>
        /// Gets or sets the slip.
        /// </summary>
        /// <value>The slip.</value>
        [JsonProperty("slip", NullValueHandling = NullValueHandling.Ignore)]
        public SlipAleph Slip { get; set; }

        /// <summary>
        /// Gets or sets the transfer.
        /// </summary>
        /// <value>The transfer.</value>
        [JsonProperty("transfer", NullValueHandling = NullValueHandling.Ignore)]
        public TransferAleph Transfer { get; set; }

        /// <summary>
        /// The only required member; it is a free string with no check against PaymentType or
        /// against which payment block is filled.
        /// </summary>
        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }
    }
}
