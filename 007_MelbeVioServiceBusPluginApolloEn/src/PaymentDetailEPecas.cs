/*
 * Describes one payment. Type is the only field that Json.NET and DataAnnotations require. The
 * method-specific blocks, such as card, deposit, financing, gift card, slip and transfer, are all
 * optional and omitted when null, and nothing here ties the block that is present to the value of
 * Type.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class PaymentDetailEPecas
    {
        [JsonProperty("creditCard", NullValueHandling = NullValueHandling.Ignore)]
        public CreditCard CreditCard { get; set; }

        /// <summary>
        /// Typed object, so on read Json.NET keeps a JSON object here as a JObject and a scalar as
        /// its primitive value; on write it serializes whatever object is held by its runtime type.
        /// </summary>
        [JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
        public object Custom { get; set; }

        [JsonProperty("customCard", NullValueHandling = NullValueHandling.Ignore)]
        public CustomCard CustomCard { get; set; }

        [JsonProperty("customerCredit", NullValueHandling = NullValueHandling.Ignore)]
        public CustomerCredit CustomerCredit { get; set; }

        [JsonProperty("debitCard", NullValueHandling = NullValueHandling.Ignore)]
        public DebitCard DebitCard { get; set; }

        [JsonProperty("deposit", NullValueHandling = NullValueHandling.Ignore)]
        public Deposit Deposit { get; set; }

        [JsonProperty("financing", NullValueHandling = NullValueHandling.Ignore)]
        public Financing Financing { get; set; }

        [JsonProperty("giftCard", NullValueHandling = NullValueHandling.Ignore)]
        public GiftCard GiftCard { get; set; }

        [JsonProperty("slip", NullValueHandling = NullValueHandling.Ignore)]
        public Slip Slip { get; set; }

        [JsonProperty("transfer", NullValueHandling = NullValueHandling.Ignore)]
        public Transfer Transfer { get; set; }

        [JsonProperty("provider", NullValueHandling = NullValueHandling.Ignore)]
        public string Provider { get; set; }

        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }
    }

}
