/*
 * Splits a balance into canceled, due and paid parts. Only "due" is required, and the others are
 * dropped when null. The canceled key is capitalized.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Balance
    {
        [JsonProperty("Canceled", NullValueHandling = NullValueHandling.Ignore)]
        public Canceled Canceled { get; set; }
        [Required]
        [JsonProperty("due", Required = Required.Always)]
        public Due Due { get; set; }
        [JsonProperty("paid", NullValueHandling = NullValueHandling.Ignore)]
        public Paid Paid { get; set; }
    }
}
