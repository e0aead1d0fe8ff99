/*
 * Describes an invoice attached to an order, together with its OrderNfe data. Every field uses
 * Required.Always, so after a successful deserialization none of the three nullable dates is null,
 * and serializing with any of them null throws. The dates go through DateFormatConverter with a
 * pattern that includes milliseconds.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System;

    public class OrderInvoice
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
        /// The nested object must be present; its own eletronicKey and serialNumber are required in
        /// turn.
        /// </summary>
        [Required]
        [JsonProperty("nfe", Required = Required.Always)]
        public OrderNfe Nfe { get; set; }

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
