/*
 * Holds an invoice attached to an order, mapped to JSON through Newtonsoft.Json. Each timestamp is
 * nullable and goes through DateFormatConverter with a millisecond format that ends in a literal
 * Z, so absent timestamps are dropped on output. The nested nfe object and the number are
 * mandatory, and issuedAt is the only date that is.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderInvoiceAleph
    {
        [JsonProperty("createdAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Nullable in code yet marked Required.Always, so Newtonsoft throws if issuedAt is null,
        /// whether it is reading the payload or writing the object.
        /// </summary>
        [Required]
        [JsonProperty("issuedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? IssuedAt { get; set; }

        /// <summary>
        /// Enforced only by Newtonsoft: there is no DataAnnotations [Required] here, so attribute
        /// validation does not flag a null Nfe.
        /// </summary>
        [JsonProperty("nfe", Required = Required.Always)]
        public OrderNfeAleph Nfe { get; set; }

        /// <summary>
        /// Held as a string, so leading zeros and non-digit characters in the invoice number are
        /// kept.
        /// </summary>
        [Required]
        [JsonProperty("number", Required = Required.Always)]
        public string Number { get; set; }

        [JsonProperty("processedAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? ProcessedAt { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? UpdatedAt { get; set; }
    }
}
