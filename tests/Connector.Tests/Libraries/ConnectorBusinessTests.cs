/*
 * Tests ConnectorBusiness.BeginProcess for three operations, with Fake proxies standing in for
 * every dependency. Each test registers handlers by method name, runs one operation and then
 * checks the recorded calls or the objects the handlers handed out. xUnit builds a new class
 * instance per test, so fakes, engine and scheduler are fresh each time. Within one test,
 * Business() reuses them, so handler changes and scheduler edits carry into later runs. The
 * delivery test polls for acks because they can arrive after BeginProcess's task completes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business;
using MelbeVio.ServiceBus.Plugin.Generics.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;
using Xunit;

namespace Connector.Tests.Libraries
{
    public class ConnectorBusinessTests
    {
        /// <summary>
        /// .Fake is the proxy seen as Fake&lt;T&gt; for setup. The same object cast back to the
        /// interface is what ConnectorBusiness receives.
        /// </summary>
        private readonly Fake<IConnectorBusinessService> api = Fake<IConnectorBusinessService>.Create().Fake;
        private readonly Fake<IBusIntegration> integration = Fake<IBusIntegration>.Create().Fake;
        private readonly Fake<IBusIntegrationChangeTracking> tracking = Fake<IBusIntegrationChangeTracking>.Create().Fake;
        private readonly Fake<IConnectorMessageDown> down = Fake<IConnectorMessageDown>.Create().Fake;
        private readonly Fake<IBusIntegrationQueue> queue = Fake<IBusIntegrationQueue>.Create().Fake;
        private readonly Fake<IBusIntegrationLog> log = Fake<IBusIntegrationLog>.Create().Fake;
        private readonly Engine engine;
        private readonly Schedulers scheduler;

        public ConnectorBusinessTests()
        {
            // DeliveryAttempts is 1, and the delivery test expects a failed item to be left in
            // DeliveryRetry with Attempt 1.
            scheduler = new Schedulers { CanonicalModel = CanonicalModel.order, RequestRecords = 10, TotalRecordsToDelivery = 10, LimitRegisterSend = -1, DeliveryAttempts = 1 };
            engine = new Engine { Empresa = new Random().Next(1000, 100000), Revenda = 1, ConnectorName = "Apollo", IntegrationType = "aleph", Plugin = new Plugin { Schedulers = new[] { scheduler } } };
            // The default answer from Fake would be null, so the log fake must hand out a real
            // bag.
            log.On("CreateListIntegrationLogObject", a => new ConcurrentBag<BeltaroIntegrationLog>());
        }

        /// <summary>
        /// Each call builds a new ConnectorBusiness over the same fakes. It uses an unwatched
        /// message-up proxy and a SchedulerController with no engines.
        /// </summary>
        private ConnectorBusiness Business() => new ConnectorBusiness(new List<Engine> { engine }, null, (IConnectorBusinessService)(object)api, (IConnectorMessageDown)(object)down,
            Fake<IConnectorMessageUp>.Create().Object, (IBusIntegration)(object)integration, (IBusIntegrationLog)(object)log, (IBusIntegrationChangeTracking)(object)tracking,
            Fake<IBusProcessLog>.Create().Object, (IBusIntegrationQueue)(object)queue, new SchedulerController(null, new List<Engine>()));

        [Fact]
        public void ChangeTrackingReadsEveryPageTheTotalsReportAndKeepsTheNewestVersion()
        {
            scheduler.CanonicalModel = CanonicalModel.price;
            var context = new BeltaroChangeTrackingContext { ChangeVersion = 500 };
            // The same context object is returned every time, so the test can read the version
            // BeginProcess writes into it.
            tracking.On("GetNextChangeTrackingVersion", a => context);
            // The totals report 15 records over 2 pages.
            api.On("GeApolloApiTotalRegistro", a => Task.FromResult(new DataResponse { Data = new IEntity[] { new Price { registros = 15, paginas = 2 } } }));
            // a[1] is the page. Pages 0 and 1 each return one price, "S0" or "S1", with MaxVersion
            // 1000 plus the page, and any later page returns no records.
            api.On("Get", a => Task.FromResult((int)a[1] < 2 ? new DataResponse { Data = new IEntity[] { new Price { Fields = { ["skuId"] = "S" + a[1] } } }, MaxVersion = 1000 + (int)a[1] } : new DataResponse { Data = new IEntity[0] }));
            integration.On("CreateBeltaroIntegrationChangeTrackingItemObject", a => new BeltaroIntegration { CorrelationId = (string)a[0], Content = (string)a[2], Entity = (string)a[4] });
            integration.On("CreateBeltaroIntegrationOutboundItemObject", a => new BeltaroIntegration { CorrelationId = ((BeltaroIntegration)a[0]).CorrelationId, Direction = MessageDirection.Outbound, Entity = (string)a[2] });

            Business().BeginProcess<object>(MessageOperation.MessageUp, scheduler, null, engine).Wait();

            // Pages 0 to 2 are read. Page 2, past the reported total, comes back empty.
            Assert.Equal(new[] { 0, 1, 2 }, api.CallsTo("Get").Select(a => (int)a[1]).OrderBy(p => p));
            // The newest version kept is 1001, from page 1. The page number resets to 0, and the
            // date is the DateTime of 1001 ticks.
            Assert.Equal((1001L, 0, new DateTime(1001)), (context.ChangeVersion, context.PageNumber, context.ChangeVersionDate.Value));
            // The handler at 350 took CorrelationId from the first argument, which the expected S0
            // and S1 show is the record's skuId.
            var stored = integration.CallsTo("InsertIntegrationItens").SelectMany(a => (List<BeltaroIntegration>)a[0]).ToList();
            Assert.Equal(new[] { "S0", "S1" }, stored.Select(i => i.CorrelationId).OrderBy(c => c));
            Assert.All(stored, i => Assert.Equal((MessageDirection.Outbound, "price"), (i.Direction, i.Entity)));

            // A page that keeps failing stops the run before the version passes its records.
            api.On("Get", a => (int)a[1] == 1 ? throw new InvalidOperationException("page 1")
                : Task.FromResult(new DataResponse { Data = new IEntity[] { new Price { Fields = { ["skuId"] = "S9" } } }, MaxVersion = 2000 }));
            Assert.NotNull(Record.Exception(() => Business().BeginProcess<object>(MessageOperation.MessageUp, scheduler, null, engine).Wait()));
            // The failed run leaves the version at 1001 instead of moving it to 2000.
            Assert.Equal(1001L, context.ChangeVersion);
        }

        [Fact]
        public void DeliveryToApolloAcksEachRecordWithTheFeedbackItGot()
        {
            // Two pending orders whose message, receipt and correlation ids end in 1 and 2, so
            // each ack can be traced to its item.
            var items = new[] { "1", "2" }.Select(n => new BeltaroIntegration { Id = Guid.NewGuid(), Empresa = engine.Empresa, Revenda = 1, Model = CanonicalModel.order, MessageId = "m" + n, ReceiptId = "r" + n, CorrelationId = "C" + n, Content = "{}" }).ToList();
            integration.On("GetOnlyDataPendingToProcess", a => items).On("MarkToDelivery", a => Task.FromResult(true));
            // GetByID returns only the items whose Id string is among the ids asked for.
            integration.On("GetByID", a => new ConcurrentBag<BeltaroIntegration>(items.Where(i => ((IEnumerable<string>)a[0]).Contains(i.Id.ToString()))));
            queue.On("GetConsumerQueueKey", a => "q1");
            // a[2] is the success callback and gets the first item. a[3] is the failure callback
            // and gets the second, with an errorInformation body set as its response.
            api.On("Send", a =>
            {
                var sent = (List<ItemResponse>)a[0];
                ((Action<IEnumerable<ItemResponse>>)a[2])(sent.Where(i => i.Id == items[0].Id.ToString()).ToList());
                ((Action<IEnumerable<ItemResponse>>)a[3])(sent.Where(i => i.Id == items[1].Id.ToString()).Select(i => { i.JsonResponse = "{\"errorInformation\":{\"version\":\"1\",\"errorCode\":\"400\",\"errorMessage\":\"CPF inválido\",\"technicalDescription\":\"cpf\"}}"; return i; }).ToList());
                return Task.FromResult(new DataResponse { Count = sent.Count });
            });
            var acks = new ConcurrentQueue<(AckMessage Ack, string Queue)>();
            // Records each ack with the queue key passed alongside it, and reports every ack as
            // accepted.
            down.On("MarkAckMessages", a =>
            {
                var messages = (List<AckMessage>)a[0];
                messages.ForEach(m => acks.Enqueue((m, (string)a[1])));
                return Task.FromResult(messages.Select(m => new AckMessageResponse { AckMessage = m, Success = true }).ToList());
            });

            Business().BeginProcess<object>(MessageOperation.MessageDownDelivering, scheduler, null, engine).Wait();
            // Waits up to 10 seconds for both acks, since they can arrive after BeginProcess's
            // task has completed.
            var clock = Stopwatch.StartNew();
            while (acks.Count < 2 && clock.ElapsedMilliseconds < 10000)
                Thread.Sleep(50);

            var ok = acks.Single(a => a.Ack.ReferenceMessageId == "m1");
            var error = acks.Single(a => a.Ack.ReferenceMessageId == "m2");
            // The success ack carries the fixed message, the item's CorrelationId as EntityId, its
            // ReceiptId, and the "q1" key from GetConsumerQueueKey.
            Assert.Equal((TypesofAck.SUCCESS, "Pedido integrado com sucesso", "C1", "r1", "q1"), (ok.Ack.Type, ok.Ack.FeedbackContent.Message, ok.Ack.EntityId, ok.Ack.receiptId, ok.Queue));
            // The error ack takes its message and technical description from the errorInformation
            // fields.
            Assert.Equal((TypesofAck.ERROR, "CPF inválido", "cpf"), (error.Ack.Type, error.Ack.FeedbackContent.Message, error.Ack.FeedbackContent.AdditionalInfo.TechnicalDescription));
            // BeginProcess updates the statuses on the item objects GetByID handed out.
            Assert.Equal((MessageStatus.Delivered, MessageStatus.DeliveryRetry, 1), (items[0].Status, items[1].Status, items[1].Attempt));
        }

        [Fact]
        public void OutboundDeliveryPublishesWhatEachClaimTookUntilNoneIsLeft()
        {
            // Successive MarkToDelivery calls claim 3, 2, 0 and then 5 records.
            var left = new Queue<int>(new[] { 3, 2, 0, 5 });
            integration.On("MarkToDelivery", a => Task.FromResult(left.Dequeue()));
            // Two blank records come back only for Delivering outbound queries. Any other query
            // gets none.
            integration.On("GetOnlyDataPendingToProcess", a => Enumerable.Range(0, (MessageStatus)a[1] == MessageStatus.Delivering && (MessageDirection)a[3] == MessageDirection.Outbound ? 2 : 0).Select(i => new BeltaroIntegration()).ToList());
            // A separate message-up fake lets the test see what was published.
            var (up, published) = Fake<IConnectorMessageUp>.Create();
            published.On("Send", a => Task.FromResult(((List<BeltaroIntegration>)a[0]).Count));

            new ConnectorBusiness(new List<Engine> { engine }, null, (IConnectorBusinessService)(object)api, (IConnectorMessageDown)(object)down, up, (IBusIntegration)(object)integration,
                (IBusIntegrationLog)(object)log, (IBusIntegrationChangeTracking)(object)tracking, Fake<IBusProcessLog>.Create().Object, (IBusIntegrationQueue)(object)queue, new SchedulerController(null, new List<Engine>()))
                .BeginProcess<object>(MessageOperation.MessageUpDelivering, scheduler, null, engine).Wait();

            // The claims of 3 and 2 are published and the claim of 0 ends the loop, so the 5 is
            // never taken.
            Assert.Equal(3, integration.CallsTo("MarkToDelivery").Count());
            // Each publish sends the 2 records fetched after a claim, not the number claimed.
            Assert.Equal(new[] { 2, 2 }, published.CallsTo("Send").Select(a => ((List<BeltaroIntegration>)a[0]).Count));
        }
    }
}
