/*
 * Carries a customer address for an order as JSON. Six keys (addressId, addressLine1, city,
 * contactName, state and zipCode) must be present and non-null when reading. The other eight are
 * optional and are left out of the output when null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    using System.ComponentModel.DataAnnotations;

    public class OrderCustomerAddress
    {
        /// <summary>
        /// Both the DataAnnotations [Required] and Newtonsoft Required.Always apply, so a null
        /// fails validation and also makes serialization throw.
        /// </summary>
        [Required]
        [JsonProperty("addressId", Required = Required.Always)]
        public string addressId { get; set; }

        [Required]
        [JsonProperty("addressLine1", Required = Required.Always)]
        public string AddressLine1 { get; set; }

        [JsonProperty("addressLine2", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressLine2 { get; set; }

        [JsonProperty("addressName", NullValueHandling = NullValueHandling.Ignore)]
        public string AddressName { get; set; }

        [Required]
        [JsonProperty("city", Required = Required.Always)]
        public string City { get; set; }

        [Required]
        [JsonProperty("contactName", Required = Required.Always)]
        public string ContactName { get; set; }

        [JsonProperty("contactPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string ContactPhone { get; set; }

        [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
        public string Country { get; set; }

        [JsonProperty("neighbourhood", NullValueHandling = NullValueHandling.Ignore)]
        public string Neighbourhood { get; set; }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }

        [Required]
        [JsonProperty("state", Required = Required.Always)]
        public string State { get; set; }

        [Required]
        [JsonProperty("zipCode", Required = Required.Always)]
        public string ZipCode { get; set; }

        /// <summary>
        /// Nullable, so there are three states: true, false or absent; absent omits the key rather
        /// than writing false.
        /// </summary>
        [JsonProperty("default", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Default { get; set; }
        
        /// <summary>
        /// Kept as text so the value passes through exactly as given, without numeric parsing.
        /// </summary>
        [JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }
    }
}
