/*
 * Gift message text with its format. Both must be present in the JSON, and validators also require
 * a non-empty value.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class GiftMessage
    {
        [JsonProperty("format", Required = Required.Always)]
        public string Format { get; set; }

        [Required]
        [JsonProperty("value", Required = Required.Always)]
        public string Value { get; set; }
    }
}
