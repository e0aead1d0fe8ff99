using System.Collections.Generic;

namespace ConectorWebApi.Entity.Model.Auth
{
    /// <summary>
    /// The "TokenClients" section of appsettings.json: the clients that may ask for a token, and
    /// the secret, issuer, audience and lifetime of the tokens.
    /// </summary>
    public class TokenClients
    {
        public string Secret { get; set; }
        public string Audience { get; set; }
        public string Issuer { get; set; }
        public int Seconds { get; set; }
        public List<TokenConfiguration> TokenConfigurations { get; set; }
    }

    public class TokenConfiguration
    {
        public string UserToken { get; set; }
        public string PassWordToken { get; set; }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string ConectorApolloName { get; set; }
    }

    public class GetTokenRequest
    {
        public string User { get; set; }
        public string passWord { get; set; }
    }
}
