/*
 * Connects to MongoDB with settings read from an Engine and acts as a unit of work: callers queue
 * deferred Func<Task> operations with AddCommand and run them together inside one session
 * transaction with SaveChanges. ConfigureMongo builds a new client and database handle on each
 * call and also records the first client per Empresa and Revenda pair in a static, process-wide
 * list. Init adds to that same list from explicit server arguments. CreateIndexes reads only that
 * list, so an entry for the engine's pair must exist before it is called, or no index is touched.
 */
using MelbeVio.ServiceBus.Helpers;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MongoDB.Driver;
using MongoDB.GenericRepository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceStack.Text;
using MongoDB.Bson;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;

namespace MongoDB.GenericRepository.Context
{
    public class MongoContext : IMongoContext
    {
        /// <summary>
        /// Per-instance queue of pending operations; it is not cleared after SaveChanges runs.
        /// </summary>
        private readonly List<Func<Task>> _commands;
        /// <summary>
        /// Static, so every context in the process reads and appends to the same list; creation and
        /// appends are taken under lstMongoClientLock.
        /// </summary>
        private static List<MongoDbClient> lstMongoClient { get; set; }
        private static readonly object lstMongoClientLock = new object();
        /// <summary>
        /// Replaced by a new client each time ConfigureMongo runs.
        /// </summary>
        private MongoClient MongoClient { get; set; }
        public IMongoDatabase Database { get; set; }
        public IClientSessionHandle Session { get; set; }
        public void CreateIndexes(int? ttlIndexesExpirationHours, Engine engine)
        {
            CreateManyIndexesOptions(ttlIndexesExpirationHours, engine);
        }
        public MongoContext(string server, int serverPort, string database, int maxConnectionPoolSize, int empresa = 1, int revenda = 1)
        {
            _commands = new List<Func<Task>>();
        }
        public MongoContext(Engine engine)
        {
            ConfigureMongo(engine);

            _commands = new List<Func<Task>>();
        }
        public MongoContext()
        {
            _commands = new List<Func<Task>>();
        }

        private void ConfigureMongo(Engine engine)
        {
            MongoClientSettings clientSettings = new MongoClientSettings();

            // A zero or negative engine value falls back to a default; for example, WaitQueueSize
            // 0 gives 20000, and ConnectionTimeout 0 gives a 40-second connect timeout.
            clientSettings.WaitQueueSize = engine.WaitQueueSize > 0 ? engine.WaitQueueSize : 20000;
            clientSettings.MinConnectionPoolSize = engine.MinConnectionPoolSize > 0 ? engine.MinConnectionPoolSize : 10;
            clientSettings.MaxConnectionPoolSize = engine.MaxConnectionPoolSize > 0 ? engine.MaxConnectionPoolSize : 100;
            clientSettings.ConnectTimeout = new TimeSpan(0, 0, engine.ConnectionTimeout > 0 ? engine.ConnectionTimeout : 40);
            clientSettings.WaitQueueTimeout = new TimeSpan(0, 0, engine.WaitQueueTimeout > 0 ? engine.WaitQueueTimeout : 40);
            clientSettings.MaxConnectionIdleTime = new TimeSpan(0, 0, engine.MaxConnectionIdleTime > 0 ? engine.MaxConnectionIdleTime : 500);
            // With no positive port, the single-argument MongoServerAddress uses MongoDB's default
            // port.
            if (engine.ServerPort > 0)
                clientSettings.Server = new MongoServerAddress(engine.Server, engine.ServerPort);
            else
                clientSettings.Server = new MongoServerAddress(engine.Server);

            MongoClient = new MongoClient(clientSettings);
            Database = MongoClient.GetDatabase(engine.Database);

            lock (lstMongoClientLock)
            {
                if (lstMongoClient == null)
                {
                    lstMongoClient = new List<MongoDbClient>();
                }

                // Only the first client registered for an Empresa and Revenda pair is kept; later
                // clients for the same pair are used by this instance but never added to the list.
                if (!lstMongoClient.Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).Any())
                {
                    lstMongoClient.Add(new MongoDbClient()
                    {
                        Database = Database,
                        MongoClient = MongoClient,
                        Empresa = engine.Empresa,
                        Revenda = engine.Revenda,
                        _commands = new List<Func<Task>>()
                    });
                }
            }
        }

