/*
 * Wraps a Mongo context so that Commit saves its pending changes for an engine and Dispose
 * disposes that context.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using System;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SQLLite.Domain.UoW
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly MongoDB.GenericRepository.Interfaces.IMongoContext _context;
        public UnitOfWork(MongoDB.GenericRepository.Interfaces.IMongoContext context)
        {
            _context = context;
        }

        public async Task<bool> Commit(Engine engine)
        {
            var changeAmount = await _context.SaveChanges(engine);
            // True only when at least one change was saved: 3 changes give true, and 0 gives
            // false.
            return changeAmount > 0;
        }

        public void Dispose()
        {
            _context.Dispose();
        }
    }
}
