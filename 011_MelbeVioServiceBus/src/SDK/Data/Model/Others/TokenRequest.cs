/*
 * Credentials for a token request; both keys must be present and non-null when deserializing.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Others
{
    public class TokenRequest
    {
        [JsonProperty("username", Required = Required.Always)]
        public string username { get; set; }

        [JsonProperty("password", Required = Required.Always)]
        public string password { get; set; }
    }
}
