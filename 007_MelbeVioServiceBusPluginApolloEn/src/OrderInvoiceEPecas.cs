/*
 * Describes an issued invoice with its electronic fiscal note in Nfe, and passes a millisecond
 * pattern to DateFormatConverter for each timestamp. Json.NET requires issuedAt, nfe and number to
 * be present and non-null. The [Required] marks repeat that for IssuedAt and Number in
 * DataAnnotations validation.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
	public class OrderInvoiceEPecas
	{
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("createdAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Though typed DateTime?, a null is rejected by Required.Always, so the nullable type only
        /// lets an unset instance exist before serialization.
        /// </summary>
        [Required]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("issuedAt", Required = Required.Always)]
        public DateTime? IssuedAt { get; set; }

        [JsonProperty("nfe", Required = Required.Always)]
        public OrderNfeEPecas Nfe { get; set; }

        [Required]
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
