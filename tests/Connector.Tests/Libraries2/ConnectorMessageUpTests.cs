using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Plugin.Generics.Messages;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;
using Xunit;

namespace Connector.Tests.Libraries2
{
    public class ConnectorMessageUpTests : IDisposable
    {
        private readonly ServiceBusServer.BusServer bus = ServiceBusServer.BusServer.Start("http://127.0.0.1:0", "bus", "bus");

        public void Dispose() => bus.Stop();

        private Engine Engine(string application, string password) => new Engine
        {
            Empresa = 1, Revenda = 2, PathAPI = bus.Url.TrimEnd('/'), UserAPI = "bus", PasswordAPI = password, ApplicationId = application, SourceApplicationId = "erp",
            Plugin = new Plugin { Schedulers = new[] { new Schedulers { CanonicalModel = CanonicalModel.stock, CanonicalModelVersion = "" } } }
        };

        [Fact]
        public void RecordsArePublishedToTheirTopicAndARefusedOneIsRetried()
        {
            var shop = new MelbeVioHelper(Engine("shop", "bus"));
            string queue = shop.CheckConsumer("stock");
            var (integration, fake) = Fake<IBusIntegration>.Create();
            var engine = Engine("erp", "bus");
            var item = new BeltaroIntegration { Id = Guid.NewGuid(), Model = CanonicalModel.stock, Content = "{\"skuId\":\"S1\",\"availableQuantity\":\"7\"}" };

            int sent = new ConnectorMessageUp(new List<MelbeVioHelper> { new MelbeVioHelper(engine) }, new List<Engine> { engine }, null, null, integration).Send(new List<BeltaroIntegration> { item }, engine).Result;

            var message = Assert.Single(shop.GetMessageData(bus.Url.TrimEnd('/') + "/queues/" + queue + "/consume").Result.Messages);
            Assert.Equal((1, item.MessageId, MessageStatus.Delivered), (sent, message.MessageId, item.Status));
            Assert.Contains("\"availableQuantity\":\"7\"", Newtonsoft.Json.JsonConvert.SerializeObject(message.Body));
            Assert.Same(item, ((List<ResponseItem>)fake.CallsTo("ChangeStatus").Single()[0]).Single().Item);

            var refused = Engine("erp", "wrong");
            sent = new ConnectorMessageUp(new List<MelbeVioHelper> { new MelbeVioHelper(refused) }, new List<Engine> { refused }, null, null, integration).Send(new List<BeltaroIntegration> { item }, refused).Result;
            Assert.Equal((0, MessageStatus.DeliveryRetry, 1), (sent, item.Status, item.Attempt));
        }
    }
}
