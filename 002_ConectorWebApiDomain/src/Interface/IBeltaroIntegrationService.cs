/*
 * Contract for reading integration records and their status rows, with each call taking a request
 * object and returning a list asynchronously.
 */
using ConectorWebApi.Entity.Model;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Interface
{
    public interface IBeltaroIntegrationService
    {
        Task<List<BeltaroIntegration>> GetBeltaroIntegrationService(GetBeltaroIntegrationRequest request);
        Task<List<BeltaroIntegrationStatus>> GetBeltaroIntegrationStatusService(GetBeltaroIntegrationStatusRequest request);
    }
}
