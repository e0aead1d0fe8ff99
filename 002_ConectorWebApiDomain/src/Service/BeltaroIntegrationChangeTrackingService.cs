/*
 * Reads every change-tracking record from MongoDB for a request. It opens a MongoContext from the
 * request's MongoDbSettings and a repository over it, and both exist only for that single call.
 */
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Entity.Model;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using ConectorWebApi.Model.Interface;
using ConectorWebApi.Repository.Context;
using ConectorWebApi.Repository.Interface;
using ConectorWebApi.Repository.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Service
{
    public class BeltaroIntegrationChangeTrackingService : IBeltaroIntegrationChangeTrackingService
    {
        private readonly IBeltaroIntegrationChangeTrackingRepository _beltaroIntegrationChangeTrackingRepository;
        private readonly IUnitOfWork _uow;

        public BeltaroIntegrationChangeTrackingService(IBeltaroIntegrationChangeTrackingRepository beltaroIntegrationChangeTrackingRepository, IUnitOfWork uow)
        {
            _beltaroIntegrationChangeTrackingRepository = beltaroIntegrationChangeTrackingRepository;
            _uow = uow;
        }

        public async Task<List<BeltaroChangeTrackingContext>> GetBeltaroIntegrationChangeTracking(GetBeltaroIntegrationChangeTrackingRequest request)
        {
            int _Limit = (request.Limit > 0) ? request.Limit : 10;

            IEnumerable<BeltaroChangeTrackingContext> LstBeltaroIntegrationChangeTracking = new List<BeltaroChangeTrackingContext>();

            // Context and repository are created per call and disposed when the block ends. That
            // happens only after GetAll has completed, so the query never runs on a disposed
            // context.
            using (MongoContext context = new MongoContext(request.MongoDbSettings))
            using (var repoBeltaroIntegrationChangeTrackingContext = new BeltaroIntegrationChangeTrackingRepository(context))
            {
                LstBeltaroIntegrationChangeTracking = await repoBeltaroIntegrationChangeTrackingContext.GetAll();
            }
            // ToList copies the fetched sequence into a List. The empty list assigned above has
            // already been replaced by GetAll's result.
            return LstBeltaroIntegrationChangeTracking.ToList();
        }
    }
}
