/*
 * Declares the unit-of-work contract that MongoContext implements: queue deferred operations, run
 * them together, and get typed collections, each against a given Engine.
 */
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Threading.Tasks;

namespace MongoDB.GenericRepository.Interfaces
{
    public interface IMongoContext : IDisposable
    {        
        void AddCommand(Func<Task> func, Engine engine);
        Task<int> SaveChanges(Engine engine);
        IMongoCollection<T> GetCollection<T>(string name, Engine engine);

    }
}
