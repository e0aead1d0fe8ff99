/*
 * Starts the web API through Program.Build on a port the system picks, with its own MongoDB server
 * and a fresh temp folder. The folder holds a copy of the connector build output and the
 * service-manager state. The constructor writes clientSettings.json with two schedulers before
 * building the host, because the host reads its settings at start, then logs in once as monitor
 * and keeps the token. Post, Get and Send return the status code with the parsed JSON body, State
 * reads a service's state file, Sc runs the sc tool, and Until polls a condition.
 */
using ConectorWebApi;
using FluentScheduler;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using MongoDB.Driver;
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using System.Threading;

namespace WebApi.Tests
{
    /// <summary>
    /// The web API as Program.Build starts it, on a free port, with the MongoDB stand-in, a
    /// connector folder (the files of the connector's build output) and a service-manager state
    /// folder of its own.
    /// </summary>
    public class WebApiHost : IDisposable
    {
        /// <summary>
        /// The build output path comes from a ConnectorOutput assembly metadata entry. Single
        /// throws unless exactly one such entry exists.
        /// </summary>
        public static readonly string ConnectorBuild = typeof(WebApiHost).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ConnectorOutput").Value;
        public const string ConnectorProgram = "MelbeVio.ServiceBus.Plugin.Apollo.Service.exe";
        /// <summary>
        /// A new folder for each fixture instance, so runs never share files; Dispose deletes it.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "webapi-tests-" + Guid.NewGuid().ToString("N"));
        public string Conector => Path.Combine(Folder, "conector");
        public readonly MongoServer.Server Mongo = new MongoServer.Server();
        /// <summary>
        /// "Conector" is the database named in the connector's settings.json and in the
        /// ConectorApollo scheduler.
        /// </summary>
        public IMongoDatabase Database => new MongoClient(MongoUrl).GetDatabase("Conector");
        public string MongoUrl => $"mongodb://127.0.0.1:{Mongo.Port}";
        readonly IHost host;
        readonly HttpClient http = new HttpClient();
        public Uri Address => http.BaseAddress;
        public string Token;

        public WebApiHost()
        {
            // MongoDB starts first because MongoUrl and the scheduler settings need its port.
            Mongo.Start(0);
            Directory.CreateDirectory(Conector);
            // State reads service files from this same services folder.
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_STATE", Path.Combine(Folder, "services"));
            foreach (var file in Directory.GetFiles(ConnectorBuild))
                File.Copy(file, Path.Combine(Conector, Path.GetFileName(file)));
            // Overwrites the copied settings.json with one engine for Empresa 1, Revenda 1 and
            // database Conector.
            File.WriteAllText(Path.Combine(Conector, "settings.json"), "{\"Engines\":[{\"Empresa\":1,\"Revenda\":1,\"Database\":\"Conector\"}]}");
            // Written to the test output folder before Program.Build. SemMongo, for Empresa 2, has
            // no path and no MongoDB settings.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "clientSettings.json"), JsonSerializer.Serialize(new
            {
                Plugin = new
                {
                    ApplicationName = "WebApiTests",
                    Schedulers = new object[]
                    {
                        Scheduler("ConectorApollo", 1, "Conector"),
                        new { ConectorApolloName = "SemMongo", Empresa = 2, Revenda = 1, Active = true, IntervalToRun = new { TimeIntervalMonitorService = 1 } }
                    }
                }
            }));
            // Port 0 lets the system choose a free port.
            host = Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            host.Start();
            // The real address is read back from the server, and /Api/v1/ is appended so every
            // route below is relative to it.
            http.BaseAddress = new Uri(host.Services.GetService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/Api/v1/");
            // Token is still null here, so this request carries no usable bearer token.
            Token = Post("GetToken", new { User = "monitor", passWord = "monitor" }).Item2.GetProperty("token").GetString();
        }

        /// <summary>
        /// A scheduler entry as clientSettings.json holds it, its window all of today, with the
        /// monitor jobs asked for.
        /// </summary>
        public object Scheduler(string name, int empresa, string database, bool service = false, bool mongo = false, bool window = false, int timeInterval = 60)
        {
            // All monitor jobs are off unless asked for. The window covers today's day of the week
            // from 00:00 to 23:59, so window checks pass when the test runs.
            return new
            {
                ConectorApolloName = name, ConectorApolloPath = Conector, Empresa = empresa, Revenda = 1, Active = true,
                ActiveMonitorService = service, ActiveMonitorMongo = mongo, ActiveMonitorServiceConector = window,
                IntervalToRun = new { TimeInterval = timeInterval, TimeIntervalMonitorMongoDB = 1, TimeIntervalMonitorService = 1 },
                MongoDbSettings = new { ConnectionString = MongoUrl, DatabaseName = database },
                MonitorServicesConectorWeek = new[] { new { DayOfTheWeek = DateTime.Now.DayOfWeek.ToString(), Start = "00:00", Stop = "23:59" } }
            };
        }

        /// <summary>
        /// A token given here replaces the fixture's Token for this one request.
        /// </summary>
        public (int, JsonElement) Post(string route, object body, string token = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, route) { Content = JsonContent.Create(body) };
            return Send(request, token);
        }

        public (int, JsonElement) Get(string route)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, route), Token);
        }

        (int, JsonElement) Send(HttpRequestMessage request, string token)
        {
            request.Headers.Authorization = new("Bearer", token ?? Token);
            var response = http.Send(request);
            string text = response.Content.ReadAsStringAsync().Result;
            // An empty body gives a default JsonElement, whose ValueKind is Undefined, in place of
            // a parse.
            return ((int)response.StatusCode, text.Length > 0 ? JsonDocument.Parse(text).RootElement : default);
        }

        /// <summary>
        /// The stand-in service manager's state of a service: Running, Stopped, or null if absent.
        /// </summary>
        public string State(string service, int line = 0)
        {
            string file = Path.Combine(Folder, "services", service + ".service");
            // line selects a line of the state file; ElementAt throws when the file has fewer
            // lines.
            return File.Exists(file) ? File.ReadLines(file).ElementAt(line) : null;
        }

        public void Sc(string args)
        {
            // Runs the sc executable from the test output folder and waits for it to exit.
            System.Diagnostics.Process.Start(Path.Combine(AppContext.BaseDirectory, "sc"), args).WaitForExit();
        }

        public static bool Until(Func<bool> condition)
        {
            // Checks up to 100 times at 100 ms (about 10 seconds), then evaluates the condition
            // once more and returns that result.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        public void Dispose()
        {
            // Removes the scheduled jobs before the host and MongoDB stop, then deletes the temp
            // folder and everything in it.
            JobManager.RemoveAllJobs();
            host.StopAsync().Wait();
            Mongo.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
