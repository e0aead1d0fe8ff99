/*
 * Describes one variant option of a fulfilled item: an id kept as a TypesOfIDVariantOptions value
 * but exchanged as its name, an optional label, required data, and an optional nested option of
 * the same type that lets options chain.
 */
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class VariationOptionsAleph
    {
        private TypesOfIDVariantOptions typesOfIDVariantOptions;

        [Required]
        [JsonProperty("id", Required = Required.Always)]
        public String Id { get {
                return Enum.GetName(typeof(TypesOfIDVariantOptions), typesOfIDVariantOptions);
            } set {
                // The setter throws on null or unrecognized names, and because the id is required,
                // deserialization then fails.
                typesOfIDVariantOptions  = (TypesOfIDVariantOptions)Enum.Parse(typeof(TypesOfIDVariantOptions), value);
            } }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Value of variation option
        /// </summary>
        [Required]
        [JsonProperty("data", Required = Required.Always)]
        public AttributeDataAlephMessage Data { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsAleph Attributes { get; set; }
    }
}
