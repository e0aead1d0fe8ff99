/*
 * Describes a customer record exchanged as JSON through Newtonsoft attributes, mapping camelCase
 * JSON names onto the properties. Two validation layers apply: JsonProperty Required.Always makes
 * deserialization fail when a field is absent or null, and makes serialization fail when it is
 * null. The DataAnnotations Required attributes only act when a validator is run over the object.
 * Optional fields use NullValueHandling.Ignore, so nulls are left out of written JSON and JSON
 * nulls leave the property at its default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderCustomer
    {
        [Required]
        [JsonProperty("customerId")]

        public string CustomerId { get; set; }

        /// <summary>
        /// The format string is handed to DateFormatConverter, which handles this property instead
        /// of the default date handling; changing the pattern changes what the other side receives
        /// and what is accepted on read.
        /// </summary>
        [Required]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss'z'")]
        [JsonProperty("createdAt", Required = Required.Always)]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// As a non-nullable bool the DataAnnotations Required check always passes; only
        /// Required.Always enforces that the field is present.
        /// </summary>
        [Required]
        [JsonProperty("acceptsMarketing", Required = Required.Always)]

        public bool AcceptsMarketing { get; set; }

        /// <summary>
        /// The lowercase property name is kept as it stands; the JSON name comes from the
        /// attribute, so renaming the property would not change the wire format.
        /// </summary>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public List<Attributes> attributes { get; set; }

        /// <summary>
        /// Nullable so an absent birth date stays null and is omitted on output; when present it
        /// goes through the converter with a date-only pattern.
        /// </summary>
        [JsonProperty("dateOfBirth", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-dd")]
        public DateTime? DateOfBirth { get; set; }

        [Required]
        [JsonProperty("documentNumber", Required = Required.Always)]

        public DocumentNumber DocumentNumber { get; set; }

        [JsonProperty("mobilePhone", NullValueHandling = NullValueHandling.Ignore)]
        public string MobilePhone { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }

        [Required]
        [JsonProperty("firstName", Required = Required.Always)]
        public string FirstName { get; set; }

        [JsonProperty("lastName", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty("cpfCnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string CpfCnpj { get; set; }

        [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
        public string Country { get; set; }

        [JsonProperty("zipCode", NullValueHandling = NullValueHandling.Ignore)]
        public string ZipCode { get; set; }

        [JsonProperty("neighbourhood", NullValueHandling = NullValueHandling.Ignore)]
        public string Neighbourhood { get; set; }

        [JsonProperty("city", NullValueHandling = NullValueHandling.Ignore)]
        public string City { get; set; }

        /// <summary>
        /// Unlike its neighbours this property has no NullValueHandling, so under default
        /// serializer settings a null value is written as an explicit null.
        /// </summary>
        [JsonProperty("additionalAddress")]
        public string AdditionalAddress { get; set; }

        [JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }

        [JsonProperty("street", NullValueHandling = NullValueHandling.Ignore)]
        public string Street { get; set; }

        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        /// <summary>
        /// Kept as a string, not a bool, so whatever text the payload carries passes through
        /// unchanged.
        /// </summary>
        [JsonProperty("isIndividual", NullValueHandling = NullValueHandling.Ignore)]
        public string IsIndividual { get; set; }

        [JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
        public string GenderDescription { get; set; }

        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }

        [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectMessage[] Tags { get; set; }

        [JsonProperty("telephoneDistrictNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string TelephoneDistrictNumber { get; set; }

        [Required]
        [JsonProperty("email", Required = Required.Always)]

        public string Email { get; set; }

        [JsonProperty("nickName", NullValueHandling = NullValueHandling.Ignore)]
        public string NickName { get; set; }

        /// <summary>
        /// Marked Required for validation but not Required.Always, so a payload without updatedAt
        /// still deserializes and leaves DateTime's default value; NullValueHandling has no effect
        /// on output because a DateTime is never null.
        /// </summary>
        [Required]
        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss'z'")]
        public DateTime UpdatedAt { get; set; }
    }
}
