/*
 * Defines the canonical customer payload exchanged as JSON through Json.NET. Attributes map each
 * property to its camelCase key, mark which keys may not carry null, and pick date formats.
 * Customer type and gender are stored in private enum fields and exposed as strings that are
 * converted on every get and set. IsValid gives a quick structural check, ToJson produces indented
 * JSON, and ToString a short summary. DocumentNumber groups the identity document strings nested
 * under documentNumber.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// With [DataContract] on the class, Json.NET switches to opt-in mode, so only members carrying
    /// an attribute such as JsonProperty are read or written.
    /// </summary>
    [DataContract()]
    public class CustomerMessage : ICanonicalModel
    {
        [JsonIgnore]
        TypesOfCustomer typeCustomer;
        /// <summary>
        /// [Required] is enforced only by DataAnnotations validation, while Required.DisallowNull
        /// makes Json.NET reject an explicit null yet still accept a missing key.
        /// </summary>
        [Required]
        [JsonProperty("customerId", Required = Required.DisallowNull)]
        public string CustomerId { get; set; }

        [Required]
        [JsonProperty("email", Required = Required.DisallowNull)]
        public string Email { get; set; }

        [Required]
        [JsonProperty("firstName", Required = Required.DisallowNull)]
        public string FirstName { get; set; }

        [JsonProperty("lastName", NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type
        {
            // Reads the enum name and turns underscores into spaces, so a member named A_B is
            // written as "A B".
            get { return Enum.GetName(typeof(TypesOfCustomer), typeCustomer).Replace("_", " "); }
            // Reverses the getter: the input is upper-cased and spaces become underscores before
            // Enum.Parse, so "a b" would map to a member named A_B; an unknown name makes
            // Enum.Parse throw, and a null value throws before parsing.
            set { typeCustomer = (TypesOfCustomer)Enum.Parse(typeof(TypesOfCustomer), value.ToUpper().Replace(" ", "_")); }
        }

        [Required]
        [JsonProperty("documentNumber", Required = Required.DisallowNull)]
        public DocumentNumber DocumentNumber { get; set; }

        /// <summary>
        /// Nullable, so an absent birth date stays null and is left out of the output; the
        /// converter receives a date-only pattern.
        /// </summary>
        [JsonProperty("dateOfBirth", NullValueHandling = NullValueHandling.Ignore)]

        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-dd")]
        public DateTime? DateOfBirth { get; set; }

        [JsonIgnore]
        Gender Gender;
        [JsonProperty("gender", NullValueHandling = NullValueHandling.Ignore)]
        public string GenderDescription
        {
            get { return Enum.GetName(typeof(Gender), Gender).Replace("_", " "); }
            // Unlike the type setter, nothing is upper-cased here, so the incoming text must match
            // the casing of a Gender member name once spaces become underscores.
            set { Gender = (Gender)Enum.Parse(typeof(Gender), value.Replace(" ", "_")); }
        }

        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }

        [JsonProperty("mobilePhone", NullValueHandling = NullValueHandling.Ignore)]
        public string MobilePhone { get; set; }

        [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
        public SimpleObjectMessage[] Tags { get; set; }

        [Required]
        [JsonProperty("acceptsMarketing", Required = Required.DisallowNull)]
        public bool AcceptsMarketing { get; set; }

        [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
        public string Notes { get; set; }

        /// <summary>
        /// [Required] here applies only to DataAnnotations validation; Json.NET accepts a missing
        /// or null addresses key and omits the key on output when it is null.
        /// </summary>
        [Required]
        [JsonProperty("addresses", NullValueHandling = NullValueHandling.Ignore)]
        public AddressMessage[] Addresses { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptions[] Attributes { get; set; }

        /// <summary>
        /// The converter receives a millisecond pattern that ends in a literal Z.
        /// </summary>
        [Required]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        [JsonProperty("createdAt", Required = Required.DisallowNull)]
        public DateTime CreatedAt { get; set; }

        [Required]
        [JsonProperty("updatedAt", Required = Required.DisallowNull)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Only FirstName and Email are printed; every other field, including document numbers and
        /// addresses, is left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class Customer {\n");
            sb.Append("  Name: ").Append(FirstName).Append("\n");
            sb.Append("  Email: ").Append(Email).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// CustomerId is compared against the empty string only, FirstName needs non-whitespace
        /// text, at least one address must exist, and both timestamps must be later than
        /// DateTime.MinValue, the value they keep when the JSON never set them.
        /// </summary>
        public bool IsValid()
        {
            return (
                this.CustomerId != "" &&
                !string.IsNullOrWhiteSpace(this.FirstName) &&
                this.Addresses != null &&
                this.Addresses.Length > 0 &&
                this.CreatedAt > DateTime.MinValue &&
                this.UpdatedAt > DateTime.MinValue);
        }
    }
    /// <summary>
    /// Holds identity document numbers as plain strings; each one is optional and dropped from the
    /// JSON when null, and no format checks happen in this class.
    /// </summary>
    public class DocumentNumber
    {
        [JsonProperty("rg", NullValueHandling = NullValueHandling.Ignore)]
        public string Rg { get; set; }

        [JsonProperty("cpf", NullValueHandling = NullValueHandling.Ignore)]
        public string Cpf { get; set; }

        [JsonProperty("cnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string Cnpj { get; set; }

        [JsonProperty("ie", NullValueHandling = NullValueHandling.Ignore)]
        public string Ie { get; set; }
    }
}
