using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.GenericRepository.Interfaces;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Context
{
    /// <summary>
    /// Typed repository for BeltaroIntegrationLog; it adds nothing, so every member comes from
    /// BaseRepository.
    /// </summary>
    public class RepoBeltaroIntegrationLog : BaseRepository<BeltaroIntegrationLog>
    {
        public RepoBeltaroIntegrationLog(IMongoContext context, Engine engine) : base(context, engine)
        {
        }
    }
}
