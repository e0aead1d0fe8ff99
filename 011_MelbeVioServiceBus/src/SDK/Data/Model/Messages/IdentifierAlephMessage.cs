/*
 * Carries product identifiers: an ISBN, a list of GTINs and the GTIN chosen as default; each is
 * left out of serialized JSON when null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class IdentifierAlephMessage
    {
        [JsonProperty("isbn", NullValueHandling = NullValueHandling.Ignore)]
        public string ISBN { get; set; }
        [JsonProperty("gtins", NullValueHandling = NullValueHandling.Ignore)]
        public string[] GTINS { get; set; }
        [JsonProperty("defaultGtin", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultGtin { get; set; }
    }
}
