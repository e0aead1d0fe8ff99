/*
 * Holds the start and end of a scheduled delivery window, and both bounds are required strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class ScheduledDeliveryHoursAleph
    {
        [Required]
        [JsonProperty("from", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "HH:mm:ss.fffZ")]
        public string From { get; set; }
        
        /// <summary>
        /// Unlike From, this bound has no [Required], so only the JSON contract enforces it.
        /// </summary>
        [JsonProperty("to", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "HH:mm:ss.fffZ")]
        public string To { get; set; }
    }
}
