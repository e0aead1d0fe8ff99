using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{ 
    /// <summary>
    ///  Dados do cliente na comprovação
    /// </summary>
    [DataContract]
    public class CustomerInRequestMessage : ICanonicalModel
    {
        /// <summary>
        /// Tipo de documento (Fisica ou jurídica)
        /// </summary>
        /// <value>Tipo de documento (Fisica ou jurídica)</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {
            /// <summary>
            /// Enum FEnum for F
            /// </summary>
            [EnumMember(Value = "F")]
            FEnum = 1,
            /// <summary>
            /// Enum JEnum for J
            /// </summary>
            [EnumMember(Value = "J")]
            JEnum = 2
        }

        /// <summary>
        /// Tipo de documento (Fisica ou jurídica)
        /// </summary>
        /// <value>Tipo de documento (Fisica ou jurídica)</value>
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public TypeEnum? Type { get; set;
                }
        /// <summary>
        /// Email do Cliente
        /// </summary>
        /// <value>Email do Cliente</value>
        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set;
                }
        /// <summary>
        /// Nome Completo do Cliente
        /// </summary>
        /// <value>Nome Completo do Cliente</value>
        [JsonProperty("fullname", NullValueHandling = NullValueHandling.Ignore)]
        public string Fullname { get; set;
                }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Type prints its enum name, such as FEnum, not the "F" or "J" written to JSON. A null
            // field prints nothing after its colon.
            var sb = new StringBuilder();
            sb.Append("class CustomerInRequest {\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Email: ").Append(Email).Append("\n");
            sb.Append("  Fullname: ").Append(Fullname).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The enum-level StringEnumConverter and the EnumMember values write Type as "F" or
            // "J", not as 1 or 2. Because of [DataContract], only [JsonProperty] members are
            // written. Null fields are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // "is null" skips the overloaded == operator defined below.
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact same runtime type keeps the comparison symmetric with
            // subclasses.
            return obj.GetType() == GetType() && Equals((CustomerInRequestMessage)obj);
        }

        /// <summary>
        /// Returns true if CustomerInRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of CustomerInRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CustomerInRequestMessage other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;

            // Email and Fullname compare ordinally and case-sensitively, so two e-mails that
            // differ only in letter case are unequal. When both values of a field are null, the ==
            // arm makes that field match.
            return 
                (
                    Type == other.Type ||
                    Type != null &&
                    Type.Equals(other.Type)
                ) && 
                (
                    Email == other.Email ||
                    Email != null &&
                    Email.Equals(other.Email)
                ) && 
                (
                    Fullname == other.Fullname ||
                    Fullname != null &&
                    Fullname.Equals(other.Fullname)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Covers the same three fields as Equals. A null field is skipped rather than
                // hashed. All three properties are settable, so mutating a message held as a hash
                // key moves its hash.
                int hash = 41;

                    if (Type != null)
                    hash = hash * 59 + Type.GetHashCode();
                
                    if (Email != null)
                    hash = hash * 59 + Email.GetHashCode();
                
                    if (Fullname != null)
                    hash = hash * 59 + Fullname.GetHashCode();
                
                return hash;
            }
        }

        #region Operators

        /// <summary>
        /// Return truw if objects are same
        /// </summary>
        /// <param name="left">left object</param>
        /// <param name="right">right object</param>
        /// <returns>Boolean</returns>
        public static bool operator ==(CustomerInRequestMessage left, CustomerInRequestMessage right)
        {
            // The static object.Equals makes null == null true and a single null false before the
            // virtual Equals runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Return false if objects are same
        /// </summary>
        /// <param name="left">left object</param>
        /// <param name="right">right object</param>
        /// <returns>Boolean</returns>
        public static bool operator !=(CustomerInRequestMessage left, CustomerInRequestMessage right)
        {
            return !Equals(left, right);
        }

        #endregion Operators
        

        /// <summary>
        /// Perform model validation
        /// </summary>
        /// <returns>a boolean indicates passed validation</returns>
        public bool IsValid()
        {
            return true;
        }
    }
}
