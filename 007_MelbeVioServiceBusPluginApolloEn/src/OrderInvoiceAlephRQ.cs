/*
 * Uses the same keys and date formats as OrderInvoiceAleph, but refers to OrderNfeAlephRQ and
 * carries no DataAnnotations. Only issuedAt and number are enforced, by Newtonsoft's
 * Required.Always; nfe is optional and dropped when null.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderInvoiceAlephRQ
    {
        [JsonProperty("createdAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Newtonsoft throws on reading or writing if this is null, even though the property type
        /// allows null.
        /// </summary>
        [JsonProperty("issuedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? IssuedAt { get; set; }

        /// <summary>
        /// Optional here, unlike in OrderInvoiceAleph: a null Nfe is omitted from the JSON.
        /// </summary>
        [JsonProperty("nfe", NullValueHandling = NullValueHandling.Ignore)]
        public OrderNfeAlephRQ Nfe { get; set; }

        /// <summary>
        /// Mandatory, non-null string; an empty string still passes because only null is rejected.
        /// </summary>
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
