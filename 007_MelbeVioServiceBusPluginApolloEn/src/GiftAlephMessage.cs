/*
 * Holds a gift message's text and its format; both keys must be present when deserialized, though
 * either may be null.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class GiftAlephMessage
    {
        [Required]
        [JsonProperty("value", Required = Required.AllowNull)]
        public string Value { get; set; }
        [Required]
        [JsonProperty("format", Required = Required.AllowNull)]
        public string Format { get; set; }
    }
}
