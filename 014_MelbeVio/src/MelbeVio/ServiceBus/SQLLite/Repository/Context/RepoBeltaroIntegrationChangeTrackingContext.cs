/*
 * Typed repository for BeltaroChangeTrackingContext with no members of its own, so the
 * change-tracking, Mongo repository and IDisposable contracts it declares are met by what
 * BaseRepository supplies.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Interfaces;
using MongoDB.GenericRepository.Interfaces;
using System;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Context
{
    public class RepoBeltaroIntegrationChangeTrackingContext : BaseRepository<BeltaroChangeTrackingContext>, IRepoBeltaroIntegrationChangeTrackingContext, IRepositoryMongo<BeltaroChangeTrackingContext>, IDisposable
    {
        /// <summary>
        /// Hands the Mongo context and Engine to BaseRepository unchanged; this constructor does
        /// nothing else.
        /// </summary>
        public RepoBeltaroIntegrationChangeTrackingContext(IMongoContext context, Engine engine) : base(context, engine)
        {
        }
    }
}
