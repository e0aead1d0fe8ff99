/*
 * Describes an order's customer as a JSON shape that Newtonsoft.Json reads and writes, pairing
 * each property with its JSON key. Two kinds of rule sit side by side: Required.Always makes
 * Newtonsoft throw if the key is missing or null, while the DataAnnotations [Required] attributes
 * act only when a validator is run on the object. Optional members use NullValueHandling.Ignore,
 * so null values are left out of the output instead of being written as null. Dates are handed to
 * DateFormatConverter along with an explicit format string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderCustomerAleph
    {
        /// <summary>
        /// Marked [Required] but without Required.Always, so a missing "customerId" deserializes to
        /// null without error; only a DataAnnotations validation pass reports it.
        /// </summary>
        [Required]
        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public List<AttributesAleph> attributes { get; set; }

        /// <summary>
        /// Nullable, so an absent birth date stays null and is dropped on output; the "yyyy-MM-dd"
        /// format carries the date alone, with no time part.
        /// </summary>
        [JsonProperty("dateOfBirth", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-dd")]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// A non-nullable DateTime with Required.Always, so the key must be present and non-null.
        /// In .NET custom formats the quoted 'z' is a literal lowercase letter, not an offset
        /// specifier.
        /// </summary>
        [Required]
        [JsonProperty("createdAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss'z'")]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Required.Always also rejects a JSON null here, so false must be sent explicitly rather
        /// than left out.
        /// </summary>
        [Required]
        [JsonProperty("acceptsMarketing", Required = Required.Always)]
        public bool AcceptsMarketing { get; set; }

        /// <summary>
        /// The whole nested document object is mandatory; Newtonsoft throws while reading if it is
        /// absent.
        /// </summary>
        [Required]
        [JsonProperty("documentNumber", Required = Required.Always)]
        public DocumentNumberAleph DocumentNumber { get; set; }
        
        [JsonProperty("mobilePhone", NullValueHandling = NullValueHandling.Ignore)]
        public string MobilePhone { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }

        /// <summary>
        /// Together with email, createdAt, acceptsMarketing and documentNumber, this is one of the
        /// keys Newtonsoft enforces on this type.
        /// </summary>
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
        /// Unlike the members around it, this one has no NullValueHandling, so under default
        /// serializer settings a null value is written as "additionalAddress": null.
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
        /// Kept as a string rather than a bool, so whatever text the payload carries passes through
        /// unchanged.
        /// </summary>
        [JsonProperty("isIndividual", NullValueHandling = NullValueHandling.Ignore)]
        public string IsIndividual { get; set; }

        [JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
        public string GenderDescription { get; set; }

        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }

        /// <summary>
        /// An array of tag objects; when null, the key is omitted.
        /// </summary>
        [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectAlephMessage[] Tags { get; set; }

        [JsonProperty("telephoneDistrictNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string TelephoneDistrictNumber { get; set; }

        /// <summary>
        /// Newtonsoft throws if "email" is missing or null, on both reading and writing.
        /// </summary>
        [Required]
        [JsonProperty("email", Required = Required.Always)]
        public string Email { get; set; }

        [JsonProperty("nickName", NullValueHandling = NullValueHandling.Ignore)]
        public string NickName { get; set; }

        /// <summary>
        /// Because this is a non-nullable DateTime, NullValueHandling.Ignore never drops it: an
        /// unset value is DateTime.MinValue and is still written. [Required] on a value type always
        /// passes.
        /// </summary>
        [Required]
        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss'z'")]
        public DateTime UpdatedAt { get; set; }
    }
}
