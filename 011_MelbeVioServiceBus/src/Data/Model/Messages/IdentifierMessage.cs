/*
 * Holds a default GTIN and an optional array of further GTINs.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    using System.ComponentModel.DataAnnotations;

    public class IdentifierMessage : ICanonicalModel
    {

        /// <summary>
        /// Required only for DataAnnotations validation; unlike Required.Always, this lets the JSON
        /// omit the key.
        /// </summary>
        [Required]
        [JsonProperty("defaultGtin", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultGtin { get; set; }

        [JsonProperty("gtins", NullValueHandling = NullValueHandling.Ignore)]
        public string[] GTINS { get; set; }
    }
}
