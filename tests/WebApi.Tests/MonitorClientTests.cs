/*
 * Tests the service monitor's ConectorWebApi client against the running web API fixture. The
 * client logs in with the monitor user, keeps its token in the static Client.token and reads
 * through the API what the connector left for Empresa 1 and Revenda 1. One test writes a check
 * list file into the connector folder and expects it back field for field. The other inserts queue
 * rows into MongoDB and expects them newest first in the monitor's own enums.
 */
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using Monitor_connector.Entities;
using MongoDB.Driver;
using Newtonsoft.Json;
using ServiceMonitor.Model;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Client = ServiceMonitor.API.ConectorWebApi;
using Data = MelbeVio.ServiceBus.Data.Model.Enumerator;

// Every fixture starts the web API, whose settings are static, so the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebApi.Tests
{
    /// <summary>
    /// The service monitor's own client (015's ConectorWebApi) against the running web API.
    /// </summary>
    public class MonitorClientTests : IClassFixture<WebApiHost>
    {
        readonly WebApiHost api;
        readonly ClientModel client;

        public MonitorClientTests(WebApiHost host)
        {
            api = host;
            // PathConectorWebApi is the fixture's address, which already ends in /Api/v1/. Path is
            // the connector folder that the web API's ConectorApollo scheduler points at.
            client = new ClientModel
            {
                Nome = "Loja", Empresa = 1, Revenda = 1, PathConectorWebApi = host.Address.ToString(),
                ConectorApollo = new ConectorApolloModel { Nome = "ConectorApollo", UserToken = "monitor", PassWordToken = "monitor", Path = api.Conector }
            };
            // Client.token is static and shared by every test, so each test starts without a token
            // and the first call must fetch one.
            Client.token = null;
        }

        [Fact]
        public async Task GetServiceMonitor_GetsATokenOnce_AndReadsTheCheckListTheConnectorWrote()
        {
            var written = new CheckList { ServiceName = "ConectorApollo", Date = "13/12/2026 10:00:00" };
            written.Tasks.WriteFile = true;
            written.Tasks.AcessTrackingProvider = true;
            written.Tasks.AcessQueuesIo.Add(new AcessQueuesIO { Name = "stock", IsOk = false, Error = "timeout" });
            var process = new Process { Active = true, Interval = 60, Last = new DateTime(2026, 12, 13, 10, 0, 0), Next = new DateTime(2026, 12, 13, 10, 1, 0) };
            written.Tasks.MessageModel.Add(new MessageModel { Name = "stock", In = process, Out = process, FeedBack = process, DeliveringIn = process, DeliveringOut = process });
            // The file name carries Empresa 1 and Revenda 1, the ones the client asks for.
            File.WriteAllText(Path.Combine(api.Conector, "service-monitor_1_1.json"), JsonConvert.SerializeObject(written));

            var read = await Client.GetServiceMonitor(client);
            var token = Client.token;
            Assert.True(token.authenticated);
            Assert.Equal("ConectorApollo", token.ConectorApolloName);
            // The two are compared as serialized JSON, so every field, including the nested
            // processes and queue errors, must come back unchanged.
            Assert.Equal(JsonConvert.SerializeObject(written), JsonConvert.SerializeObject(read));

            // A second call reuses the cached token object instead of logging in again.
            await Client.GetServiceMonitor(client);
            Assert.Same(token, Client.token);
        }

        [Fact]
        public async Task GetBeltaroIntegration_ListsAQueueNewestFirst_InTheMonitorsModel()
        {
            var now = DateTime.UtcNow;
            // p0 is the newest row and the only Error. p1 is a minute older, with ChangeVersion
            // "41" and Attempt 1. p2 is the oldest.
            api.Database.GetCollection<BeltaroIntegration>("BeltaroIntegration").InsertMany(Enumerable.Range(0, 3).Select(i => new BeltaroIntegration
            {
                Id = Guid.NewGuid(), Empresa = 1, Revenda = 1, Entity = "price", Model = Data.CanonicalModel.price, Direction = Data.MessageDirection.Outbound,
                Status = i == 0 ? Data.MessageStatus.Error : Data.MessageStatus.Delivered, CorrelationId = "p" + i, ChangeVersion = "4" + i, Attempt = i, DateUtc = now.AddMinutes(-i)
            }));

            // With 2 as the second argument, only the two newest of the three rows come back.
            var list = await Client.GetBeltaroIntegration((int)ServiceMonitor.Enum.CanonicalModel.price, 2, client);

            Assert.Equal(new[] { "p0", "p1" }, list.Select(x => x.CorrelationId));
            Assert.Equal(ServiceMonitor.Enum.CanonicalModel.price, list[0].Model);
            Assert.Equal(ServiceMonitor.Enum.MessageDirection.Outbound, list[0].Direction);
            Assert.Equal(ServiceMonitor.Enum.MessageStatus.Error, list[0].Status);
            // The string ChangeVersion and the Attempt count are carried over as they were stored.
            Assert.Equal(("41", 1), (list[1].ChangeVersion, list[1].Attempt));
        }
    }
}
