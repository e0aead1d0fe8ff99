/*
 * Carries one customer record as Json.NET maps it to and from camel-case JSON keys, with
 * DataAnnotations [Required] marks for a separate validation pass. Properties marked
 * NullValueHandling.Ignore are left out when null on write and skipped when null on read.
 * Required.Always makes Json.NET throw a JsonSerializationException when the key is missing or
 * null on read, or when the value is null on write. The two kinds of check are independent, so a
 * property can pass one and fail the other.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderCustomerEPecas
	{
        [Required]
        [JsonProperty("customerId")]
        public string CustomerId { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public List<AttributesEPecas> attributes { get; set; }

        /// <summary>
        /// The format string is passed to DateFormatConverter's constructor, so the birth date uses
        /// a date-only pattern, unlike the timestamp fields below.
        /// </summary>
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-dd")]
        [JsonProperty("dateOfBirth", NullValueHandling = NullValueHandling.Ignore)]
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
        /// Without NullValueHandling.Ignore, a null here is written as an explicit null unless the
        /// serializer settings drop nulls.
        /// </summary>
        [JsonProperty("additionalAddress")]
        public string AdditionalAddress { get; set; }

        [JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }

        [JsonProperty("street", NullValueHandling = NullValueHandling.Ignore)]
        public string Street { get; set; }

        [JsonProperty("state", NullValueHandling = NullValueHandling.Ignore)]
        public string State { get; set; }

        [JsonProperty("isIndividual", NullValueHandling = NullValueHandling.Ignore)]
        public string IsIndividual { get; set; }

        [JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
        public string GenderDescription { get; set; }

        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }

        [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectEPecasMessage[] Tags { get; set; }

        [JsonProperty("telephoneDistrictNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string TelephoneDistrictNumber { get; set; }

        [Required]
        [JsonProperty("email", Required = Required.Always)]
        public string Email { get; set; }

        [JsonProperty("nickName", NullValueHandling = NullValueHandling.Ignore)]
        public string NickName { get; set; }

        /// <summary>
        /// CreatedAt is a non-nullable DateTime, so [Required] never fails for it, and an unset
        /// value serializes as DateTime.MinValue through the converter.
        /// </summary>
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss'z'")]
        [Required]
        [JsonProperty("createdAt", Required = Required.Always)]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore has no effect on a non-nullable DateTime, so UpdatedAt is
        /// always written, as DateTime.MinValue when never set.
        /// </summary>
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss'z'")]
        [Required]
        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// A bool is never null, so on write this is always emitted, false by default; on read
        /// Json.NET still throws when the key is absent.
        /// </summary>
        [Required]
        [JsonProperty("acceptsMarketing", Required = Required.Always)]
        public bool AcceptsMarketing { get; set; }
    }
}
