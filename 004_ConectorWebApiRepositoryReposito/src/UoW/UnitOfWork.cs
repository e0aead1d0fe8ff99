/*
 * Wraps one IMongoContext. Commit runs its queued writes and is true only when at least one ran,
 * so an empty queue gives false.
 */
using ConectorWebApi.Model.Interface;
using ConectorWebApi.Repository.Interface;
using System.Threading.Tasks;

namespace ConectorWebApi.Repository.UoW
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly IMongoContext _context;

        public UnitOfWork(IMongoContext context)
        {
            _context = context;
        }

        public async Task<bool> Commit()
        {
            return await _context.SaveChanges() > 0;
        }

        public void Dispose()
        {
            _context.Dispose();
        }
    }
}
