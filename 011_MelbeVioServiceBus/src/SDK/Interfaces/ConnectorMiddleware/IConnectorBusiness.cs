namespace MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware
{
    /// <summary>
    /// Marks a partner service that the connector middleware drives.
    /// </summary>
    public interface IConnectorBusiness
    {
    }
}
