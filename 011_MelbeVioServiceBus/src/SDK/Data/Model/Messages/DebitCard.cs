/*
 * Optional debit-card payment details: the authorization number and nsu strings, each left out of
 * the JSON when null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class DebitCard
    {
        [JsonProperty("authorizationNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationNumber { get; set; }

        [JsonProperty("nsu", NullValueHandling = NullValueHandling.Ignore)]
        public string Nsu { get; set; }
    }
}
