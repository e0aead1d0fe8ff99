/*
 * Records an amount owed to an application, and both members must appear in the JSON. Amount is
 * non-nullable, so [Required] never rejects it.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Due
    {
        [Required]
        [JsonProperty("amount", Required = Required.Always)]
        public decimal Amount { get; set; }

        [Required]
        [JsonProperty("applicationId", Required = Required.Always)]
        public string applicationId { get; set; }
    }
}
