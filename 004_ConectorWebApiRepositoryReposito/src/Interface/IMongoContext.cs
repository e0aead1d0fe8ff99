using MongoDB.Driver;
using System;
using System.Threading.Tasks;

namespace ConectorWebApi.Repository.Interface
{
    /// <summary>
    /// Reads go straight to a collection; writes are queued with AddCommand and run by SaveChanges.
    /// </summary>
    public interface IMongoContext : IDisposable
    {
        void AddCommand(Func<Task> func);
        Task<int> SaveChanges();
        IMongoCollection<T> GetCollection<T>(string name);
    }
}
