using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.GenericRepository.Interfaces;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Context
{
   /// <summary>
   /// Typed repository for BeltaroIntegrationQueue entries; all members are inherited unchanged
   /// from BaseRepository.
   /// </summary>
   public class RepoBeltaroIntegrationQueue : BaseRepository<BeltaroIntegrationQueue>
   {
      public RepoBeltaroIntegrationQueue(IMongoContext context, Engine engine) : base(context, engine)
      {
      }
   }
}
