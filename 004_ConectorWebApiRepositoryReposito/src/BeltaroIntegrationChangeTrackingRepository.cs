/*
 * Binds the generic Mongo repository to BeltaroChangeTrackingContext, so its add, read, replace
 * and delete calls use the collection named after that type. It adds no members of its own.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using ConectorWebApi.Entity.Model;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Repository.Interface;
using ConectorWebApi.Repository.Repository.Base;
using ServiceStack;

namespace ConectorWebApi.Repository.Repository
{
    public class BeltaroIntegrationChangeTrackingRepository : BaseRepository<BeltaroChangeTrackingContext>, IBeltaroIntegrationChangeTrackingRepository
    {
        public BeltaroIntegrationChangeTrackingRepository(IMongoContext context) : base(context)
        {
        }
    }
}
