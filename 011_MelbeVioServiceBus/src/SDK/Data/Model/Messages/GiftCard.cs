/*
 * Gift card used in a payment. code, createdAt and source must be present and non-null in the
 * JSON. The dates stay strings, so their text passes through unparsed, and documentNumber nests a
 * DocumentInfo.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class GiftCard
    {
        [JsonProperty("code", Required = Required.Always)]
        public string Code { get; set; }

        [JsonProperty("createdAt", Required = Required.Always)]
        public string CreatedAt { get; set; }

        [JsonProperty("documentNumber", NullValueHandling = NullValueHandling.Ignore)]
        public DocumentInfo DocumentNumber { get; set; }

        [JsonProperty("expiresAt", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpiresAt { get; set; }

        [JsonProperty("source", Required = Required.Always)]
        public string Source { get; set; }
    }
}
