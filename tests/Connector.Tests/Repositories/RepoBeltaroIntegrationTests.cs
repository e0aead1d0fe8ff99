/*
 * Exercises the MongoDB repository for integration records directly: which records count as
 * pending, paging order, counts across tenants, receipt updates on duplicates, claiming for
 * delivery, releasing stuck deliveries, lookups by id and the domain-level claim. Each test stores
 * its records through Store on a context of its own, then queries through repo, which holds a
 * separate context on the same engine. Item builds every record and encodes its minute into
 * DateUtc, CorrelationId and MessageId, so assertions can name records as "c1", "c2" and so on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Domain;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.GenericRepository.Context;
using Xunit;

namespace Connector.Tests.Repositories
{
    [Collection("Mongo")]
    public class RepoBeltaroIntegrationTests
    {
        /// <summary>
        /// Base time for DateUtc; each record adds its minute number, so a lower minute means an
        /// older record.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly Engine engine;
        private readonly RepoBeltaroIntegration repo;

        public RepoBeltaroIntegrationTests(MongoFixture mongo)
        {
            engine = mongo.NewEngine();
            repo = new RepoBeltaroIntegration(new MongoContext(engine), engine);
        }

        /// <summary>
        /// The defaults describe one pending record: Created, message, Outbound, no attempts,
        /// stock, Empresa 5 and Revenda 6. Each argument changes one property, so a test can show
        /// which filter drops a record. Other test classes reuse this builder.
        /// </summary>
        internal static BeltaroIntegration Item(int minute, MessageStatus status = MessageStatus.Created, MessageType type = MessageType.message,
            MessageDirection direction = MessageDirection.Outbound, int attempt = 0, CanonicalModel model = CanonicalModel.stock, int empresa = 5, int revenda = 6) =>
            new BeltaroIntegration
            {
                Id = Guid.NewGuid(), Empresa = empresa, Revenda = revenda, Model = model, Entity = model.ToString(), Status = status, Type = (int)type,
                Direction = direction, Attempt = attempt, DateUtc = Day.AddMinutes(minute), CorrelationId = "c" + minute, MessageId = "m" + minute, Content = "{}"
            };

        /// <summary>
        /// Writes through a separate context and waits for SaveChanges, so the records are stored
        /// before repo reads them.
        /// </summary>
        private void Store(params BeltaroIntegration[] items)
        {
            using (var context = new MongoContext(engine))
            {
                new RepoBeltaroIntegration(context, engine).AddMany(items, engine);
                context.SaveChanges(engine).Wait();
            }
        }

        /// <summary>
        /// Always asks for stock, Outbound and a limit of 3 attempts.
        /// </summary>
        private Task<IEnumerable<BeltaroIntegration>> Pending(MessageStatus status, MessageType type, int pageSize = 10, int page = 0) =>
            repo.GetOnlyDataPendingToProcess(CanonicalModel.stock, status, type, (int)MessageDirection.Outbound, 3, pageSize, page, engine);

        private static string[] Ids(IEnumerable<BeltaroIntegration> items) => items.Select(i => i.CorrelationId).OrderBy(c => c).ToArray();

        /// <summary>
        /// Blocks on GetAll and maps CorrelationId to Status.
        /// </summary>
        private Dictionary<string, MessageStatus> Statuses() => repo.GetAll(engine).Result.ToDictionary(i => i.CorrelationId, i => i.Status);

        [Fact]
        public async Task PendingItemsFollowStatusTypeAttemptsDirectionModelAndTenant()
        {
            // Only c1 and c2 fit every filter: c3 and c4 have other statuses, c5 has reached 3
            // attempts, c6 has another type, c7 is Inbound, c8 is price, c9 has Revenda 7 and c10
            // has Empresa 4.
            Store(Item(1), Item(2, MessageStatus.DeliveryRetry, MessageType.feedback, attempt: 2), Item(3, MessageStatus.Delivering), Item(4, MessageStatus.Delivered),
                Item(5, attempt: 3), Item(6, type: MessageType.changeTracking), Item(7, direction: MessageDirection.Inbound),
                Item(8, model: CanonicalModel.price), Item(9, revenda: 7), Item(10, empresa: 4));

            // MessageType values combine as flags, as do the MessageStatus values passed below.
            var both = MessageType.message | MessageType.feedback;
            Assert.Equal(new[] { "c1", "c2" }, Ids(await Pending(MessageStatus.Created | MessageStatus.DeliveryRetry, both)));
            Assert.Equal(2, await repo.GetOnlyDataPendingToProcessCount(CanonicalModel.stock, MessageStatus.Created | MessageStatus.DeliveryRetry, both, (int)MessageDirection.Outbound, 3, engine));
            // Narrowing the type to message drops the feedback record c2.
            Assert.Equal(new[] { "c1" }, Ids(await Pending(MessageStatus.Created | MessageStatus.DeliveryRetry, MessageType.message)));
            // c1 is Created but still comes back when only DeliveryRetry or only Delivering is
            // asked for, so Created records are returned whatever status is passed.
            Assert.Equal(new[] { "c1", "c2" }, Ids(await Pending(MessageStatus.DeliveryRetry, both)));
            Assert.Equal(new[] { "c1", "c3" }, Ids(await Pending(MessageStatus.Delivering, both)));
        }

        [Fact]
        public async Task PagesRunOldestFirst()
        {
            // Stored out of order, so the paging has to sort.
            Store(Item(4), Item(1), Item(5), Item(3), Item(2));

            var pages = new List<string[]>();
            // Page numbers start at 0; with a page size of 2 the five records split into pages of
            // 2, 2 and 1.
            for (int page = 0; page < 3; page++)
                pages.Add((await Pending(MessageStatus.Created, MessageType.message, 2, page)).Select(i => i.CorrelationId).ToArray());

            // Each page is in DateUtc order, oldest first.
            Assert.Equal(new[] { new[] { "c1", "c2" }, new[] { "c3", "c4" }, new[] { "c5" } }, pages);
        }

        [Fact]
        public async Task CountsForAllSchedulersSpanTenants()
        {
            // Records 3, 6, 9 and 12 get Empresa 9 and the other eight get Empresa 5; the last
            // four records each differ in one respect from a pending stock record.
            Store(Enumerable.Range(1, 12).Select(i => Item(i, empresa: i % 3 == 0 ? 9 : 5)).Concat(new[] { Item(13, model: CanonicalModel.price),
                Item(20, MessageStatus.Delivered), Item(21, direction: MessageDirection.Inbound), Item(22, attempt: 3) }).ToArray());

            // 12 stock records plus 1 price record across both companies; c20, c21 and c22 are
            // left out by status, direction and attempts.
            Assert.Equal(13, await repo.GetFullSchedulersOnlyDataPendingToProcessCount(MessageStatus.Created, MessageType.message, (int)MessageDirection.Outbound, 3, engine));
            // Only the 12 stock records, still across both companies.
            Assert.Equal(12, await repo.GetDataTypePendingToProcessCount(MessageStatus.Created, CanonicalModel.stock, MessageType.message, (int)MessageDirection.Outbound, 3, engine));
        }

        [Fact]
        public async Task AStoredDuplicateTakesTheNewReceiptIdAndIsSentAgain()
        {
            var stored = Item(1, MessageStatus.Delivered, attempt: 2);
            stored.ReceiptId = "r1";
            Store(stored);
            // Same minute, so the same CorrelationId and MessageId as the stored record, but a new
            // Id.
            var again = Item(1);
            again.ReceiptId = "r2";

            await repo.AtualizaRegistrosReceiptId(new List<BeltaroIntegration> { stored }, new List<BeltaroIntegration> { again }, engine);

            var item = (await repo.GetAll(engine)).Single();
            // The stored record takes r2 and returns to DeliveryRetry with its attempts reset to
            // 0, and no second row is added.
            Assert.Equal(("r2", MessageStatus.DeliveryRetry, 0), (item.ReceiptId, item.Status, item.Attempt));
        }

        [Fact]
        public async Task MarkToDeliveryClaimsOnlyCreatedOrRetryItemsOfTheList()
        {
            var items = new[] { Item(1), Item(2, MessageStatus.DeliveryRetry), Item(3, MessageStatus.Delivered), Item(4, MessageStatus.Error), Item(5) };
            Store(items);

            // c5 is Created but not in the list passed, so it stays Created.
            Assert.True(await repo.MarkToDelivery(items.Take(4), engine));

            // Delivered and Error records in the list keep their statuses.
            Assert.Equal(new Dictionary<string, MessageStatus> { ["c1"] = MessageStatus.Delivering, ["c2"] = MessageStatus.Delivering,
                ["c3"] = MessageStatus.Delivered, ["c4"] = MessageStatus.Error, ["c5"] = MessageStatus.Created }, Statuses());
        }

        [Fact]
        public void MarkToDeliveryRetryReleasesEveryDeliveringItem()
        {
            // c2 belongs to Empresa 9, yet it is released too, so the release ignores the tenant.
            Store(Item(1, MessageStatus.Delivering), Item(2, MessageStatus.Delivering, empresa: 9), Item(3, MessageStatus.Delivered), Item(4));

            repo.MarkToDeliveryRetry(engine);

            // Only Delivering records change; Delivered and Created records stay as they were.
            Assert.Equal(new Dictionary<string, MessageStatus> { ["c1"] = MessageStatus.DeliveryRetry, ["c2"] = MessageStatus.DeliveryRetry,
                ["c3"] = MessageStatus.Delivered, ["c4"] = MessageStatus.Created }, Statuses());
        }

        [Fact]
        public async Task LookupsByIdKeepToTheirDirection()
        {
            Store(Item(1, direction: MessageDirection.Inbound), Item(2), Item(3, direction: MessageDirection.Inbound));
            var all = await repo.GetAll(engine);

            Assert.Equal(new[] { "c1" }, Ids(await repo.GetByMessageId("m1", MessageDirection.Inbound, engine)));
            Assert.Empty(await repo.GetByMessageId("m1", MessageDirection.Outbound, engine));
            // c2 is Outbound and is left out, so this lookup returns only Inbound records here.
            Assert.Equal(new[] { "c1", "c3" }, Ids(await repo.GetByCorrelationID(new[] { "c1", "c2", "c3" }, engine)));
            // m2 belongs to an Outbound record and is skipped.
            Assert.Equal(new[] { "c3" }, Ids(await repo.GetByMessageID(new[] { "m2", "m3" }, CanonicalModel.stock, MessageDirection.Inbound, engine)));
            // Takes Ids as strings and returns records of both directions.
            Assert.Equal(new[] { "c1", "c2" }, Ids(await repo.GetByIDs(all.Where(i => i.CorrelationId != "c3").Select(i => i.Id.ToString()), engine)));
        }

        [Fact]
        public async Task DomainMarkToDeliveryClaimsTheOldestPageOrAllWhenNoSizeIsGiven()
        {
            // The claimable records are c1, c2 and c3; c4 is Inbound and c5 has used 3 attempts.
            Store(Item(3), Item(1), Item(2, MessageStatus.DeliveryRetry), Item(4, direction: MessageDirection.Inbound), Item(5, attempt: 3));
            var integration = new BusIntegration(new List<Engine> { engine }, new BusIntegrationLog(new List<Engine> { engine }));

            // A page size of 2 claims the two oldest, c1 and c2, and returns the number claimed.
            Assert.Equal(2, await integration.MarkToDelivery(CanonicalModel.stock, 3, engine, 2));
            var status = Statuses();
            Assert.Equal(new[] { MessageStatus.Delivering, MessageStatus.Delivering, MessageStatus.Created }, new[] { status["c1"], status["c2"], status["c3"] });
            // A size of 0 claims all that remain, here only c3; the next call finds none and
            // returns 0.
            Assert.Equal(1, await integration.MarkToDelivery(CanonicalModel.stock, 3, engine, 0));
            Assert.Equal(0, await integration.MarkToDelivery(CanonicalModel.stock, 3, engine, 0));
            status = Statuses();
            Assert.Equal(new[] { MessageStatus.Delivering, MessageStatus.Created, MessageStatus.Created }, new[] { status["c3"], status["c4"], status["c5"] });
        }
    }
}
