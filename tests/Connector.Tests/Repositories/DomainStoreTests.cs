using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SQLLite.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.UoW;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.Driver;
using MongoDB.GenericRepository.Context;
using Xunit;

namespace Connector.Tests.Repositories
{
    /// <summary>
    /// The shared "Mongo" collection gives every class one MongoFixture server, and xUnit runs the
    /// tests of one collection one after another.
    /// </summary>
    [Collection("Mongo")]
    public class DomainStoreTests
    {
        private readonly MongoFixture mongo;
        private readonly Engine engine, neighbour;
        private readonly BusIntegrationLog log;

        public DomainStoreTests(MongoFixture mongo)
        {
            this.mongo = mongo;
            engine = mongo.NewEngine();
            // Same database as engine and differs only in Revenda (7 against 6), so each assertion
            // on it shows that stored rows are kept apart by tenant rather than by database.
            neighbour = mongo.NewEngine(5, 7, engine.Database);
            log = new BusIntegrationLog(new List<Engine> { engine, neighbour });
        }

        private List<T> All<T>() where T : class
        {
            // Reads the whole collection named after the type, across every tenant in the engine's
            // database.
            using (var context = new MongoContext(engine))
                return context.GetCollection<T>(typeof(T).Name, engine).Find(FilterDefinition<T>.Empty).ToList();
        }

        [Fact]
        public void ChangeTrackingResumesFromTheVersionStoredForItsTenant()
        {
            var tracking = new BusIntegrationChangeTracking(log, new UnitOfWork(new MongoContext(engine)));
            var first = tracking.GetNextChangeTrackingVersion(CanonicalModel.stock, engine);
            first.ChangeVersion = 42;
            tracking.UpdateChangeTrackingContext(first, engine);

            var again = tracking.GetNextChangeTrackingVersion(CanonicalModel.stock, engine);
            Assert.Equal((first.Id, 42L), (again.Id, again.ChangeVersion));
            // A tenant or a model with nothing stored starts at version 0.
            Assert.Equal(0, tracking.GetNextChangeTrackingVersion(CanonicalModel.stock, neighbour).ChangeVersion);
            Assert.Equal(0, tracking.GetNextChangeTrackingVersion(CanonicalModel.price, engine).ChangeVersion);
            // One context per tenant and model asked for: stock/engine, stock/neighbour and
            // price/engine make 3.
            Assert.Equal(3, All<BeltaroChangeTrackingContext>().Count);
        }

        [Fact]
        public void QueueKeysAreServedFromTheStoreForTheEnginesTenant()
        {
            var queue = new BusIntegrationQueue(new List<MelbeVioHelper>(), new List<Engine> { engine, neighbour }, log);
            queue.CreateIntegrationQueueItem(CanonicalModel.stock, "key-6", engine, "app");
            queue.CreateIntegrationQueueItem(CanonicalModel.stock, "key-7", neighbour, "app");
            // Revenda 8 in the same database is a third tenant, so its key must not be served to
            // either engine.
            queue.CreateIntegrationQueueItem(CanonicalModel.stock, "key-8", mongo.NewEngine(5, 8, engine.Database), "app");
            var stock = new Canonical_Model { CanonicalModel = CanonicalModel.stock };

            Assert.Equal("key-6", queue.GetConsumerQueueKey(stock, engine));
            // The batch lookup is keyed by the model's name.
            Assert.Equal("key-7", queue.GetConsumerQueueKeys(new List<Canonical_Model> { stock }, neighbour)["stock"]);
        }

        [Fact]
        public void ProcessLogIsStoredAndClosedOnlyWhenActive()
        {
            var processLog = new BusProcessLog(new List<MelbeVioHelper>(), log);
            // ActiveProcessLog is still off here, so this run is never stored; the Single calls
            // below depend on that.
            processLog.CreateProcessLog(MessageDirection.Outbound, CanonicalModel.price, 1, Guid.NewGuid(), "off", engine);
            engine.ActiveProcessLog = true;
            var run = processLog.CreateProcessLog(MessageDirection.Outbound, CanonicalModel.stock, 1, Guid.NewGuid(), "page 1", engine);
            Assert.Null(All<ProcessLog>().Single().EndDate);

            processLog.FinishProcessLog(run, "12 sent", engine);

            var stored = All<ProcessLog>().Single();
            // The stored Data is the start text and the finish text joined by " |".
            Assert.Equal((run.Id, "page 1 |12 sent", true), (stored.Id, stored.Data, stored.EndDate.HasValue));
        }

        [Fact]
        public void ChangeStatusStoresTheItemAndLogsOnlyFailuresWhenAskedTo()
        {
            // With this flag off, no BeltaroIntegrationLog is written and the last assertion would
            // find no entry.
            engine.ActiveBeltaroIntegrationLogErro = true;
            var integration = new BusIntegration(new List<Engine> { engine }, log);
            BeltaroIntegration sent = RepoBeltaroIntegrationTests.Item(1, direction: MessageDirection.Inbound), failed = RepoBeltaroIntegrationTests.Item(2, direction: MessageDirection.Inbound);
            integration.InsertIntegrationItens(new List<BeltaroIntegration> { sent, failed }, null, engine);
            sent.Status = MessageStatus.Delivered;
            failed.Status = MessageStatus.Error;

            integration.ChangeStatus(sent, engine);
            integration.ChangeStatus(failed, engine, new ApplicationException("timeout"));

            Assert.Equal(new[] { "c1 Delivered", "c2 Error" }, All<BeltaroIntegration>().Select(i => i.CorrelationId + " " + i.Status).OrderBy(s => s));
            // Only the call given an exception writes a log entry.
            Assert.Equal(failed.Id, All<BeltaroIntegrationLog>().Single().IntegrationId);
        }

        [Fact]
        public void InsertSkipsAnOutboundRecordAlreadyStoredWithTheSameContent()
        {
            var integration = new BusIntegration(new List<Engine> { engine }, log);
            Func<int, List<BeltaroIntegration>> record = qty =>
            {
                var item = RepoBeltaroIntegrationTests.Item(qty);
                item.CorrelationId = "sku-1";
                // updatedAt is fixed, so two records with the same qty carry identical Content
                // while their Ids differ; the skip has to come from the content.
                item.Content = "{\"updatedAt\":\"2026-01-01T10:30:00\",\"qty\":" + qty + "}";
                return new List<BeltaroIntegration> { item };
            };

            integration.InsertIntegrationItens(record(1), null, engine);
            integration.InsertIntegrationItens(record(1), null, engine);
            integration.InsertIntegrationItens(record(2), null, engine);

            // DateUtc minute equals qty, so minutes 1 and 2 mean the repeated qty-1 record was not
            // stored.
            Assert.Equal(new[] { 1, 2 }, All<BeltaroIntegration>().Select(i => i.DateUtc.Minute).OrderBy(m => m));
        }
    }
}
