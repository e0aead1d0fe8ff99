/*
 * Free-form financing attributes. Json.NET writes each pair as an object with Key and Value, and
 * object values read back as primitives or JToken instances.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Financing
    {
        [JsonProperty("extensionAttributes", NullValueHandling = NullValueHandling.Ignore)]
        public KeyValuePair<string, object>[] ExtensionAttributes { get; set; }
    }
}
