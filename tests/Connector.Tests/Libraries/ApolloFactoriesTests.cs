/*
 * Checks the Apollo factories and the entity parsing built on them. ApiMethodFactory maps a
 * CanonicalModel to a pair of read and write method names, and an empty string means no method in
 * that direction. EntityFactory picks the entity class from the model and the Engine's integration
 * type. The last test parses one JSON reply into Stock records and checks record ids, field round
 * trips, the registros/paginas totals and the change version.
 */
using System;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.Aleph;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.E_Pecas;
using Xunit;

namespace Connector.Tests.Libraries
{
    public class ApolloFactoriesTests
    {
        /// <summary>
        /// The "ALEPH" row shows that the integration type matches regardless of case. The "other"
        /// and "linxecommerce" rows fall back to the plain entity. Kit models share their base
        /// model's Stock or Price entity.
        /// </summary>
        [Theory]
        [InlineData(CanonicalModel.stock, "aleph", "getListStock", "", typeof(StockAleph))]
        [InlineData(CanonicalModel.stockKit, "linxecommerce", "getListStock", "", typeof(Stock))]
        [InlineData(CanonicalModel.sku, "e-pecas", "getListSku", "", typeof(SkuEPecas))]
        [InlineData(CanonicalModel.product, "ALEPH", "getListProdutos", "", typeof(ProductAleph))]
        [InlineData(CanonicalModel.priceKit, "other", "getPrecoProduto", "", typeof(Price))]
        [InlineData(CanonicalModel.order, "e-pecas", "", "postDadosPedido", typeof(OrderEPecas))]
        [InlineData(CanonicalModel.fulfillmentStatus, "aleph", "BuscarFulfillmentStatus", "EnviarFulfillmentStatus", typeof(FulfillmentsStatusAleph))]
        [InlineData(CanonicalModel.orderPaymentStatus, "aleph", "getPagamentoPedido", "postPagamentoPedido", typeof(OrderPaymentStatus))]
        public void EachModelGoesThroughItsApolloMethodsAndEntity(CanonicalModel model, string integrationType, string read, string write, Type entity)
        {
            var methods = ApiMethodFactory.Get(model);
            // Item1 is the read method and Item2 the write method.
            Assert.Equal((read, write), (methods.Item1, methods.Item2));
            Assert.Equal(entity, EntityFactory.Get(model, new Engine { IntegrationType = integrationType }));
        }

        [Fact]
        public void AModelApolloDoesNotKnowHasNoMethodAndNoEntity()
        {
            // An unmapped model yields a null tuple from ApiMethodFactory, while EntityFactory
            // throws an exception of exactly the base Exception type.
            Assert.Null(ApiMethodFactory.Get(CanonicalModel.barcode));
            Assert.Throws<Exception>(() => EntityFactory.Get(CanonicalModel.barcode, new Engine { IntegrationType = "aleph" }));
        }

        [Fact]
        public void ARecordKeepsEveryFieldAndItsVersionStopsAtTodaysStart()
        {
            // Today's UTC time is written in the same ISO form as the stored updatedAt values, so
            // S2 counts as changed today.
            string today = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
            string json = "{\"stock\":[{\"skuId\":\"S1\",\"availableQuantity\":\"7\",\"updatedAt\":\"2026-12-03T07:00:00.000Z\",\"registros\":2,\"paginas\":1},"
                + "{\"skuId\":\"S2\",\"updatedAt\":\"" + today + "\"}]}";
            var stock = new Stock().ToObject(json, null).Cast<Stock>().ToArray();

            Assert.Equal(new[] { "S1", "S2" }, stock.Select(s => s.GetRecordId()));
            // availableQuantity is not a typed field, yet ToJson keeps it as the string "7".
            Assert.Equal("7", (string)Newtonsoft.Json.Linq.JObject.Parse(stock[0].ToJson())["availableQuantity"]);
            // The totals are read from the registros and paginas fields of the first record.
            Assert.Equal((2, 1), (stock[0].GetTotalRegistroResponse().registros, stock[0].GetTotalRegistroResponse().paginas));
            // S2's timestamp from today does not raise the result, which stays at the ticks of
            // S1's 2026-12-03 07:00 timestamp, taken as an unspecified-kind DateTime.
            Assert.Equal(new DateTime(2026, 12, 3, 7, 0, 0).Ticks, stock[0].GetMaxChangeVersion(stock));

            // The same records are parsed under the OrdersStatus key. Unlike Stock,
            // FulfillmentsStatus does count today's record, so its version is past today's UTC
            // midnight.
            var status = new FulfillmentsStatus().ToObject(json.Replace("\"stock\"", "\"OrdersStatus\""), null);
            Assert.True(status[0].GetMaxChangeVersion(status) > DateTime.UtcNow.Date.Ticks);
            // A reply whose top-level key is not the entity's key yields an empty list rather than
            // an error.
            Assert.Empty(new Stock().ToObject("{\"price\":[]}", null));
        }
    }
}
