/*
 * Declares the asynchronous contract a service-monitor implementation must meet: reading monitor
 * status and connector engine configuration, installing, removing, starting and stopping a
 * service, checking whether it is installed and running, verifying schedulers and running a system
 * update.
 */
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Conector;
using ConectorWebApi.Entity.Model.ConectorMessage;
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Interface
{
    public interface IServiceMonitorService
    {
        Task<CheckListMonitor> GetServiceMonitorService(GetServiceMonitorRequest request);
        /// <summary>
        /// Install returns a response object, while remove, start and stop report only a bool.
        /// </summary>
        Task<SetInstallServiceResponse> SetInstallService(SetInstallServiceRequest request);
        Task<bool> GetServiceInstalled(GetServiceInstalledRequest request);
        Task<bool> GetServiceRunning(GetServiceRunningRequest request);
        Task<bool> SetRemoveService(SetRemoveServiceRequest request);
        Task<bool> SetStartService(SetStartServiceRequest request);
        Task<bool> SetStopService(SetStopServiceRequest request);
        /// <summary>
        /// Both verification methods take a SchedulersMonitor rather than a request object.
        /// </summary>
        Task<bool> VerifServiceMonitor(SchedulersMonitor scheduler);
        Task<bool> VerifServiceMonitorMongoDB(SchedulersMonitor scheduler);
        Task<GetVerifServiceResponse> GetVerifService(GetVerifServiceRequest request);
        Task<Engines> GetConfigJsonConector(GetConfigJsonConectorRequest request);
        Task<SystemUpdateResponse> SystemUpdate(SystemUpdateRequest request);
    }
}
