/*
 * Carries optional extra name-value pairs under extensionAttributes; when the array is null, the
 * key is dropped from serialized JSON.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class FinancingAleph
    {
        /// <summary>
        /// Atributos extras caso necessários
        /// </summary>
        [JsonProperty("extensionAttributes", NullValueHandling = NullValueHandling.Ignore)]
        public KeyValuePair<string, object>[] ExtensionAttributes { get; set; }
    }
}
