using System;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using Xunit;

namespace Connector.Tests.Repositories
{
    /// <summary>
    /// One stand-in MongoDB server for every repository test: MongoContext keeps its first client
    /// per Empresa and Revenda for the whole process. Each engine gets a database of its own.
    /// </summary>
    public class MongoFixture : IDisposable
    {
        public MongoServer.Server Server { get; } = new MongoServer.Server();

        public MongoFixture() => Server.Start(0);

        public Engine NewEngine(int empresa = 5, int revenda = 6, string database = null) => new Engine
        {
            Empresa = empresa, Revenda = revenda, IntegrationType = "aleph", Server = "127.0.0.1",
            ServerPort = Server.Port, Database = database ?? "t" + Guid.NewGuid().ToString("N"), ActiveBeltaroIntegrationLogErro = false
        };

        public void Dispose() => Server.Stop();
    }

    [CollectionDefinition("Mongo")]
    public class MongoCollection : ICollectionFixture<MongoFixture> { }
}
