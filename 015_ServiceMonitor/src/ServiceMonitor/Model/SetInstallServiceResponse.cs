/*
 * Wraps the enabledInstall flag that SetInstallService reads from the reply and returns.
 */
namespace ServiceMonitor.Model
{
    public class SetInstallServiceResponse
    {
        public bool enabledInstall { get; set; }
    }
}
