/*
 * Serves integration records and their status rows from MongoDB. Each method builds a MongoContext
 * from the request's MongoDbSettings and a BeltaroIntegrationRepository over it, queries once, and
 * disposes both before returning.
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
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Service
{
    public class BeltaroIntegrationService : IBeltaroIntegrationService
    {
        private readonly IBeltaroIntegrationRepository _beltaroIntegrationRepository;
        private readonly IUnitOfWork _uow;

        public BeltaroIntegrationService(IBeltaroIntegrationRepository beltaroIntegrationRepository, IUnitOfWork uow)
        {
            _beltaroIntegrationRepository = beltaroIntegrationRepository;
            _uow = uow;
        }

        /// <summary>
        /// Filters through the repository's GetAll by request.Canonical and request.Limit, and
        /// returns the repository's list directly.
        /// </summary>
        public async Task<List<BeltaroIntegration>> GetBeltaroIntegrationService(GetBeltaroIntegrationRequest request)
        {
            int _Limit = (request.Limit > 0) ? request.Limit : 10;

            List<BeltaroIntegration> LstBeltaroIntegration = new List<BeltaroIntegration>();

            using (MongoContext context = new MongoContext(request.MongoDbSettings))
            using (var repoBeltaroIntegration = new BeltaroIntegrationRepository(context))
            {
                LstBeltaroIntegration = await repoBeltaroIntegration.GetAll(request.Canonical, request.Limit);
            }
            return LstBeltaroIntegration;
        }

        /// <summary>
        /// Fetches status rows for the request's Empresa and Revenda.
        /// </summary>
        public async Task<List<BeltaroIntegrationStatus>> GetBeltaroIntegrationStatusService(GetBeltaroIntegrationStatusRequest request)
        {
            List<BeltaroIntegrationStatus> ListResult = new List<BeltaroIntegrationStatus>();
            
            using (MongoContext context = new MongoContext(request.MongoDbSettings))
            using (var repoBeltaroIntegration = new BeltaroIntegrationRepository(context))
            {                
                var result = repoBeltaroIntegration.GetRowStatus(request.Empresa, request.Revenda);
                // Result blocks the calling thread until the query finishes, which keeps the
                // context and repository alive inside the using block. A failure surfaces wrapped
                // in an AggregateException.
                return result.Result;
            }
        }
    }
}
