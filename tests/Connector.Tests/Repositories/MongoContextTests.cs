/*
 * Checks that a MongoContext holds writes queued by several repositories until a commit, and that
 * index creation swaps existing indexes for TTL ones. In the first test a seed context stores two
 * items, then a second context shared by two repositories queues an update, a removal and two
 * adds. Reads before the commit still see the seeded state, and UnitOfWork.Commit applies the
 * whole batch at once. The second test polls the index list, because the indexes may appear only
 * after CreateIndexes returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.UoW;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.GenericRepository.Context;
using Xunit;

namespace Connector.Tests.Repositories
{
    [Collection("Mongo")]
    public class MongoContextTests
    {
        private readonly MongoFixture mongo;

        public MongoContextTests(MongoFixture mongo) => this.mongo = mongo;

        [Fact]
        public async Task CommitRunsTheWritesQueuedThroughEveryRepositoryOfTheContext()
        {
            var engine = mongo.NewEngine();
            BeltaroIntegration kept = RepoBeltaroIntegrationTests.Item(1), dropped = RepoBeltaroIntegrationTests.Item(2);
            var seed = new MongoContext(engine);
            new RepoBeltaroIntegration(seed, engine).AddMany(new[] { kept, dropped }, engine);
            // AddMany only queues the inserts; SaveChanges writes them.
            await seed.SaveChanges(engine);

            var shared = new MongoContext(engine);
            var items = new RepoBeltaroIntegration(shared, engine);
            var logs = new RepoBeltaroIntegrationLog(shared, engine);
            kept.Status = MessageStatus.Delivered;
            items.Update(kept, engine);
            items.Remove(dropped.Id, engine);
            items.Add(RepoBeltaroIntegrationTests.Item(3), engine);
            logs.Add(new BeltaroIntegrationLog { Id = Guid.NewGuid(), IntegrationId = kept.Id }, engine);
            // The queued removal of c2 and the add of c3 are not visible yet.
            Assert.Equal(new[] { "c1", "c2" }, (await items.GetAll(engine)).Select(i => i.CorrelationId).OrderBy(c => c));

            Assert.True(await new UnitOfWork(shared).Commit(engine));

            // After the commit c2 is gone and c3 keeps its default Created status.
            Assert.Equal(new[] { "c1 Delivered", "c3 Created" }, (await items.GetAll(engine)).Select(i => i.CorrelationId + " " + i.Status).OrderBy(c => c));
            Assert.Equal(kept.Id, (await logs.GetAll(engine)).Single().IntegrationId);
            // A context with nothing queued commits false.
            Assert.False(await new UnitOfWork(new MongoContext(engine)).Commit(engine));
        }

        [Fact]
        public async Task CreateIndexesReplacesTheIndexesWithTtlIndexesCountedInHours()
        {
            // A pair of its own: MongoContext creates indexes through the first client of each pair.
            var engine = mongo.NewEngine(71, 72);
            var context = new MongoContext(engine);
            // Creates an existing index without a TTL, which CreateIndexes is expected to drop.
            await context.GetCollection<BsonDocument>("BeltaroIntegration", engine).Indexes.CreateOneAsync(
                new CreateIndexModel<BsonDocument>(Builders<BsonDocument>.IndexKeys.Ascending("CorrelationId")));
            var names = new[] { "BeltaroIntegration", "BeltaroIntegrationLog", "ProcessLog", "BeltaroIntegrationQueue" };

            new BusIntegration(new List<Engine> { engine }, new BusIntegrationLog(new List<Engine> { engine })).CreateIndexes(engine);

            string[] indexes = null;
            // Polls up to 100 times, 100 ms apart, about 10 seconds in all, until four indexes
            // report expireAfterSeconds; an index without it ends in "none", and the _id_ index is
            // left out.
            for (int wait = 0; wait < 100 && (indexes == null || indexes.Count(i => !i.EndsWith("none")) < 4); wait++, await Task.Delay(100))
                indexes = names.SelectMany(n => context.GetCollection<BsonDocument>(n, engine).Indexes.List().ToList()
                    .Where(i => i["name"] != "_id_").Select(i => n + " " + i["key"].AsBsonDocument + " " + i.GetValue("expireAfterSeconds", "none"))).ToArray();

            // 216000 seconds is 60 hours and 2592000 seconds is 720 hours; the CorrelationId index
            // no longer appears.
            Assert.Equal(new[] { "BeltaroIntegration { \"DateUtc\" : 1 } 216000", "BeltaroIntegrationLog { \"Date\" : 1 } 216000",
                "ProcessLog { \"StartDate\" : 1 } 216000", "BeltaroIntegrationQueue { \"Date\" : 1 } 2592000" }, indexes);
        }
    }
}
