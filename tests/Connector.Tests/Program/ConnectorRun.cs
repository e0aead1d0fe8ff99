/*
 * Starts an in-process MongoDB server, a service-bus server and an Apollo API server, writes the
 * connector's settings files for them, then starts the connector program through Program.Init. The
 * constructor's order matters: the servers start first because their ports and URLs go into the
 * settings, and the optional beforeStart callback runs after the files are written but before
 * Init, so its seeded data is in place before any job runs. Helpers read the connector's MongoDB
 * database and monitor file, and call the bus. Until polls a value while the connector's
 * one-second jobs work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using FluentScheduler;
using MongoDB.Bson;
using MongoDB.Driver;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using ConnectorProgram = MelbeVio.ServiceBus.Plugin.Apollo.Service.Program;

namespace Connector.Tests.ProgramJobs
{
    /// <summary>
    /// The connector as its start builds it (Program.Init), against the three stand-ins started
    /// in-process on free ports; one engine, one customer scheduler sending and receiving, every
    /// job each second. The bus grants the connector the partner's customer, order and
    /// order-cancellation topics. Settings go where the program reads them (the test's output folder).
    /// </summary>
    public class ConnectorRun : IDisposable
    {
        /// <summary>
        /// App is the connector's ApplicationId and the owner of each bus grant; Partner is its
        /// SourceApplicationId and the owner of the granted topics.
        /// </summary>
        public const string App = "conector-test", Partner = "ecommerce";
        public int Empresa { get; }
        public MongoServer.Server Mongo { get; } = new MongoServer.Server();
        public ServiceBusServer.BusServer Bus { get; }
        public ApolloServer.ApolloApi Apollo { get; }
        public IMongoDatabase Db { get; }
        public string Folder { get; } = AppContext.BaseDirectory;
        private readonly HttpClient http = new HttpClient();
        private string busToken;

        /// <summary>
        /// busPassword is the bus's real password, while the connector always logs in with "bus",
        /// so any other value makes the bus refuse it. apolloUp false points the client settings at
        /// port 9 instead of Apollo's URL.
        /// </summary>
        public ConnectorRun(int empresa, string busPassword, bool apolloUp, bool fullLoading, Action<ConnectorRun> beforeStart)
        {
            Empresa = empresa;
            Mongo.Start(0);
            // Each tuple grants App one topic owned by Partner: customer, order and
            // order-cancellation.
            Bus = ServiceBusServer.BusServer.Start("http://127.0.0.1:0", "bus", busPassword, (App, "customer", Partner), (App, "order", Partner), (App, "order-cancellation", Partner));
            // Apollo serves two customers, C001 and C002, from this file, for this Empresa and
            // Revenda 1 only.
            var records = Path.Combine(Folder, $"apollo-{empresa}.json");
            File.WriteAllText(records, JsonConvert.SerializeObject(new { stores = new[] { new { Empresa = empresa, Revenda = 1, records = new { getListClientes = new[] {
                Customer("C001", "2026-12-01T09:15:00Z"), Customer("C002", "2026-12-05T16:40:00Z") } } } } }));
            Apollo = ApolloServer.ApolloApi.Start("http://127.0.0.1:0", records, "apollo-secret", "apollo", "apollo");
            // directConnection=true makes the driver talk to this single server without looking
            // for a replica set. The database name matches the Database written into settings.json
            // below.
            Db = new MongoClient($"mongodb://127.0.0.1:{Mongo.Port}/?directConnection=true").GetDatabase("Conector" + empresa);

            File.WriteAllText(Path.Combine(Folder, "settings.json"), JsonConvert.SerializeObject(new { Engines = new[] { new {
                Empresa = empresa, Revenda = 1, ApplicationName = "ConectorTest", ConnectorName = "Apollo", Server = "127.0.0.1", ServerPort = Mongo.Port,
                Database = "Conector" + empresa, TtlIndexesExpirationHours = 24, HttpRequestTimeOut = 10, VisibilityTimeout = 2, ApplicationId = App,
                SourceApplicationId = Partner, PathAPI = Bus.Url.TrimEnd('/'), UserAPI = "bus", PasswordAPI = "bus", IntegrationType = "linxecommerce",
                EnabledFullLoading = fullLoading, VerifyJobTime = 1, VerifyCheckListJobTime = 1, StartConectorReapeterTime = 1, ActiveDeleteFileLogging = true,
                DayNotDeleteFileLogging = 30, PathDeleteFileLogging = "Logging", Plugin = new { Schedulers = new[] { new {
                    // KeyJson names the customerId field that Customer puts in each record.
                    // DeliveryAttempts = 3 is the limit the retry test waits for.
                    CanonicalModel = "customer", CanonicalModelVersion = "", RequestRecords = 10, TotalRecordsToDelivery = 10, Threads = 1,
                    IntervalToRun = new { In = 1, Out = 1, Delivery = 1 }, Active = true, KeyJson = "customerId",
                    Services = new { Inbound = true, Outbound = true, feedback = false }, LimitRegisterSend = -1, DeliveryRepeatTime = 1, DeliveryAttempts = 3 } } } } } }));
            // One client entry for Empresa and Revenda 1, whose Api block holds the Apollo
            // credentials and secret given to ApolloApi.Start.
            File.WriteAllText(Path.Combine(Folder, "settings-client.json"), JsonConvert.SerializeObject(new { Clients = new[] { new {
                ClientConfig = new { Empresa = empresa, Revenda = 1 },
                Api = new { BaseUrl = apolloUp ? Apollo.Url : "http://127.0.0.1:9/", User = "apollo", Pass = "apollo", Secret = "apollo-secret", HttpRequestTimeOut = 5 } } } }));

            // Runs before Init, so records seeded here exist before the first job run.
            beforeStart(this);
            // Init runs with Folder as the working directory, where the settings files were just
            // written.
            Environment.CurrentDirectory = Folder;
            ConnectorProgram.Init(new string[0]);
        }

        public static object Customer(string id, string updatedAt) => new { customerId = id, email = id + "@example.com", firstName = "Cliente", lastName = id,
            documentNumber = new { cpf = "12345678909" }, acceptsMarketing = true, createdAt = "2026-11-01T10:00:00Z", updatedAt };

        public IMongoCollection<BsonDocument> Collection(string name) => Db.GetCollection<BsonDocument>(name);

        /// <summary>
        /// Filters on Empresa as well as Direction, so only this run's engine rows are counted.
        /// </summary>
        public List<BsonDocument> Items(int direction) =>
            Collection("BeltaroIntegration").Find(new BsonDocument { { "Direction", direction }, { "Empresa", Empresa } }).ToList();

        /// <summary>
        /// Inserts a record with Attempt 0 and the given status, as if the connector had created
        /// it. The _id is a GUID in the legacy C# binary form, and Content is a Customer whose id
        /// is the correlation id.
        /// </summary>
        public void Seed(string model, int modelValue, int direction, int status, string correlationId) =>
            Collection("BeltaroIntegration").InsertOne(new BsonDocument { { "_id", new BsonBinaryData(Guid.NewGuid(), GuidRepresentation.CSharpLegacy) },
                { "Empresa", Empresa }, { "Revenda", 1 }, { "Entity", model }, { "CorrelationId", correlationId }, { "Model", modelValue }, { "Direction", direction },
                { "Status", status }, { "Type", 1 }, { "Attempt", 0 }, { "DateUtc", DateTime.UtcNow },
                { "Content", JsonConvert.SerializeObject(Customer(correlationId, "2026-12-10T10:00:00Z")) } });

        public JObject Monitor()
        {
            // The connector writes this file per Empresa and Revenda, and Revenda is always 1
            // here.
            var file = Path.Combine(Folder, $"service-monitor_{Empresa}_1.json");
            // Returns null while the file is missing, locked (IOException) or only partly written
            // (JsonException), so callers can keep polling with Until.
            try { return File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : null; } catch (IOException) { return null; } catch (JsonException) { return null; }
        }

        public JObject BusCall(HttpMethod method, string path, object body = null)
        {
            // The first call gets a token with the bus user and caches it. busToken is still null
            // during that request, so the token request goes out without an Authorization header.
            busToken ??= JObject.Parse(Send(HttpMethod.Post, "/token", new { username = "bus", password = "bus" }))["token"].ToString();
            return JObject.Parse(Send(method, path, body));
        }

        private string Send(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, Bus.Url.TrimEnd('/') + path);
            if (body != null) request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            if (busToken != null) request.Headers.Add("Authorization", "Bearer " + busToken);
            // Blocks on the response and returns its body as text whatever the status code, so a
            // refused call still reaches JObject.Parse.
            return http.Send(request).Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Reads until the condition holds or the time is up, and returns the last value read.
        /// </summary>
        public static T Until<T>(Func<T> read, Func<T, bool> done, int seconds = 30)
        {
            // The value is read once before the first check, so a zero timeout still returns a
            // fresh read. With the 30-second default and a condition that never holds, reads
            // repeat every 250 ms until the deadline, and the last one is returned.
            var end = DateTime.UtcNow.AddSeconds(seconds);
            T value = read();
            while (!done(value) && DateTime.UtcNow < end)
            {
                Thread.Sleep(250);
                value = read();
            }
            return value;
        }

        public void Dispose()
        {
            // JobManager is process-wide, so this removes every scheduled job. The pause that
            // follows comes before the servers those jobs call are stopped.
            JobManager.RemoveAllJobs();
            Thread.Sleep(1500);
            Apollo.Stop();
            Bus.Dispose();
            Mongo.Stop();
        }
    }

    /// <summary>
    /// Runs in this collection never overlap. JobManager, the working directory and Program.Init
    /// are shared by the whole process.
    /// </summary>
    [CollectionDefinition("Connector program", DisableParallelization = true)]
    public class ConnectorProgramCollection { }
}
