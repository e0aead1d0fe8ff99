/*
 * Bank details as three optional strings, account, agency and code. Each is omitted from the JSON
 * when null, and none is required on deserialization.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Bank
    {
        [JsonProperty("account", NullValueHandling = NullValueHandling.Ignore)]
        public string Account { get; set; }
        [JsonProperty("agency", NullValueHandling = NullValueHandling.Ignore)]
        public string Agency { get; set; }
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }
    }
}
