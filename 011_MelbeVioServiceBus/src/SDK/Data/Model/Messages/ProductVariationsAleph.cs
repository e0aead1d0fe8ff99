/*
 * Represents a product variation whose id travels in JSON as a name but is kept as a
 * TypesOfProductVariations value; the name is optional free text.
 */
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Model Product Variation Aleph
    /// </summary>
    public class ProductVariationsAleph
    {
        private TypesOfProductVariations typesOfProductVariations;

        /// <summary>
        /// Id of product variation
        /// </summary>
        [Required]
        [JsonProperty("id", Required = Required.Always)]
        public String Id { get {
                // Enum.GetName yields null when the stored value has no defined name, for example
                // after a numeric string was parsed.
                return Enum.GetName(typeof(TypesOfProductVariations), typesOfProductVariations);
            } set {
                // Enum.Parse is case-sensitive and throws on null or unknown text.
                typesOfProductVariations  = (TypesOfProductVariations)Enum.Parse(typeof(TypesOfProductVariations), value);
            } }

        /// <summary>
        /// Description of product variation
        /// </summary>
        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
