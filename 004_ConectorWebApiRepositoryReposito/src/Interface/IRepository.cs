/*
 * Contracts of the data access. A generic read-all serves the MongoDB entities; the
 * BeltaroIntegration repository adds a read taking a canonical model and a limit, and a status
 * count for a company and branch; the change-tracking repository adds nothing. The service-monitor
 * contract reads a connector's check list and installs, removes, starts, stops and checks
 * services, each method returning a task.
 */
using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.ConectorMessage;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ConectorWebApi.Repository.Interface
{
    public interface IRepositoryMongo<TEntity> : IDisposable where TEntity : class
    {
        Task<IEnumerable<TEntity>> GetAll();
    }

    public interface IBeltaroIntegrationRepository : IRepositoryMongo<BeltaroIntegration>
    {
        Task<List<BeltaroIntegration>> GetAll(CanonicalModel Model, int limit);
        Task<List<BeltaroIntegrationStatus>> GetRowStatus(int Empresa, int Revenda);
    }

    public interface IBeltaroIntegrationChangeTrackingRepository : IRepositoryMongo<BeltaroChangeTrackingContext>
    {
    }

    public interface IServiceMonitorRepository
    {
        Task<CheckListMonitor> GetServiceMonitor(GetServiceMonitorRequest request);
        Task<SetInstallServiceResponse> SetInstallService(SetInstallServiceRequest request);
        Task<bool> GetServiceInstalled(GetServiceInstalledRequest request);
        Task<bool> GetServiceIsRunning(GetServiceRunningRequest request);
        Task<bool> SetRemoveService(SetRemoveServiceRequest request);
        Task<bool> SetStartService(SetStartServiceRequest request);
        Task<bool> SetStopService(SetStopServiceRequest request);
        Task<GetVerifServiceResponse> GetVerifService(GetVerifServiceRequest request);
        Task<bool> VerifServiceMonitor(SchedulersMonitor scheduler);
    }
}
