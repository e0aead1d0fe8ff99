namespace MelbeVio.ServiceBus.SDK.Data.Model.Configuration
{
    /// <summary>
    /// The token last obtained for one Empresa and Revenda pair.
    /// </summary>
    public class EngineToken
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string Token { get; set; }
    }
}
