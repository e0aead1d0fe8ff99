/*
 * Holds the GetToken reply, mapping the JSON keys conector, create and token onto properties.
 * PostURI compares its Empresa, Revenda and ConectorApolloName with the client's to decide whether
 * to reuse accessToken.
 */
using Newtonsoft.Json;

namespace ServiceMonitor.Model
{
    public class TokenModel
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        [JsonProperty("conector")]
        public string ConectorApolloName { get; set; }
        public bool authenticated { get; set; }
        [JsonProperty("create")]
        public string created { get; set; }
        public string expiration { get; set; }
        [JsonProperty("token")]
        public string accessToken { get; set; }
        public string message { get; set; }
    }
}