        public void Init(string server, int serverPort, string database, int? MaxConnectionPoolSize, Engine engine)
        {
            MongoClientSettings clientSettings = new MongoClientSettings();
            clientSettings.WaitQueueSize = engine.WaitQueueSize > 0 ? engine.WaitQueueSize : 20000;
            clientSettings.MinConnectionPoolSize = engine.MinConnectionPoolSize > 0 ? engine.MinConnectionPoolSize : 10;
            clientSettings.MaxConnectionPoolSize = engine.MaxConnectionPoolSize > 0 ? engine.MaxConnectionPoolSize : 100;
            clientSettings.ConnectTimeout = new TimeSpan(0, 0, engine.ConnectionTimeout > 0 ? engine.ConnectionTimeout : 40);
            clientSettings.WaitQueueTimeout = new TimeSpan(0, 0, engine.WaitQueueTimeout > 0 ? engine.WaitQueueTimeout : 40);
            clientSettings.MaxConnectionIdleTime = new TimeSpan(0, 0, engine.MaxConnectionIdleTime > 0 ? engine.MaxConnectionIdleTime : 500);
            // MongoDefaults are process-wide statics, so these timeouts apply to clients created
            // anywhere in the process after this call.
            MongoDefaults.OperationTimeout = new TimeSpan(0, 0, 15);
            MongoDefaults.WaitQueueSize = engine.WaitQueueSize > 0 ? engine.WaitQueueSize : 20000;
            MongoDefaults.SocketTimeout = new TimeSpan(0, 0, 15);
            MongoDefaults.MaxConnectionLifeTime = new TimeSpan(0, 0, 15);
            // The fallback connect timeout here is 15 seconds, while the client settings above
            // fall back to 40.
            MongoDefaults.ConnectTimeout = new TimeSpan(0, 0, engine.ConnectionTimeout > 0 ? engine.ConnectionTimeout : 15);

            if (serverPort > 0)
                clientSettings.Server = new MongoServerAddress(server, serverPort);
            else
                clientSettings.Server = new MongoServerAddress(server);

            MongoClient mongoClient = new MongoClient(clientSettings);
            IMongoDatabase idb = mongoClient.GetDatabase(database);

            lock (lstMongoClientLock)
            {
                if (lstMongoClient == null)
                {
                    lstMongoClient = new List<MongoDbClient>();
                }
                // Unlike ConfigureMongo, Init appends an entry even when one already exists for
                // the pair; lookups use FirstOrDefault, so the earliest entry wins.
                lstMongoClient.Add(new MongoDbClient()
                {
                    Database = idb,
                    MongoClient = mongoClient,
                    Empresa = engine.Empresa,
                    Revenda = engine.Revenda,
                    _commands = new List<Func<Task>>()
                });
            }
        }

