/*
 * End-to-end checks of the connector program, started by ConnectorRun for company 81 against a
 * stub bus and a stub back end, plus direct tests of SchedulerController and of single scheduler
 * jobs. Before start, JobsRun adds logs of two ages, a stuck Delivering inbound item, a watcher
 * queue on the customer topic, and two inbound-only schedulers for orderCancellation and order.
 * The tests share one run through the fixture and the "Connector program" collection, so each
 * polls with ConnectorRun.Until rather than assuming when jobs fire, and each uses its own record
 * ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Plugin.Apollo.Service;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using Connector.Tests.Libraries;
using Microsoft.Extensions.Logging.Log4Net;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Connector.Tests.ProgramJobs
{
    public class JobsRun : ConnectorRun
    {
        public string Watcher { get; private set; }
        /// <summary>
        /// The old log is backdated 40 days and the fresh one is not, so the startup cleanup can be
        /// seen removing one and keeping the other.
        /// </summary>
        public string OldLog => Path.Combine(Folder, "Logging", "old-81.log");
        public string FreshLog => Path.Combine(Folder, "Logging", "fresh-81.log");

        public JobsRun() : base(81, "bus", apolloUp: true, fullLoading: true, beforeStart: run =>
        {
            var jobs = (JobsRun)run;
            Directory.CreateDirectory(Path.Combine(run.Folder, "Logging"));
            File.WriteAllText(jobs.OldLog, "old");
            File.SetLastWriteTime(jobs.OldLog, DateTime.Now.AddDays(-40));
            File.WriteAllText(jobs.FreshLog, "fresh");
            // S1 is seeded as an inbound stock item already in Delivering, the state that startup
            // is expected to reset.
            run.Seed("stock", (int)CanonicalModel.stock, (int)MessageDirection.Inbound, (int)MessageStatus.Delivering, "S1");
            // The watcher subscribes to what App publishes on the customer topic, so the tests can
            // consume the connector's outbound messages.
            jobs.Watcher = run.BusCall(HttpMethod.Post, "/topics/customer/applications/watcher/subscribe", new { producerApplicationId = App })["queueId"].ToString();
            var settings = JObject.Parse(File.ReadAllText(Path.Combine(run.Folder, "settings.json")));
            foreach (var model in new[] { "orderCancellation", "order" })
            {
                // Cloning the first scheduler keeps its intervals and other fields. Only the
                // model, the key field and the direction (inbound only) are changed.
                var received = (JObject)settings["Engines"][0]["Plugin"]["Schedulers"][0].DeepClone();
                received["CanonicalModel"] = model;
                received["KeyJson"] = "orderId";
                received["Services"] = new JObject { ["Inbound"] = true, ["Outbound"] = false };
                ((JArray)settings["Engines"][0]["Plugin"]["Schedulers"]).Add(received);
            }
            // Application gets a copy of Engines so that a later test can check the section
            // survives when the program rewrites settings.json.
            settings["Application"] = settings["Engines"].DeepClone();
            File.WriteAllText(Path.Combine(run.Folder, "settings.json"), settings.ToString());
        })
        { }

        /// <summary>
        /// Waits for the connector's queue on the customer topic, then publishes as the partner.
        /// </summary>
        public string PublishFromPartner(string customerId)
        {
            // The connector subscribes to the partner's topic after it starts, and publishing
            // before that queue exists would leave it without the message.
            Until(() => ConnectorQueue(), q => q != null);
            return BusCall(HttpMethod.Post, $"/topics/customer/applications/{Partner}/publish", Customer(customerId, "2026-12-12T10:00:00Z"))["messageId"].ToString();
        }

        /// <summary>
        /// Returns null until the connector's queue for that topic and the Partner producer
        /// appears.
        /// </summary>
        public JToken ConnectorQueue(string topic = "customer") => BusCall(HttpMethod.Get, $"/applications/{App}/queues")["queues"]
            .FirstOrDefault(q => (string)q["topicId"] == topic && (string)q["producerApplicationId"] == Partner);
    }

    [Collection("Connector program")]
    public class ProgramJobsTests : IClassFixture<JobsRun>
    {
        private readonly JobsRun run;

        public ProgramJobsTests(JobsRun run) => this.run = run;

        /// <summary>
        /// CorrelationId is the record's key field value, such as a customerId or an orderId.
        /// </summary>
        private static string Id(BsonDocument item) => item["CorrelationId"].AsString;

        [Fact]
        public void ChangeTrackingStoresTheApolloRecordsChangedAfterTheLastRun()
        {
            // C001 and C002 are the back end's starting customers. The stored ChangeVersion must
            // equal the ticks of the latest change time among them.
            var items = ConnectorRun.Until(() => run.Items((int)MessageDirection.Outbound), l => l.Count(i => Id(i).StartsWith("C00")) >= 2);
            Assert.Equal(new[] { "C001", "C002" }, items.Select(Id).Where(i => i.StartsWith("C00")).OrderBy(i => i));
            var context = ConnectorRun.Until(() => run.Collection("BeltaroChangeTrackingContext").Find(new BsonDocument("Empresa", 81)).FirstOrDefault(), c => c != null && c["ChangeVersion"].AsInt64 > 0);
            Assert.Equal(DateTime.Parse("2026-12-05T16:40:00Z").ToUniversalTime().Ticks, context["ChangeVersion"].AsInt64);

            // Writing C003 must produce exactly one new item. C001 must still appear once, so an
            // unchanged record is not stored again on the next run.
            run.Apollo.Records.Write(ApolloServer.MethodDef.Find("postDadosCliente"),
                JsonNode.Parse($"{{\"Empresa\":81,\"Revenda\":1,\"customer\":{{\"customerId\":\"C003\",\"email\":\"c3@example.com\",\"firstName\":\"C\",\"documentNumber\":{{\"cpf\":\"1\"}},\"acceptsMarketing\":true,\"createdAt\":\"2026-12-01T00:00:00Z\"}}}}").AsObject(), out _);
            items = ConnectorRun.Until(() => run.Items((int)MessageDirection.Outbound), l => l.Any(i => Id(i) == "C003"));
            Assert.Single(items, i => Id(i) == "C003");
            Assert.Single(items, i => Id(i) == "C001");
        }

        [Fact]
        public void OutboundPublishesThePendingRecordsToTheirTopicAndMarksThemDelivered()
        {
            // Every delivered item must carry the MessageId the bus returned when it was
            // published.
            var delivered = ConnectorRun.Until(() => run.Items((int)MessageDirection.Outbound).Where(i => i["Status"] == (int)MessageStatus.Delivered).ToList(),
                l => l.Count(i => Id(i).StartsWith("C00")) >= 2);
            Assert.All(delivered, i => Assert.False(string.IsNullOrEmpty(i["MessageId"].AsString)));

            // The watcher reads up to 20 messages, hiding them for 60 seconds, and polling repeats
            // until a non-empty array arrives.
            var received = ConnectorRun.Until(() => run.BusCall(HttpMethod.Post, $"/queues/{run.Watcher}/consume", new { visibilityTimeout = 60, maxNumberOfMessages = 20 })["messages"],
                m => m is JArray a && a.Count > 0);
            Assert.Contains(received, m => (string)m["body"]["customerId"] == "C001");
            Assert.Contains(received, m => (string)m["body"]["customerId"] == "C002");
        }

        [Fact]
        public void OutboundSwitchesFullLoadingOffWhenNothingIsPending()
        {
            // Once nothing is pending, the program rewrites settings.json with EnabledFullLoading
            // off while keeping the Application section.
            var settings = ConnectorRun.Until(() => JObject.Parse(File.ReadAllText(Path.Combine(run.Folder, "settings.json"))),
                s => !(bool)s["Engines"][0]["EnabledFullLoading"]);
            Assert.False((bool)settings["Engines"][0]["EnabledFullLoading"]);
            Assert.Equal(81, (int)settings["Application"][0]["Empresa"]);
        }

        [Fact]
        public void RequestStoresTheMessagesOfTheSubscribedQueueInMongo()
        {
            // The stored inbound item keeps the bus messageId and the topic as Entity.
            var messageId = run.PublishFromPartner("C900");
            var item = ConnectorRun.Until(() => run.Items((int)MessageDirection.Inbound).FirstOrDefault(i => Id(i) == "C900"), i => i != null);
            Assert.Equal(messageId, item["MessageId"].AsString);
            Assert.Equal("customer", item["Entity"].AsString);
        }

        [Fact]
        public void InboundPostsTheReceivedRecordsToApolloAndAcksThem()
        {
            // Processing must post the customer to the back end, mark the item Delivered and ack
            // it, which empties the connector's queue.
            run.PublishFromPartner("C901");
            var posted = ConnectorRun.Until(() => run.Apollo.Records.Get("postDadosCliente", 81, 1), l => l.Any(r => (string)r["customerId"] == "C901"));
            Assert.Contains(posted, r => (string)r["customerId"] == "C901");
            var item = ConnectorRun.Until(() => run.Items((int)MessageDirection.Inbound).Single(i => Id(i) == "C901"), i => i["Status"] == (int)MessageStatus.Delivered);
            Assert.Equal((int)MessageStatus.Delivered, item["Status"].AsInt32);
            Assert.Equal(0, (int)ConnectorRun.Until(() => run.ConnectorQueue(), q => (int)q["approximateNumberOfMessages"] == 0)["approximateNumberOfMessages"]);
        }

        [Fact]
        public void InboundPostsTheWholeMessageOfAModelWhoseClassNamesNoFieldsFromTheQueueTheHealthCheckReports()
        {
            // The bus topic is "order-cancellation" while the scheduler model is
            // orderCancellation. Both the posted reason and the item quantity must arrive, so the
            // whole body is sent on.
            ConnectorRun.Until(() => run.ConnectorQueue("order-cancellation"), q => q != null);
            run.BusCall(HttpMethod.Post, $"/topics/order-cancellation/applications/{ConnectorRun.Partner}/publish", new { orderId = "P900", reason = "desistencia", items = new[] { new { skuId = "S1", quantity = 2 } } });
            var posted = ConnectorRun.Until(() => run.Apollo.Records.Get("postCancelarPedido", 81, 1), l => l.Any(r => (string)r["orderId"] == "P900")).Single(r => (string)r["orderId"] == "P900");
            Assert.Equal("desistencia", (string)posted["reason"]);
            Assert.Equal(2, (int)posted["items"][0]["quantity"]);
            Assert.Equal(0, (int)ConnectorRun.Until(() => run.ConnectorQueue("order-cancellation"), q => (int)q["approximateNumberOfMessages"] == 0)["approximateNumberOfMessages"]);
        }

        [Fact]
        public void InboundPostsAWholeOrderWithItsCustomerPaymentsAndSkuDimensionsAsThePartnerSentThem()
        {
            // The order carries nested customer, payments and sku dimensions. Both the posted
            // record and the stored Content must keep them as sent.
            ConnectorRun.Until(() => run.ConnectorQueue("order"), q => q != null);
            var dimension = new { unit = "cm", value = 5 };
            run.BusCall(HttpMethod.Post, $"/topics/order/applications/{ConnectorRun.Partner}/publish", new
            {
                orderId = "P7001", brandid = "1", companyid = "1", channelType = "ECOMMERCE", pointOfSaleId = "1", status = "NEW", paymentStatus = "COMPLETE",
                placedAt = "2026-12-12T10:00:00Z", discount = 0, total = 100,
                customer = new { customerId = "C002", type = "PERSON", firstName = "Bruno", lastName = "Lima", email = "bruno@example.com" },
                billingAddress = new { addressId = "A1", addressLine1 = "Rua A, 10", city = "Curitiba", contactName = "Bruno Lima", state = "PR", zipCode = "80000-000" },
                items = new[] { new { discount = 0, giftPackage = false, giftProduct = false, price = 100, quantity = 1, subTotal = 100,
                    sku = new { sku = "SKU-1", skuId = "1", height = dimension, length = dimension, width = dimension, weight = new { unit = "kg", value = 1 } } } },
                fulfillments = new[] { new { fulfillmentId = "F1", locationId = "L1", status = "PENDING", type = "SHIPMENT", items = new[] { new { skuId = "1", quantity = 1, name = "Item" } } } },
                payments = new[] { new { paymentId = "PAY7001-1", paymentType = "CREDITCARD", currency = "BRL", status = "PAID" } }
            });

            var posted = ConnectorRun.Until(() => run.Apollo.Records.Get("postDadosPedido", 81, 1), l => l.Any(r => (string)r["orderId"] == "P7001")).Single(r => (string)r["orderId"] == "P7001");
            var stored = JObject.Parse(ConnectorRun.Until(() => run.Items((int)MessageDirection.Inbound).SingleOrDefault(i => Id(i) == "P7001"), i => i != null)["Content"].AsString);
            foreach (var order in new[] { JObject.Parse(posted.ToJsonString()), stored })
            {
                Assert.Equal("Bruno", (string)order["customer"]["firstName"]);
                Assert.Equal("PAY7001-1", (string)order["payments"][0]["paymentId"]);
                Assert.Equal("cm", (string)order["items"][0]["sku"]["height"]["unit"]);
                Assert.Equal(1, (int)order["items"][0]["sku"]["weight"]["value"]);
            }
            Assert.Equal(0, (int)ConnectorRun.Until(() => run.ConnectorQueue("order"), q => (int)q["approximateNumberOfMessages"] == 0)["approximateNumberOfMessages"]);
        }

        [Fact]
        public void HealthCheckWritesTheStateOfEachAccessAndTheJobTimes()
        {
            // The polling waits until the monitor lists queue access and a planned inbound run, so
            // the checks below do not read a half-filled file.
            var monitor = ConnectorRun.Until(run.Monitor, m => m != null && m["tasks"]["acessQueuesIO"].Any() && (DateTime)m["tasks"]["messageModel"][0]["In"]["Next"] > DateTime.MinValue);
            var tasks = monitor["tasks"];
            Assert.True((bool)tasks["writeFile"] && (bool)tasks["acessDbConnector"] && (bool)tasks["acessTrackingProvider"] && (bool)tasks["acessIO"]);
            Assert.Contains(tasks["acessQueuesIO"], q => (bool)q["isOK"]);
            var model = tasks["messageModel"].Single(m => (string)m["name"] == "customer");
            Assert.True((bool)model["In"]["Active"] && (bool)model["Out"]["Active"]);
            // Out.Next must be at most a minute old or in the future, since the outbound job keeps
            // being rescheduled.
            Assert.True((DateTime)model["Out"]["Next"] > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public void StartUpPutsDeliveringBackToRetryMakesTheTtlIndexesAndRemovesOldLogs()
        {
            // At startup, S1 moves from Delivering to DeliveryRetry, the integration collection
            // gets a TTL index of 24 hours (86400 seconds), and only the log older than the age
            // limit is removed.
            var stuck = ConnectorRun.Until(() => run.Items((int)MessageDirection.Inbound).Single(i => Id(i) == "S1"), i => i["Status"] == (int)MessageStatus.DeliveryRetry);
            Assert.Equal((int)MessageStatus.DeliveryRetry, stuck["Status"].AsInt32);
            var ttl = run.Collection("BeltaroIntegration").Indexes.List().ToList().Single(i => i.Contains("expireAfterSeconds"));
            Assert.Equal(24 * 3600, ttl["expireAfterSeconds"].ToDouble());
            Assert.False(File.Exists(run.OldLog));
            Assert.True(File.Exists(run.FreshLog));
        }
    }

    /// <summary>
    /// A do-nothing job with the two properties the controller fills, so Init can be checked
    /// without real work running.
    /// </summary>
    public class NamedJob : FluentScheduler.IJob
    {
        public Engine engine { get; set; }
        public Schedulers Scheduler { get; set; }
        public void Execute() { }
    }

    [Collection("Connector program")]
    public class SchedulerControllerTests
    {
        [Fact]
        public void InitSchedulesTheJobsOfTheActiveSchedulersUnderTheirNamesAndStopRemovesThem()
        {
            // An interval of 3600 seconds keeps the jobs from firing again while the test runs.
            Schedulers Model(CanonicalModel model, bool active, bool inbound, bool outbound) => new Schedulers { CanonicalModel = model, Active = active,
                Services = new Services { Inbound = inbound, Outbound = outbound }, IntervalToRun = new IntervalToRun { In = 3600, Out = 3600, Delivery = 3600 } };
            var engine = new Engine { Empresa = 83, Revenda = 2, Plugin = new Plugin { Schedulers = new[] {
                Model(CanonicalModel.customer, true, false, true), Model(CanonicalModel.order, true, true, false), Model(CanonicalModel.sku, false, true, true) } } };
            var made = new List<NamedJob>();
            var controller = new SchedulerController(direction => { var job = new NamedJob(); made.Add(job); return job; }, new List<Engine> { engine });

            controller.Init();
            var names = FluentScheduler.JobManager.AllSchedules.Select(s => s.Name).Where(n => n.Contains("_83_2 - ")).OrderBy(n => n);
            // The active customer scheduler, outbound only, gets changetracking and
            // outboundmessage. The active order scheduler, inbound only, gets inboundmessage and
            // requestmessage. The inactive sku scheduler gets none. The names follow
            // "{kind}_{Empresa}_{Revenda} - {model}".
            Assert.Equal(new[] { "changetracking_83_2 - customer", "inboundmessage_83_2 - order", "outboundmessage_83_2 - customer", "requestmessage_83_2 - order" }, names);
            Assert.All(made, job => Assert.Same(engine, job.engine));

            // The health check keeps a job's last run while the job has not fired again.
            var initialize = new Initialize(Fake<IBusinessService>.Create().Object, new List<Engine> { engine }, null, null, Fake<ISDKLogger>.Create().Object, null, controller);
            // Waits until the first run of the changetracking job is past and its next run lies an
            // hour ahead.
            ConnectorRun.Until(() => FluentScheduler.JobManager.AllSchedules.Single(s => s.Name == "changetracking_83_2 - customer").NextRun, n => n > DateTime.Now.AddMinutes(1));
            string file = Path.Combine(Environment.CurrentDirectory, "service-monitor_83_2.json");
            File.Delete(file);
            initialize.Verify(83, 2);
            var stored = JObject.Parse(File.ReadAllText(file));
            // A value planted as Out.Next must show as Out.Last after two further checks, although
            // the job has not fired in between.
            stored["tasks"]["messageModel"][0]["Out"]["Next"] = new DateTime(2026, 12, 1, 10, 0, 0);
            File.WriteAllText(file, stored.ToString());
            initialize.Verify(83, 2);
            initialize.Verify(83, 2);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), (DateTime)JObject.Parse(File.ReadAllText(file))["tasks"]["messageModel"][0]["Out"]["Last"]);

            // Stop must remove every schedule of this engine, whose names contain "_83_2 - ".
            controller.Stop();
            Assert.DoesNotContain(FluentScheduler.JobManager.AllSchedules, s => s.Name.Contains("_83_2 - "));
        }

        [Fact]
        public void AFullLoadingChangeTrackingThatFailedRunsAgainOnALaterTick()
        {
            var customer = new Schedulers { CanonicalModel = CanonicalModel.customer, Active = true, FullLoading = true, Services = new Services(), IntervalToRun = new IntervalToRun() };
            var engine = new Engine { Empresa = 84, Revenda = 1, IntegrationType = "linxecommerce", EnabledFullLoading = true, Plugin = new Plugin { Schedulers = new[] { customer } } };
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "settings.json"), Newtonsoft.Json.JsonConvert.SerializeObject(new { Engines = new[] { engine } }));
            var business = Fake<IBusinessService>.Create();
            // Every BeginProcess call fails. A failed full load must be tried again on a later
            // Execute rather than counted as done.
            business.Fake.On("BeginProcess", args => System.Threading.Tasks.Task.FromException(new ApplicationException("Apollo down")));
            var job = new MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers.ChangeTracking(null, Fake<ISDKLogger>.Create().Object, business.Object, null) { engine = engine, Scheduler = customer };

            // A tick may start its task before the count sees the call, so a third run can be counted.
            var runs = ConnectorRun.Until(() => { job.Execute(); return business.Fake.CallsTo("BeginProcess").Count(); }, n => n >= 2, 10);
            Assert.True(runs >= 2, $"{runs} runs");
        }

        [Fact]
        public void RequestAndInboundRunsEndOnlyWhenTheirWorkEnds()
        {
            var order = new Schedulers { CanonicalModel = CanonicalModel.order, Active = true, Threads = 1, Services = new Services(), IntervalToRun = new IntervalToRun() };
            var engine = new Engine { Empresa = 85, Revenda = 1, IntegrationType = "linxecommerce", Plugin = new Plugin { Schedulers = new[] { order } } };
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "settings.json"), Newtonsoft.Json.JsonConvert.SerializeObject(new { Engines = new[] { engine } }));
            var helpers = new List<MelbeVio.ServiceBus.SDK.Engine.Http.MelbeVioHelper> { new MelbeVio.ServiceBus.SDK.Engine.Http.MelbeVioHelper(engine) };
            var work = new System.Threading.Tasks.TaskCompletionSource();
            var business = Fake<IBusinessService>.Create();
            // BeginProcess returns the pending task of the current TaskCompletionSource. The
            // lambda reads the variable work, so it picks up the fresh source set for each job.
            business.Fake.On("BeginProcess", args => work.Task);
            var logger = Fake<ISDKLogger>.Create().Object;
            foreach (FluentScheduler.IJob job in new FluentScheduler.IJob[] {
                new MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers.RequestMessage(helpers, logger, null, business.Object) { engine = engine, Scheduler = order },
                new MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers.InboundMessage(helpers, logger, business.Object, null) { engine = engine, Scheduler = order } })
            {
                work = new System.Threading.Tasks.TaskCompletionSource();
                var run = System.Threading.Tasks.Task.Run(job.Execute);
                // Execute must still be blocked after 500 ms while the work is pending, and must
                // return within 5 s once it completes.
                Assert.False(run.Wait(500));
                work.SetResult();
                Assert.True(run.Wait(5000));
            }
        }

        [Fact]
        public void ARequestRunRethrowsItsWorkersErrorsAndKeepsRunningWhenSettingsLoseItsCompany()
        {
            var order = new Schedulers { CanonicalModel = CanonicalModel.order, Active = true, Threads = 1, Services = new Services(), IntervalToRun = new IntervalToRun() };
            Engine Store(int empresa) => new Engine { Empresa = empresa, Revenda = 1, IntegrationType = "linxecommerce", Plugin = new Plugin { Schedulers = new[] { order } } };
            var engine = Store(86);
            string settings = Path.Combine(AppContext.BaseDirectory, "settings.json");
            File.WriteAllText(settings, Newtonsoft.Json.JsonConvert.SerializeObject(new { Engines = new[] { engine } }));
            Exception failure = new ApplicationException("bus down");
            var business = Fake<IBusinessService>.Create();
            business.Fake.On("BeginProcess", args => failure == null ? System.Threading.Tasks.Task.CompletedTask : System.Threading.Tasks.Task.FromException(failure));
            var job = new MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers.RequestMessage(new List<MelbeVio.ServiceBus.SDK.Engine.Http.MelbeVioHelper> {
                new MelbeVio.ServiceBus.SDK.Engine.Http.MelbeVioHelper(engine) }, Fake<ISDKLogger>.Create().Object, null, business.Object) { engine = engine, Scheduler = order };

            // The fake's exception comes out of Execute wrapped in exactly one AggregateException.
            Assert.Same(failure, Assert.Throws<AggregateException>(job.Execute).InnerExceptions.Single());

            failure = null;
            // The settings now list company 87 instead of 86. Both Execute calls must still reach
            // BeginProcess, for 3 calls in all.
            File.WriteAllText(settings, Newtonsoft.Json.JsonConvert.SerializeObject(new { Engines = new[] { Store(87) } }));
            job.Execute();
            job.Execute();
            Assert.Equal(3, business.Fake.CallsTo("BeginProcess").Count());
        }
    }
}

