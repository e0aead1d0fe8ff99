/*
 * Same invoice shape as OrderInvoice, with identical JSON names, required rules and date pattern,
 * but it nests OrderNfeRQ instead of OrderNfe, so the two types can change independently. Every
 * field is Required.Always, so null dates cannot be deserialized and any null field throws when
 * serialized.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System;

    public class OrderInvoiceRQ
    {

        [Required]
        [JsonProperty("createdAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? CreatedAt { get; set; }

        [Required]
        [JsonProperty("issuedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? IssuedAt { get; set; }

        /// <summary>
        /// The only type difference from OrderInvoice; OrderNfeRQ has the same fields and rules as
        /// OrderNfe.
        /// </summary>
        [Required]
        [JsonProperty("nfe", Required = Required.Always)]
        public OrderNfeRQ Nfe { get; set; }

        [Required]
        [JsonProperty("number", Required = Required.Always)]
        public string Number { get; set; }

        [Required]
        [JsonProperty("processedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? ProcessedAt { get; set; }

        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }
    }
}
