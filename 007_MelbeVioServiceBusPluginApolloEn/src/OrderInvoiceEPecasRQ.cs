/*
 * Mirrors OrderInvoiceEPecas field for field, with three differences. It has no DataAnnotations
 * marks, so only Json.NET enforces issuedAt and number. nfe is optional and omitted when null. It
 * nests OrderNfeEPecasRQ, which adds a number field.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
	public class OrderInvoiceEPecasRQ
	{
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("createdAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("issuedAt", Required = Required.Always)]
        public DateTime? IssuedAt { get; set; }

        /// <summary>
        /// Unlike the invoice entity, a missing note is allowed here: a null is skipped on write,
        /// and a missing key leaves Nfe null on read.
        /// </summary>
        [JsonProperty("nfe", NullValueHandling = NullValueHandling.Ignore)]
        public OrderNfeEPecasRQ Nfe { get; set; }

        [JsonProperty("number", Required = Required.Always)]
        public string Number { get; set; }

        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("processedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ProcessedAt { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? UpdatedAt { get; set; }
    }

}
