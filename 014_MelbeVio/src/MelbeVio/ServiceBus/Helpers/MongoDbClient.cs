using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Helpers
{
    /// <summary>
    /// The MongoDB client and database kept for one Empresa and Revenda pair.
    /// </summary>
    public class MongoDbClient
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public MongoClient MongoClient { get; set; }
        public IMongoDatabase Database { get; set; }
        public List<Func<Task>> _commands { get; set; }
    }
}
