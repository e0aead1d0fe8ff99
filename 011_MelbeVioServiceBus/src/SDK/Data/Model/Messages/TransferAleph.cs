/*
 * Carries bank transfer details as optional strings, and the account, agency and bank code are
 * each left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class TransferAleph
    {
        [JsonProperty("account", NullValueHandling = NullValueHandling.Ignore)]
        public string account { get; set; }

        [JsonProperty("agency", NullValueHandling = NullValueHandling.Ignore)]
        public string agency { get; set; }

        [JsonProperty("bankCode", NullValueHandling = NullValueHandling.Ignore)]
        public string bankCode { get; set; }
    }
}
