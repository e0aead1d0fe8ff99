/*
 * Contract for fetching change-tracking records as BeltaroChangeTrackingContext items for a
 * GetBeltaroIntegrationChangeTrackingRequest.
 */
using ConectorWebApi.Entity.Model;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Interface
{
    public interface IBeltaroIntegrationChangeTrackingService
    {
        Task<List<BeltaroChangeTrackingContext>> GetBeltaroIntegrationChangeTracking(GetBeltaroIntegrationChangeTrackingRequest request);
    }
}
