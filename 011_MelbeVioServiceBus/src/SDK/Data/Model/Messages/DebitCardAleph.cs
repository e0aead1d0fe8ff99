using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Debit card payment data; both values are kept as strings and dropped from the JSON when
    /// null.
    /// </summary>
    public class DebitCardAleph
    {
        /// <summary>
        /// Gets or sets the authorization number.
        /// </summary>
        /// <value>The authorization number.</value>
        [JsonProperty("authorizationNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationNumber { get; set; }

        /// <summary>
        /// Gets or sets the nsu.
        /// </summary>
        /// <value>The nsu.</value>
        [JsonProperty("nsu", NullValueHandling = NullValueHandling.Ignore)]
        public string Nsu { get; set; }
    }
}
