/*
 * Describes how an order was paid: one optional property per payment kind, a provider name and a
 * required type string. Every payment property uses NullValueHandling.Ignore, so only the ones
 * that are set appear in written JSON, and a JSON null leaves the property null. The class does
 * not check which payment property matches Type, and several may be filled at once.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;

    public class PaymentDetail
    {
        [JsonProperty("cash", NullValueHandling = NullValueHandling.Ignore)]
        public Cash Cash { get; set; }

        [JsonProperty("creditCard", NullValueHandling = NullValueHandling.Ignore)]
        public CreditCard CreditCard { get; set; }

        /// <summary>
        /// The JSON name is "custom", while the property and its type are CustomCard.
        /// </summary>
        [JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
        public CustomCard CustomCard { get; set; }

        [JsonProperty("customerCredit", NullValueHandling = NullValueHandling.Ignore)]
        public CustomerCredit CustomerCredit { get; set; }

        [JsonProperty("debitCard", NullValueHandling = NullValueHandling.Ignore)]
        public DebitCard DebitCard { get; set; }

        [JsonProperty("deposit", NullValueHandling = NullValueHandling.Ignore)]
        public Deposit Deposit { get; set; }

        [JsonProperty("giftCard", NullValueHandling = NullValueHandling.Ignore)]
        public GiftCard GiftCard { get; set; }

        [JsonProperty("pix", NullValueHandling = NullValueHandling.Ignore)]
        public Pix Pix { get; set; }

        [JsonProperty("slip", NullValueHandling = NullValueHandling.Ignore)]
        public Slip Slip { get; set; }

        [JsonProperty("transfer", NullValueHandling = NullValueHandling.Ignore)]
        public Transfer Transfer { get; set; }

        [JsonProperty("provider", NullValueHandling = NullValueHandling.Ignore)]
        public string Provider { get; set; }

        /// <summary>
        /// The only field that must be present and non-null on read and non-null on write.
        /// </summary>
        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }
    }
}