        /// <summary>
        /// Async void: callers cannot await it, so its exceptions are caught here, as they would not
        /// reach CreateIndexes.
        /// </summary>
        private async void CreateManyIndexesOptions(int? ttlIndexesExpirationHours, Engine engine)
        {
            try
            {
            // If neither ConfigureMongo nor Init has run, the list is null; the resulting
            // exception ends in the empty catch, and no indexes change.
            var MongoClient = lstMongoClient.Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).FirstOrDefault();
            if (MongoClient != null && MongoClient.Database != null)
            {
                var notificationBeltaroIntegrationBuilder = Builders<BeltaroIntegration>.IndexKeys;
                // Both 0 and null become 60 hours; for example, passing 24 gives TTL indexes that
                // expire documents 24 hours after their date field.
                if (ttlIndexesExpirationHours == 0) ttlIndexesExpirationHours = 60;
                int expiration = ttlIndexesExpirationHours ?? 60;
                var indexBeltaroInt = await MongoClient.Database.GetCollection<BeltaroIntegrationQueue>("BeltaroIntegration").Indexes.ListAsync();

                // All non-_id indexes on the four collections are dropped first, so each call
                // rebuilds them with the current expiration rather than failing against an
                // existing index with other options.
                await MongoClient.Database.GetCollection<BeltaroIntegrationQueue>("BeltaroIntegration").Indexes.DropAllAsync();
                await MongoClient.Database.GetCollection<BeltaroIntegrationQueue>("BeltaroIntegrationLog").Indexes.DropAllAsync();
                await MongoClient.Database.GetCollection<BeltaroIntegrationQueue>("ProcessLog").Indexes.DropAllAsync();
                await MongoClient.Database.GetCollection<BeltaroIntegrationQueue>("BeltaroIntegrationQueue").Indexes.DropAllAsync();

                // TimeSpan(days, hours, minutes, seconds), so expiration is read as hours;
                // MongoDB's TTL monitor deletes a document once DateUtc plus that span has passed.
                var createIndexBeltaroIntegration = new CreateIndexModel<BeltaroIntegration>(notificationBeltaroIntegrationBuilder.Ascending(x => (x.DateUtc)), new CreateIndexOptions { Background = true, ExpireAfter = new TimeSpan(0, expiration, 0, 0) });
                await MongoClient.Database.GetCollection<BeltaroIntegration>("BeltaroIntegration").Indexes.CreateOneAsync(createIndexBeltaroIntegration);

                var notificationBeltaroIntegrationLogBuilder = Builders<BeltaroIntegrationLog>.IndexKeys;
                var createIndexBeltaroIntegrationLog = new CreateIndexModel<BeltaroIntegrationLog>(notificationBeltaroIntegrationLogBuilder.Ascending(x => (x.Date)), new CreateIndexOptions { Background = true, ExpireAfter = new TimeSpan(0, expiration, 0, 0) });
                await MongoClient.Database.GetCollection<BeltaroIntegrationLog>("BeltaroIntegrationLog").Indexes.CreateOneAsync(createIndexBeltaroIntegrationLog);


                var notificationProcessLogBuilder = Builders<ProcessLog>.IndexKeys;
                var createIndexProcessLog = new CreateIndexModel<ProcessLog>(notificationProcessLogBuilder.Ascending(x => (x.StartDate)), new CreateIndexOptions { Background = true, ExpireAfter = new TimeSpan(0, expiration, 0, 0) });
                await MongoClient.Database.GetCollection<ProcessLog>("ProcessLog").Indexes.CreateOneAsync(createIndexProcessLog);


                var notificationQueueBuilder = Builders<BeltaroIntegrationQueue>.IndexKeys;
                // The queue index always expires documents 30 days after their Date, whatever value
                // is passed.
                var createIndexQueue = new CreateIndexModel<BeltaroIntegrationQueue>(notificationQueueBuilder.Ascending(x => (x.Date)), new CreateIndexOptions { Background = true, ExpireAfter = new TimeSpan(30, 0, 0, 0) });
                await MongoClient.Database.GetCollection<BeltaroIntegrationQueue>("BeltaroIntegrationQueue").Indexes.CreateOneAsync(createIndexQueue);
            }
            }
            catch (Exception)
            {
            }
        }

        public async Task<int> SaveChanges(Engine engine)
        {
            try
            {
                // Rebuilds the client so that the session is started against the settings of the
                // given engine.
                ConfigureMongo(engine);
                // The session is stored in the Session field and disposed when the block ends,
                // whether or not the commit ran.
                using (Session = await MongoClient.StartSessionAsync())
                {
                    Session.StartTransaction();

                    // Select is lazy, so each queued function is invoked only when WhenAll
                    // enumerates it, and all of them then run concurrently.
                    var commandTasks = _commands.Select(c => c());

                    // If any command faults, WhenAll throws, the commit is skipped and the
                    // exception propagates.
                    await Task.WhenAll(commandTasks);

                    await Session.CommitTransactionAsync();
                }

                // The count is of queued commands, not of affected documents; because the queue is
                // kept, a second call runs the same commands again.
                return _commands.Count;
            }
            catch (MongoException ex)
            {
                throw ex;
            }
            catch (AggregateException ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        public IMongoCollection<T> GetCollection<T>(string name, Engine engine)
        {
            // Each call builds a fresh client, so the returned collection is bound to this
            // engine's database.
            ConfigureMongo(engine);
            return Database.GetCollection<T>(name);
        }

        public void Dispose()
        {
            // Only the session is released here; MongoClient instances, including those in the
            // static list, are left as they are.
            Session?.Dispose();
            GC.SuppressFinalize(this);
        }

        public void AddCommand(Func<Task> func, Engine engine)
        {
            try
            {
                // If ConfigureMongo throws, for example on a null engine, the empty catch swallows
                // the exception and the function is never queued.
                ConfigureMongo(engine);
                _commands.Add(func);
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        public void RemoveCommand(Func<Task> func, Engine engine)
        {
            try
            {
                ConfigureMongo(engine);
                // List.Remove drops only the first queued entry that equals the delegate; delegate
                // equality compares target and method, so a lambda created separately does not
                // match.
                _commands.Remove(func);
            }
            catch (Exception)
            {
            }
        }
    }
}
