/*
 * Runs ApolloService against a loopback HttpStub. The stub answers "auth" with a new token t1, t2
 * and so on, and remembers it in validToken. Any other request carrying a different token gets a
 * 401 errorInformation body. A body containing "bad" gets a 400 errorInformation body, and
 * everything else gets the current reply string. Tests change reply and validToken between calls
 * to steer the next answers. Afterwards they inspect the recorded requests through Bodies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Connector.Tests.Libraries
{
    public class ApolloServiceTests : IDisposable
    {
        /// <summary>
        /// The 401 body the stub returns for a stale token. The renewal test depends on the service
        /// reacting to it.
        /// </summary>
        private const string AuthError = "{\"errorInformation\":{\"version\":\"1.0\",\"errorCode\":\"401\",\"errorMessage\":\"Erro ao autenticar credenciais!\",\"technicalDescription\":\"token\"}}";
        private readonly HttpStub apollo;
        /// <summary>
        /// This is the last token issued. Setting it to any other value makes the next non-auth
        /// request fail with AuthError.
        /// </summary>
        private string validToken;
        /// <summary>
        /// Counts auth calls, and token names are built from it. For example, the second auth call
        /// returns "t2".
        /// </summary>
        private int tokens;
        private string reply = "{}";

        public ApolloServiceTests()
        {
            apollo = new HttpStub((path, token, body) =>
            {
                if (path == "auth")
                    return (200, "{\"token\":\"" + (validToken = "t" + ++tokens) + "\"}");
                if (token != validToken)
                    return (401, AuthError);
                // Only a body with the JSON string "bad", such as customerId "bad", gets the
                // error. The other records in the same Send still succeed.
                return (200, body.Contains("\"bad\"") ? "{\"errorInformation\":{\"version\":\"1.0\",\"errorCode\":\"400\",\"errorMessage\":\"CPF inválido\",\"technicalDescription\":\"bad\"}}" : reply);
            });
        }

        public void Dispose() => apollo.Dispose();

        /// <summary>
        /// Builds a one-client configuration pointing at the stub. With token false no GetToken
        /// call is made, so the first Send has to fetch a token itself.
        /// </summary>
        private (ApolloService Service, Engine Engine) Connect(int empresa, bool token = true)
        {
            var client = new ClientConfiguration
            {
                ClientConfig = new ClientConfig { Empresa = empresa, Revenda = 1, IntegrationType = "aleph" },
                Api = new ApiConfig { BaseUrl = apollo.Url, User = "u", Pass = "p", Secret = "s" }
            };
            var service = new ApolloService(new List<ClientConfiguration> { client }, new EnumTranslations());
            if (token) service.GetToken(1, empresa, 1);
            return (service, new Engine { Empresa = empresa, Revenda = 1, IntegrationType = "aleph" });
        }

        /// <summary>
        /// Filters by path before parsing, so the auth bodies are never parsed. It returns each
        /// matching body's Parametros object in arrival order.
        /// </summary>
        private List<JToken> Bodies(string path) => apollo.Requests.Where(r => r.Path == path).Select(r => JObject.Parse(r.Body)["Parametros"]).ToList();

        [Fact]
        public void AReadAsksForOnePageChangedAfterTheVersionAndTheTotalsCallForTheWholeDay()
        {
            var (service, engine) = Connect(11);
            reply = "{\"price\":[{\"skuId\":\"S1\",\"updatedAt\":\"2026-12-01T10:00:00.000Z\",\"registros\":2,\"paginas\":1},{\"skuId\":\"S2\",\"updatedAt\":\"2026-12-02T10:00:00.000Z\"}]}";
            var when = new DateTime(2026, 12, 5, 15, 30, 0);

            // Asks for page 2 of 50 priceKit records changed after 2026-12-05 15:30.
            DataResponse page = service.Get(CanonicalModel.priceKit, 2, 50, when.Ticks, engine).Result;
            DataResponse totals = service.GeApolloApiTotalRegistro(CanonicalModel.priceKit, 50, when.Ticks, engine).Result;
            service.Get(CanonicalModel.fulfillmentStatus, 0, 50, when.Ticks, engine).Wait();

            var read = Bodies("getPrecoProduto");
            // kits is true because the model is priceKit. Empresa, Revenda and IntegrationType
            // come from the Engine.
            Assert.Equal((11, 1, "aleph", 2, 50, true), ((int)read[0]["Empresa"], (int)read[0]["Revenda"], (string)read[0]["IntegrationType"], (int)read[0]["pageNumber"], (int)read[0]["pageSize"], (bool)read[0]["kits"]));
            Assert.Equal(when, (DateTime)read[0]["updatedAfter"]);
            // The totals call sends pageNumber -1 and cuts updatedAfter to the date, 2026-12-05
            // 00:00, so it counts the whole day.
            Assert.Equal((-1, when.Date), ((int)read[1]["pageNumber"], (DateTime)read[1]["updatedAfter"]));
            // The fulfillment status read sends this fixed list of statuses.
            Assert.Equal(new[] { "PICKING", "CHECKED", "INVOICED", "PICKUP_READY" }, Bodies("BuscarFulfillmentStatus")[0]["status"].Select(s => (string)s));

            Assert.Equal(2, page.Count);
            // MaxVersion is the newest updatedAt among the records: S2 at 2026-12-02 10:00 beats
            // S1 at 2026-12-01.
            Assert.Equal(new DateTime(2026, 12, 2, 10, 0, 0).Ticks, page.MaxVersion);
            // totals.Data[0] carries the paginas value of 1 from the first record of the reply.
            Assert.Equal(1, totals.Data[0].GetTotalRegistroResponse().paginas);
        }

        [Fact]
        public void AnErrorInformationReplyFailsTheReadAndOnlyTheRecordItAnswers()
        {
            var (service, engine) = Connect(12);
            var sent = new List<ItemResponse>();
            var failed = new List<ItemResponse>();
            var items = new List<ItemResponse>
            {
                new ItemResponse { Id = "1", Empresa = 12, Revenda = 1, JsonRequest = "{\"customerId\":\"C1\",\"email\":\"ana@example.com\"}" },
                new ItemResponse { Id = "2", Empresa = 12, Revenda = 1, JsonRequest = "{\"customerId\":\"bad\"}" }
            };

            // Both items are posted. The sent callback gets the one the API accepted and the
            // failed callback gets the one it rejected, while Count still reports both.
            var response = service.Send(items, CanonicalModel.customer, sent.AddRange, failed.AddRange, engine).Result;

            Assert.Equal(2, response.Count);
            Assert.Equal("1", Assert.Single(sent).Id);
            // The failed item's JsonResponse holds the stub's error body.
            Assert.Contains("CPF inválido", Assert.Single(failed).JsonResponse);
            var posted = Bodies("postDadosCliente").Single(b => (string)b["customer"]["customerId"] == "C1");
            Assert.Equal((12, "ana@example.com"), ((int)posted["Empresa"], (string)posted["customer"]["email"]));

            reply = "{\"errorInformation\":{\"errorMessage\":\"falhou\"}}";
            // An errorInformation reply on a read faults the task. Wait wraps the fault in an
            // AggregateException, so the message is read from InnerException.
            var error = Assert.ThrowsAny<Exception>(() => service.Get(CanonicalModel.price, 0, 10, 0, engine).Wait());
            Assert.Contains("falhou", error.InnerException.Message);
        }

        [Fact]
        public void AnExpiredTokenIsRenewedAndTheRequestSentAgain()
        {
            var (service, engine) = Connect(13);
            reply = "{\"price\":[]}";
            // t1 no longer matches, so the first read gets a 401. The service must fetch t2 and
            // resend.
            validToken = "expired";

            Assert.Equal(0, service.Get(CanonicalModel.price, 0, 10, 0, engine).Result.Count);
            // Two auth calls in all: t1 from Connect and t2 from the renewal. The last price
            // request carried t2.
            Assert.Equal(2, tokens);
            Assert.Equal("t2", apollo.Requests.Last(r => r.Path == "getPrecoProduto").Token);

            validToken = "expired";
            var sent = new List<ItemResponse>();
            service.Send(new List<ItemResponse> { new ItemResponse { Id = "1", Empresa = 13, Revenda = 1, JsonRequest = "{\"customerId\":\"C9\"}" } }, CanonicalModel.customer, sent.AddRange, _ => { }, engine).Wait();
            Assert.Single(sent);
            // Send renews the same way, which raises the count to 3.
            Assert.Equal(3, tokens);

            // A pair with no token yet gets one at its first send.
            var (fresh, freshEngine) = Connect(14, token: false);
            fresh.Send(new List<ItemResponse> { new ItemResponse { Id = "2", Empresa = 14, Revenda = 1, JsonRequest = "{\"customerId\":\"C10\"}" } }, CanonicalModel.customer, sent.AddRange, _ => { }, freshEngine).Wait();
            Assert.Equal("2", sent.Last().Id);
        }
    }
}
