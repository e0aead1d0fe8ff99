/*
 * A from and to pair of strings. Both must be present and non-null in the JSON, and no format is
 * imposed on their text.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class LocationFri
    {
        [JsonProperty("from", Required = Required.Always)]
        public string From { get; set; }

        [JsonProperty("to", Required = Required.Always)]
        public string To { get; set; }
    }
}
