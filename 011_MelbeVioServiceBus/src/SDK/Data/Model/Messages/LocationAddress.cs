/*
 * Address of a location as exchanged in JSON. city, country, neighbourhood, number, state and
 * zipCode use Required.Always, so a missing or null value throws when read and a null value throws
 * when written. The other strings are omitted when null. These rules come only from Json.NET,
 * since no [Required] attributes are set.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class LocationAddress
    {
        [JsonProperty("addressId", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressId { get; set; }

        [JsonProperty("addressLine1", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressLine1 { get; set; }

        [JsonProperty("addressLine2", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressLine2 { get; set; }

        [JsonProperty("addressName", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressName { get; set; }

        [JsonProperty("city", Required = Required.Always)]
        public string City { get; set; }

        [JsonProperty("contactName", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactName { get; set; }

        [JsonProperty("contactPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactPhone { get; set; }

        [JsonProperty("country", Required = Required.Always)]
        public string Country { get; set; }

        /// <summary>
        /// Default is a plain bool, so false is written when it is unset.
        /// </summary>
        [JsonProperty("default", NullValueHandling = NullValueHandling.Ignore)]
        public bool Default { get; set; }

        /// <summary>
        /// Decimal, so fractional coordinates are held; 0 is written when unset.
        /// </summary>
        [JsonProperty("latitude", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Latitute { get; set; }

        /// <summary>
        /// Like the latitude, this is a decimal, while CarrierOrderNotifyShipmentAddress holds
        /// coordinates as strings, so moving values between the two needs a conversion.
        /// </summary>
        [JsonProperty("longitude", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Longitude { get; set; }

        [JsonProperty("neighbourhood", Required = Required.Always)]
        public string Neighbourhood { get; set; }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }


        /// <summary>
        /// Number is text, so house numbers that are not purely numeric fit, but null fails.
        /// </summary>
        [JsonProperty("number", Required = Required.Always)]
        public string Number { get; set; }

        [JsonProperty("state", Required = Required.Always)]
        public string State { get; set; }

        [JsonProperty("zipCode", Required = Required.Always)]
        public string ZipCode { get; set; }
    }
}
