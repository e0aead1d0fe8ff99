/*
 * Runs the domain services for change tracking, the consumer queue, process logs, integration
 * records and JSON helpers against MongoDB, then reads the raw collections to see what they
 * actually stored. Two engines share one database but are built with different numbers, so each
 * test can check that a service keeps one engine's rows apart from the other's. Every service gets
 * the same log object, which is built over both engines. The counts asserted through All assume
 * each test starts with empty collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SQLLite.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.Helpers.Json;
using MelbeVio.ServiceBus.SQLLite.Domain.UoW;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.Driver;
using MongoDB.GenericRepository.Context;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Connector.Tests.Repositories
{
    /// <summary>
    /// Tests in one xUnit collection run one at a time and receive the same MongoFixture instance.
    /// </summary>
    [Collection("Mongo")]
    public class DomainStoreTests
    {
        private readonly MongoFixture mongo;
        /// <summary>
        /// The neighbour is built over engine.Database, so both engines write into the same
        /// collections.
        /// </summary>
        private readonly Engine engine, neighbour;
        private readonly BusIntegrationLog log;

        public DomainStoreTests(MongoFixture mongo)
        {
            this.mongo = mongo;
            engine = mongo.NewEngine();
            neighbour = mongo.NewEngine(5, 7, engine.Database);
            log = new BusIntegrationLog(new List<Engine> { engine, neighbour });
        }

        /// <summary>
        /// Reads every document of the collection named after T with an empty filter, so rows from
        /// both engines come back; ToList runs the query before the context is disposed.
        /// </summary>
        private List<T> All<T>() where T : class
        {
            using (var context = new MongoContext(engine))
                return context.GetCollection<T>(typeof(T).Name, engine).Find(FilterDefinition<T>.Empty).ToList();
        }

        [Fact]
        public void ChangeTrackingResumesFromTheVersionStoredForItsTenant()
        {
            var tracking = new BusIntegrationChangeTracking(log, new UnitOfWork(new MongoContext(engine)));
            // The first request for a model on an engine stores a new context row, and the count
            // of 3 at the end depends on that.
            var first = tracking.GetNextChangeTrackingVersion(CanonicalModel.stock, engine);
            first.ChangeVersion = 42;
            // Persists version 42 on the row just returned.
            tracking.UpdateChangeTrackingContext(first, engine);

            var again = tracking.GetNextChangeTrackingVersion(CanonicalModel.stock, engine);
            // The second request returns the same stored row rather than a new one at version 0.
            Assert.Equal((first.Id, 42L), (again.Id, again.ChangeVersion));
            Assert.Equal(0, tracking.GetNextChangeTrackingVersion(CanonicalModel.stock, neighbour).ChangeVersion);
            Assert.Equal(0, tracking.GetNextChangeTrackingVersion(CanonicalModel.price, engine).ChangeVersion);
            // Three rows remain: stock on engine, stock on neighbour and price on engine; the
            // repeated stock request on engine added none.
            Assert.Equal(3, All<BeltaroChangeTrackingContext>().Count);
        }

        [Fact]
        public void QueueKeysAreServedFromTheStoreForTheEnginesTenant()
        {
            var queue = new BusIntegrationQueue(new List<MelbeVioHelper>(), new List<Engine> { engine, neighbour }, log);
            queue.CreateIntegrationQueueItem(CanonicalModel.stock, "key-6", engine, "app");
            queue.CreateIntegrationQueueItem(CanonicalModel.stock, "key-7", neighbour, "app");
            // A third engine over the same database, not in the queue's engine list, adds a third
            // key for the same model.
            queue.CreateIntegrationQueueItem(CanonicalModel.stock, "key-8", mongo.NewEngine(5, 8, engine.Database), "app");
            var stock = new Canonical_Model { CanonicalModel = CanonicalModel.stock };

            // All three keys sit in one collection, yet only the key written for engine is
            // returned.
            Assert.Equal("key-6", queue.GetConsumerQueueKey(stock, engine));
            // The list overload answers with a dictionary keyed by the model's name.
            Assert.Equal("key-7", queue.GetConsumerQueueKeys(new List<Canonical_Model> { stock }, neighbour)["stock"]);
        }

        [Fact]
        public void ProcessLogIsStoredAndClosedOnlyWhenActive()
        {
            var processLog = new BusProcessLog(new List<MelbeVioHelper>(), log);
            // Written while ActiveProcessLog is off, so nothing is stored, as the Single below
            // proves.
            processLog.CreateProcessLog(MessageDirection.Outbound, CanonicalModel.price, 1, Guid.NewGuid(), "off", engine);
            engine.ActiveProcessLog = true;
            var run = processLog.CreateProcessLog(MessageDirection.Outbound, CanonicalModel.stock, 1, Guid.NewGuid(), "page 1", engine);
            // A run that has only been started has no EndDate yet.
            Assert.Null(All<ProcessLog>().Single().EndDate);

            processLog.FinishProcessLog(run, "12 sent", engine);

            var stored = All<ProcessLog>().Single();
            // Finishing appends " |" and the given text to the stored Data, so "page 1" becomes
            // "page 1 |12 sent", and it sets EndDate.
            Assert.Equal((run.Id, "page 1 |12 sent", true), (stored.Id, stored.Data, stored.EndDate.HasValue));
        }

        [Fact]
        public void ChangeStatusStoresTheItemAndLogsOnlyFailuresWhenAskedTo()
        {
            engine.ActiveBeltaroIntegrationLogErro = true;
            engine.Plugin = new Plugin { Schedulers = new Schedulers[0] };
            var integration = new BusIntegration(new List<Engine> { engine }, log);
            // Two inbound items at minutes 1 and 2, and one outbound item at minute 3 whose
            // Content carries an updatedAt value while the plugin has no schedulers.
            BeltaroIntegration sent = RepoBeltaroIntegrationTests.Item(1, direction: MessageDirection.Inbound), failed = RepoBeltaroIntegrationTests.Item(2, direction: MessageDirection.Inbound);
            BeltaroIntegration unscheduled = RepoBeltaroIntegrationTests.Item(3);
            unscheduled.Content = "{\"updatedAt\":\"2026-01-01T10:30:00\"}";
            integration.InsertIntegrationItens(new List<BeltaroIntegration> { sent, failed }, null, engine);
            integration.InsertIntegrationItens(new List<BeltaroIntegration> { unscheduled }, null, engine);
            // The new statuses exist only in memory until ChangeStatus stores them.
            sent.Status = unscheduled.Status = MessageStatus.Delivered;
            failed.Status = MessageStatus.Error;

            integration.ChangeStatus(sent, engine);
            integration.ChangeStatus(failed, engine, new ApplicationException("token expirado"));
            integration.ChangeStatus(unscheduled, engine);

            // Every item is stored with its new status, the failed one included.
            Assert.Equal(new[] { "c1 Delivered", "c2 Error", "c3 Delivered" }, All<BeltaroIntegration>().Select(i => i.CorrelationId + " " + i.Status).OrderBy(s => s));
            // Only the call given an exception writes a log row, even though error logging is on
            // for all three calls.
            Assert.Equal(failed.Id, All<BeltaroIntegrationLog>().Single().IntegrationId);
        }

        [Fact]
        public void InsertSkipsAnOutboundRecordAlreadyStoredWithTheSameContent()
        {
            var integration = new BusIntegration(new List<Engine> { engine, neighbour }, log);
            // Each record is outbound with CorrelationId "sku-1"; qty is both the DateUtc minute
            // and the qty in Content, so an equal qty means equal content.
            Func<int, int, List<BeltaroIntegration>> record = (qty, revenda) =>
            {
                var item = RepoBeltaroIntegrationTests.Item(qty, revenda: revenda);
                item.CorrelationId = "sku-1";
                item.Content = "{\"updatedAt\":\"2026-01-01T10:30:00\",\"qty\":" + qty + "}";
                return new List<BeltaroIntegration> { item };
            };

            integration.InsertIntegrationItens(record(1, 6), null, engine);
            // Same store and content as the first insert, so it is skipped.
            integration.InsertIntegrationItens(record(1, 6), null, engine);
            // The content differs by qty, so this record is stored.
            integration.InsertIntegrationItens(record(2, 6), null, engine);
            // Another store's record is checked against that store's records.
            integration.InsertIntegrationItens(record(1, 7), null, engine);
            // A repeat of the store-7 record, so it is skipped.
            integration.InsertIntegrationItens(record(1, 7), null, engine);

            // Each row shows as Revenda:minute; three of the five inserts remain.
            Assert.Equal(new[] { "6:1", "6:2", "7:1" }, All<BeltaroIntegration>().Select(i => i.Revenda + ":" + i.DateUtc.Minute).OrderBy(m => m));
        }

        [Fact]
        public void JsonLookupsFindNestedValuesAndRemovalsKeepTheObject()
        {
            string sku = "{\"sku\":{\"id\":\"A1\",\"size\":{\"unit\":\"cm\"}}}";
            // "id" sits two levels deep under "sku" and is still found.
            Assert.Equal("A1", JsonUtil.GetPropertyJsonValue(sku, "id"));
            Assert.True(JsonUtil.GetPropertyJson(sku, "id"));
            // Removing a missing name, "c", does not fail and leaves "a" untouched.
            Assert.Equal(1, (int)JObject.Parse(JsonUtil.RemovePropertyJson("{\"a\":1,\"b\":2}", new[] { "b", "c" }))["a"]);
            // An empty list of names returns the same compact text.
            Assert.Equal("{\"a\":1}", JsonUtil.RemovePropertyJson("{\"a\":1}", new string[0]));
        }
    }
}
