/*
 * Delivery time window given as from and to strings, both required; they are kept as text with no
 * time parsing.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CarrierOrderNotifyScheduledDeliveryHours
    {
        [Required]
        [JsonProperty("from", Required = Required.Always)]
        public string From { get; set; }

        [Required]
        [JsonProperty("to", Required = Required.Always)]
        public string To { get; set; }
    }
}
