/*
 * Describes a store pickup with its amount, lead time in days, and an optional collector and type.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class PickupAleph
    {
        [Required]
        [JsonProperty("amount", Required = Required.Always)]
        public decimal Amount { get; set; }

        /// <summary>
        /// The property is nullable, yet Required.Always still rejects a JSON null or a missing key
        /// during deserialization.
        /// </summary>
        [Required]
        [JsonProperty("daysToPickup", Required = Required.Always)]
        public long? daysToPickup { get; set; }

        [JsonProperty("personToPickup", NullValueHandling = NullValueHandling.Ignore)]
        public PersonToPickupAleph PersonToPickup { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }
    }
}
