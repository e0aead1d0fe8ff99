namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities.Model
{
    /// <summary>
    /// Options of the Apollo connector handed to its main schedule ("Principal").
    /// </summary>
    public class ApolloConnectorConfiguration
    {
    }
}
