/*
 * Describes one attribute: a required id and data payload, plus an optional name and format that
 * are omitted from the JSON when null.
 */
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Attributes
    {
        [Required]
        [JsonProperty("id", Required = Required.Always)]
        public string Id { get; set; }
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        [JsonProperty("format", NullValueHandling = NullValueHandling.Ignore)]
        public string Format { get; set; }
        /// <summary>
        /// Deserialization fails if "data" is missing or null.
        /// </summary>
        [Required]
        [JsonProperty("data", Required = Required.Always)]
        public AttributeDataMessage Data { get; set; }
    }
}
