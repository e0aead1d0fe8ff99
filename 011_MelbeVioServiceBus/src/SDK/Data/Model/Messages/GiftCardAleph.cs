/*
 * Describes a gift card used as payment. The code, creation time and source must appear in
 * incoming JSON, while the document and expiry may be absent.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class GiftCardAleph
    {
        [JsonProperty("code", Required = Required.Always)]
        public string Code { get; set; }

        /// <summary>
        /// The value is kept as raw text with no date converter, so it keeps whatever format the
        /// sender supplies.
        /// </summary>
        [JsonProperty("createdAt", Required = Required.Always)]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the documentNumber.
        /// </summary>
        /// <value>The documentNumber.</value>
        [JsonProperty("documentNumber", NullValueHandling = NullValueHandling.Ignore)]
        public DocumentInfoAleph DocumentNumber { get; set; }

        [JsonProperty("expiresAt", NullValueHandling = NullValueHandling.Ignore)]
        public string ExpiresAt { get; set; }

        [JsonProperty("source", Required = Required.Always)]
        public string Source { get; set; }
    }
}
