/*
 * Holds only a receipt id and a referenced message id, both required: deserialization fails if
 * either is missing or null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class AckSimpleMessage
    {
        [Required]
        [JsonProperty("receiptId", Required = Required.Always)]
        public string receiptId { get; set; }

        [Required]
        [JsonProperty("referenceMessageId", Required = Required.Always)]
        public string ReferenceMessageId { get; set; }
    }
}
