/*
 * Request and response shapes of the web API's endpoints. Most requests derive from
 * ConectorRequest, so each names one scheduler by connector name, company and branch. The Beltaro
 * chain adds MongoDB settings, then a row limit, then a canonical model, each level keeping the
 * members of the one above. The service requests name a service, and the install and remove pair
 * also names a folder. Several types add nothing to their base and only give an endpoint its own
 * type.
 */
using ConectorWebApi.Entity.Enum;
using System.Collections.Generic;
using System.ServiceProcess;

namespace ConectorWebApi.Entity.Model
{
    /// <summary>
    /// Names the scheduler entry of clientSettings.json that a request is about.
    /// </summary>
    public class ConectorRequest
    {
        public string ConectorApolloName { get; set; }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
    }

    /// <summary>
    /// Carries its own MongoDB settings, so it names the database itself and not only the scheduler
    /// entry.
    /// </summary>
    public class GetBeltaroIntegrationStatusRequest : ConectorRequest
    {
        public MongoDbSettings MongoDbSettings { get; set; }
    }

    public class GetBeltaroIntegrationChangeTrackingRequest : GetBeltaroIntegrationStatusRequest
    {
        public int Limit { get; set; }
    }

    public class GetBeltaroIntegrationRequest : GetBeltaroIntegrationChangeTrackingRequest
    {
        public CanonicalModel Canonical { get; set; }
    }

    /// <summary>
    /// One status row: Quantidade counts the entries of one Entity in one Status for a company and
    /// branch.
    /// </summary>
    public class BeltaroIntegrationStatus
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string Entity { get; set; }
        public string Status { get; set; }
        public int Quantidade { get; set; }
    }

    public class GetServiceMonitorRequest : ConectorRequest
    {
        /// <summary>
        /// The whole scheduler entry travels in the request, nested settings included.
        /// </summary>
        public SchedulersMonitor AppClientSetting { get; set; }
    }

    public class GetConfigJsonConectorRequest : GetServiceMonitorRequest
    {
    }

    /// <summary>
    /// Has no members, so it serializes as an empty JSON object.
    /// </summary>
    public class GetConfigJsonConectorResponse
    {
    }

    public class SetConfigJsonConectorRequest : GetServiceMonitorRequest
    {
    }

    public class SystemUpdateRequest : GetServiceMonitorRequest
    {
    }

    public class SystemUpdateResponse
    {
    }

    public class GetJobVerifMonitorMongoDBRequest : ConectorRequest
    {
    }

    public class SetConfigMonitorServiceRequest
    {
        /// <summary>
        /// Carries the whole list of schedulers in one request.
        /// </summary>
        public List<SchedulersMonitor> lstSchedulers { get; set; }
    }

    public class SetInstallServiceRequest
    {
        public string ConectorApolloName { get; set; }
        public string FolderService { get; set; }
    }

    public class SetRemoveServiceRequest : SetInstallServiceRequest
    {
    }

    public class SetInstallServiceResponse
    {
        public bool EnabledInstall { get; set; }
    }

    public class GetServiceInstalledRequest
    {
        public string ConectorApolloName { get; set; }
    }

    public class GetVerifServiceRequest : GetServiceInstalledRequest
    {
    }

    public class GetVerifServiceResponse
    {
        /// <summary>
        /// A System.ServiceProcess value such as Running, Stopped or StartPending.
        /// </summary>
        public ServiceControllerStatus Status { get; set; }
    }

    public class GetServiceRunningRequest
    {
        public string ServiceName { get; set; }
    }

    public class SetStartServiceRequest : GetServiceRunningRequest
    {
    }

    public class SetStopServiceRequest : GetServiceRunningRequest
    {
    }
}
