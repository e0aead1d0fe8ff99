using MelbeVio.ServiceBus.SDK.Core;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// Payment of an order; the type key is mandatory and the method blocks are optional.
    /// </summary>
    public class PaymentDetailEPecas
    {
        [JsonProperty("creditCard", NullValueHandling = NullValueHandling.Ignore)]
        public CreditCardEPecas CreditCard { get; set; }

        /// <summary>
        /// Untyped, so any JSON shape goes through without validation.
        /// </summary>
        [JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
        public object Custom { get; set; }

        [JsonProperty("customCard", NullValueHandling = NullValueHandling.Ignore)]
        public CustomCardEPecas CustomCard { get; set; }

        [JsonProperty("customerCredit", NullValueHandling = NullValueHandling.Ignore)]
        public CustomerCreditEPecas CustomerCredit { get; set; }

        [JsonProperty("debitCard", NullValueHandling = NullValueHandling.Ignore)]
        public DebitCardEPecas DebitCard { get; set; }

        [JsonProperty("deposit", NullValueHandling = NullValueHandling.Ignore)]
        public DepositEPecas Deposit { get; set; }

        [JsonProperty("financing", NullValueHandling = NullValueHandling.Ignore)]
        public FinancingEPecas Financing { get; set; }

        [JsonProperty("giftCard", NullValueHandling = NullValueHandling.Ignore)]
        public GiftCardEPecas GiftCard { get; set; }

        [JsonProperty("slip", NullValueHandling = NullValueHandling.Ignore)]
        public SlipEPecas Slip { get; set; }

        [JsonProperty("transfer", NullValueHandling = NullValueHandling.Ignore)]
        public TransferEPecas Transfer { get; set; }

        /// <summary>
        /// Left out of the JSON when not known.
        /// </summary>
        [JsonProperty("provider", NullValueHandling = NullValueHandling.Ignore)]
        public string Provider { get; set; }

        /// <summary>
        /// Payment type string that must always be present.
        /// </summary>
        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }
    }

}
