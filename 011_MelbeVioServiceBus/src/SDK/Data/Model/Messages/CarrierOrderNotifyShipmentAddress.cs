/*
 * Describes a shipment address for JSON messages under two sets of rules. Json.NET enforces
 * Required.Always both ways: a missing or null value throws a JsonSerializationException when
 * read, and a null value throws when written. Optional members marked NullValueHandling.Ignore are
 * left out when null. The [Required] attributes are checked only by a DataAnnotations validator,
 * which for strings also rejects empty or whitespace text.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CarrierOrderNotifyShipmentAddress
    {
        [JsonProperty("addressId", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressId { get; set; }

        [Required]
        [JsonProperty("addressLine1", Required = Required.Always)]
        public string AddressLine1 { get; set; }

        [JsonProperty("addressLine2", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressLine2 { get; set; }

        [Required]
        [JsonProperty("city", Required = Required.Always)]
        public string City { get; set; }

        [JsonProperty("contactName", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactName { get; set; }

        [JsonProperty("contactPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactPhone { get; set; }

        [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
        public string Country { get; set; }

        /// <summary>
        /// Default is a plain bool, so the null-ignore setting never drops it, and false is written
        /// when it is unset.
        /// </summary>
        [JsonProperty("default", NullValueHandling = NullValueHandling.Ignore)]
        public bool Default { get; set; }

        /// <summary>
        /// Number and Neighbourhood are mandatory in JSON but have no [Required], so a validator
        /// puts no rule on them.
        /// </summary>
        [JsonProperty("number", Required = Required.Always)]
        public string Number { get; set; }

        [JsonProperty("latitude", NullValueHandling = NullValueHandling.Ignore)]
        public string Latitude { get; set; }

        [JsonProperty("longitude", NullValueHandling = NullValueHandling.Ignore)]
        public string Longitude { get; set; }

        [Required]
        [JsonProperty("state", Required = Required.Always)]
        public string State { get; set; }

        [JsonProperty("neighbourhood", Required = Required.Always)]
        public string Neighbourhood { get; set; }

        [Required]
        [JsonProperty("zipCode", Required = Required.Always)]
        public string ZipCode { get; set; }
    }
}
