/*
 * Card payment details in which every member is optional. Strings, the issuer and the nullable
 * dates are omitted from the JSON when null, and both dates go through DateFormatConverter with
 * the same format string.
 */
using System;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CreditCard
    {
        [JsonProperty("authorizationNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationNumber { get; set; }

        [JsonProperty("authorizationDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? AuthorizationDate { get; set; }

        [JsonProperty("capturedDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? CapturedDate { get; set; }

        /// <summary>
        /// Issuer maps its standard name through an enum, so an unknown name makes reading this
        /// object fail.
        /// </summary>
        [JsonProperty("issuer", NullValueHandling = NullValueHandling.Ignore)]
        public Issuer Issuer { get; set; }

        [JsonProperty("nsu", NullValueHandling = NullValueHandling.Ignore)]
        public string Nsu { get; set; }

        [JsonProperty("numberBin", NullValueHandling = NullValueHandling.Ignore)]
        public string NumberBin { get; set; }

        /// <summary>
        /// Installments and InstallmentAmount are non-nullable, so the null-ignore setting never
        /// drops them; with default settings an unset value is written as 0.
        /// </summary>
        [JsonProperty("installments", NullValueHandling = NullValueHandling.Ignore)]
        public int Installments { get; set; }

        [JsonProperty("installmentAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal InstallmentAmount { get; set; }
    }
}
