/*
 * Typed repository for ProcessLog; it adds nothing, so every member comes from BaseRepository.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.GenericRepository.Interfaces;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Context
{
   public class RepoProcessLog : BaseRepository<ProcessLog>
   {
      /// <summary>
      /// Passes context and engine straight to BaseRepository.
      /// </summary>
      public RepoProcessLog(IMongoContext context, Engine engine) : base(context, engine)
      {
      }
   }
}
