using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Configuration
{
    /// <summary>
    /// One entry of settings-client.json: the Empresa and Revenda it serves and how to reach its Apollo API.
    /// </summary>
    public class ClientConfiguration : IClientConfiguration
    {
        public ClientConfig ClientConfig { get; set; }
        public ApiConfig Api { get; set; }
    }

    public class ClientConfig
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string IntegrationType { get; set; }
    }

    /// <summary>
    /// BaseUrl is joined to the method name, so it ends in "/"; HttpRequestTimeOut is in seconds.
    /// </summary>
    public class ApiConfig
    {
        public string BaseUrl { get; set; }
        public string User { get; set; }
        public string Pass { get; set; }
        public string Secret { get; set; }
        public int? HttpRequestTimeOut { get; set; }
    }
}
