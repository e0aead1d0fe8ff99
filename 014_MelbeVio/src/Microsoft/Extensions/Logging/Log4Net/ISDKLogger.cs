namespace Microsoft.Extensions.Logging.Log4Net
{
    /// <summary>
    /// The logger that the connector and the web API hand to their jobs: an ILogger written to log4net.
    /// </summary>
    public interface ISDKLogger : ILogger
    {
    }
}
