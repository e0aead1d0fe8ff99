/*
 * Keeps one MongoDB database handle and a queue of pending writes. Reads go through GetCollection
 * at once; writes wait in the queue until SaveChanges runs them.
 */
using ConectorWebApi.Model.Interface;
using ConectorWebApi.Repository.Interface;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ConectorWebApi.Repository.Context
{
    /// <summary>
    /// One connector's MongoDB, named by the scheduler's MongoDbSettings. Resolved by DI it has no
    /// settings and no database.
    /// </summary>
    public class MongoContext : IMongoContext
    {
        /// <summary>
        /// Holds the writes until SaveChanges; nothing touches the database when AddCommand is
        /// called.
        /// </summary>
        private readonly List<Func<Task>> _commands = new List<Func<Task>>();
        public IMongoDatabase Database { get; }

        public MongoContext(IMongoDbSettingsModel settings = null)
        {
            if (settings != null)
                Database = new MongoClient(settings.ConnectionString).GetDatabase(settings.DatabaseName);
        }

        public IMongoCollection<T> GetCollection<T>(string name)
        {
            return Database.GetCollection<T>(name);
        }

        public void AddCommand(Func<Task> func)
        {
            _commands.Add(func);
        }

        public async Task<int> SaveChanges()
        {
            // Each command is awaited before the next one starts, so writes run in the order they
            // were added.
            foreach (var command in _commands)
                await command();
            // Counted after all have run; three queued commands give 3, and an empty queue gives
            // 0.
            int count = _commands.Count;
            _commands.Clear();
            return count;
        }

        public void Dispose()
        {
        }
    }
}
