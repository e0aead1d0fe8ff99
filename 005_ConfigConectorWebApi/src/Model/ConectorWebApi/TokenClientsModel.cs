using Newtonsoft.Json;
using System.Collections.Generic;

namespace ConfigConectorWebApi.Model.ConectorWebApi
{
    /// <summary>
    /// The web API's "TokenClients" section: the token's audience, issuer and lifetime in seconds,
    /// and the credentials each client may sign in with.
    /// </summary>
    public class TokenClientsModel
    {
        [JsonProperty("Audience")]
        public string Audience { get; set; }
        [JsonProperty("Issuer")]
        public string Issuer { get; set; }
        [JsonProperty("Seconds")]
        public int Seconds { get; set; }
        [JsonProperty("TokenConfigurations")]
        public List<TokenConfigurationsModel> TokenConfigurations { get; set; }
    }

    public class TokenConfigurationsModel
    {
        [JsonProperty("UserToken")]
        public string UserToken { get; set; }
        [JsonProperty("PassWordToken")]
        public string PassWordToken { get; set; }
        [JsonProperty("Empresa")]
        public int Empresa { get; set; }
        [JsonProperty("Revenda")]
        public int Revenda { get; set; }
        [JsonProperty("ConectorApolloName")]
        public string ConectorApolloName { get; set; }
    }
}
