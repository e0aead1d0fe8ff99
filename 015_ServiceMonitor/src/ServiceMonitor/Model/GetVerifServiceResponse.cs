/*
 * Carries the service state that GetVerifService reads, as a ServiceControllerStatus.
 */
using System.ServiceProcess;
namespace ServiceMonitor.Model
{
    public class GetVerifServiceResponse
    {
        public ServiceControllerStatus Status { get; set; }
    }
}
