/*
 * Drives the connector's web API hosted by WebApiHost over HTTP and checks the answers: issuing
 * and validating JWT tokens, reading integration counts and change tracking from MongoDB,
 * answering only for configured schedulers, managing an installed service, adding and removing
 * FluentScheduler monitor jobs, and updating the connector folder from a downloaded zip. Post and
 * Get return the HTTP status code together with the parsed JSON body. One host serves every test
 * of the class. Several tests change the static state in Program.AppSettings.Schedulers and
 * JobManager, so they restore it in finally blocks.
 */
using ConectorWebApi;
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using Microsoft.IdentityModel.Tokens;
using MongoDB.Driver;
using System;
using System.IO;
using System.IO.Compression;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Text;
using Xunit;

namespace WebApi.Tests
{
    /// <summary>
    /// xUnit creates one WebApiHost for the whole class and runs the class's tests one at a time.
    /// </summary>
    public class WebApiTests : IClassFixture<WebApiHost>
    {
        readonly WebApiHost api;
        /// <summary>
        /// Request body for the default connector, with Empresa 1 and Revenda 1, reused by several
        /// tests.
        /// </summary>
        static readonly object Conector = new { ConectorApolloName = "ConectorApollo", Empresa = 1, Revenda = 1 };

        public WebApiTests(WebApiHost host)
        {
            api = host;
        }

        [Fact]
        public void GetToken_ServesAConfiguredUser_AndRefusesAWrongPassword()
        {
            var (_, good) = api.Post("GetToken", new { User = "monitor", passWord = "monitor" });
            Assert.True(good.GetProperty("authenticated").GetBoolean());
            Assert.Equal("ConectorApollo", good.GetProperty("conector").GetString());
            // The token just issued is accepted on a protected route.
            Assert.Equal(200, api.Post("GetServiceInstalled", new { ConectorApolloName = "x" }, good.GetProperty("token").GetString()).Item1);

            var (_, bad) = api.Post("GetToken", new { User = "monitor", passWord = "other" });
            Assert.False(bad.GetProperty("authenticated").GetBoolean());
            // A refused login carries no token property at all.
            Assert.False(bad.TryGetProperty("token", out _));
            // A value that is not a JWT is refused with 401.
            Assert.Equal(401, api.Post("GetServiceInstalled", new { ConectorApolloName = "x" }, "none").Item1);
        }

        /// <summary>
        /// The rows are a token that expired 60 seconds ago, a live token for another audience, and
        /// a live token for the expected audience, which is the only one accepted.
        /// </summary>
        [Theory]
        [InlineData("ConectorWebApi", -120, -60, 401)]
        [InlineData("OtherAudience", -60, 3600, 401)]
        [InlineData("ConectorWebApi", -60, 3600, 200)]
        public void Tokens_OutsideTheirLifetimeOrForAnotherAudience_AreRefused(string audience, int from, int to, int status)
        {
            var handler = new JwtSecurityTokenHandler();
            // Signed with the API's own secret and issuer, so only the lifetime and the audience
            // differ between cases.
            var token = handler.WriteToken(handler.CreateToken(new SecurityTokenDescriptor
            {
                Issuer = "ConectorWebApi",
                Audience = audience,
                NotBefore = DateTime.UtcNow.AddSeconds(from),
                Expires = DateTime.UtcNow.AddSeconds(to),
                IssuedAt = DateTime.UtcNow.AddSeconds(from),
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.ASCII.GetBytes(Program.TokenConfig.Secret)), SecurityAlgorithms.HmacSha256)
            }));
            Assert.Equal(status, api.Post("GetServiceInstalled", new { ConectorApolloName = "x" }, token).Item1);
        }

        [Fact]
        public void BeltaroIntegration_CountsByModelAndStatus_AndReadsTracking()
        {
            // Four rows for Empresa 1 and Revenda 1: one stock Delivered, two stock Created and
            // one price Created.
            api.Database.GetCollection<BeltaroIntegration>("BeltaroIntegration").InsertMany(Enumerable.Range(0, 4).Select(i => new BeltaroIntegration
            {
                Id = Guid.NewGuid(), Empresa = 1, Revenda = 1, Entity = i < 3 ? "stock" : "price", Model = i < 3 ? CanonicalModel.stock : CanonicalModel.price,
                Status = i == 0 ? MessageStatus.Delivered : MessageStatus.Created
            }));
            api.Database.GetCollection<BeltaroChangeTrackingContext>("BeltaroChangeTrackingContext").InsertOne(new BeltaroChangeTrackingContext { Id = Guid.NewGuid(), Model = CanonicalModel.stock, Empresa = 1, Revenda = 1, ChangeVersion = 7 });

            foreach (var route in new[] { "GetBeltaroIntegrationStatus", "GetBeltaroIntegrationCount" })
            {
                // The name is sent in lower case and still matches the configured connector.
                var (_, status) = api.Post(route, new { ConectorApolloName = "conectorapollo", Empresa = 1, Revenda = 1 });
                // Both routes group by entity and status, giving a count of 2 for the two Created
                // stock rows.
                Assert.Equal(new[] { "price created 1", "stock created 2", "stock delivered 1" }, status.EnumerateArray()
                    .Select(x => $"{x.GetProperty("entity")} {x.GetProperty("status")} {x.GetProperty("quantidade")}").OrderBy(x => x));
            }

            var (_, tracking) = api.Post("GetBeltaroIntegrationChangeTracking", Conector);
            Assert.Equal(7, tracking.EnumerateArray().Single().GetProperty("changeVersion").GetInt64());
        }

        [Fact]
        public void AnotherCompanysData_IsNotServedToThisClientsToken()
        {
            // A second connector, Empresa 5, that reads database B, which gets a tracking row of
            // its own.
            var scheduler = new ConectorWebApi.Entity.Model.SchedulersMonitor { ConectorApolloName = "ConectorB", ConectorApolloPath = api.Conector, Empresa = 5, Revenda = 1,
                MongoDbSettings = new ConectorWebApi.Entity.Model.MongoDbSettings { ConnectionString = api.MongoUrl, DatabaseName = "B" } };
            new MongoClient(api.MongoUrl).GetDatabase("B").GetCollection<BeltaroChangeTrackingContext>("BeltaroChangeTrackingContext")
                .InsertOne(new BeltaroChangeTrackingContext { Id = Guid.NewGuid(), Model = CanonicalModel.stock, Empresa = 5, Revenda = 1, ChangeVersion = 3 });
            // Added to the shared static list, so the finally block removes it again for the other
            // tests.
            Program.AppSettings.Schedulers.Add(scheduler);
            try
            {
                var other = new { ConectorApolloName = "ConectorB", Empresa = 5, Revenda = 1 };
                // Both answers are empty although ConectorB is configured and its database holds a
                // row.
                Assert.Equal(0, api.Post("GetBeltaroIntegrationChangeTracking", other).Item2.GetArrayLength());
                // 204 is No Content.
                Assert.Equal(204, api.Post("GetConfigJsonConector", other).Item1);
            }
            finally
            {
                Program.AppSettings.Schedulers.Remove(scheduler);
            }
        }

        [Fact]
        public void WithoutAMatchingScheduler_OrItsMongoDbSettings_TheAnswersAreEmpty()
        {
            // Empresa 9 matches no scheduler, and SemMongo names one without MongoDB settings.
            var other = new { ConectorApolloName = "ConectorApollo", Empresa = 9, Revenda = 1, Canonical = 15 };
            var noMongo = new { ConectorApolloName = "SemMongo", Empresa = 2, Revenda = 1, Canonical = 15 };
            foreach (var route in new[] { "GetBeltaroIntegration", "GetBeltaroIntegrationStatus", "GetBeltaroIntegrationChangeTracking" })
            {
                // Each route answers with an empty array in both cases rather than an error.
                Assert.Equal(0, api.Post(route, other).Item2.GetArrayLength());
                Assert.Equal(0, api.Post(route, noMongo).Item2.GetArrayLength());
            }
            Assert.Null(api.Post("GetServiceMonitor", other).Item2.GetProperty("serviceName").GetString());
            // SystemUpdate answers with an empty object.
            Assert.Equal("{}", api.Post("SystemUpdate", other).Item2.GetRawText());
        }

        [Fact]
        public void TheConnectorsSettings_AreRead()
        {
            // The first engine in the connector folder's settings reads the database "Conector".
            Assert.Equal("Conector", api.Post("GetConfigJsonConector", Conector).Item2.GetProperty("engines")[0].GetProperty("database").GetString());
        }

        [Fact]
        public void AService_IsInstalledStartedStoppedAndRemoved_ThroughTheServiceManager()
        {
            var service = new { ConectorApolloName = "ServiceTest", ServiceName = "ServiceTest", FolderService = api.Conector };
            Assert.True(api.Post("SetInstallService", service).Item2.GetProperty("enabledInstall").GetBoolean());
            Assert.True(api.Post("GetServiceInstalled", service).Item2.GetBoolean());
            // Installed but not started, the status reads 1; once the service runs it reads 4.
            Assert.Equal(1, api.Post("GetVerifService", service).Item2.GetProperty("status").GetInt32());

            Assert.True(api.Post("SetStartService", service).Item2.GetBoolean());
            // The start is not immediate, so Until polls until the service reports that it is
            // running.
            Assert.True(WebApiHost.Until(() => api.Post("GetServiceRunning", service).Item2.GetBoolean()));
            Assert.Equal(4, api.Post("GetVerifService", service).Item2.GetProperty("status").GetInt32());

            Assert.True(api.Post("SetStopService", service).Item2.GetBoolean());
            Assert.True(WebApiHost.Until(() => api.State("ServiceTest") == "Stopped"));
            // Stopping a service that is already stopped answers false.
            Assert.False(api.Post("SetStopService", service).Item2.GetBoolean());

            Assert.True(api.Post("SetRemoveService", service).Item2.GetBoolean());
            Assert.False(api.Post("GetServiceInstalled", service).Item2.GetBoolean());
            // Once the service is removed, the status query fails with 500.
            Assert.Equal(500, api.Post("GetVerifService", service).Item1);
        }

        [Fact]
        public void MonitorJobs_AreAddedStoppedStartedAndRemoved_AndSchedulersSavedAndDropped()
        {
            try
            {
                // No monitor job exists yet, so starting the monitor fails.
                Assert.False(api.Get("GetStartJobMonitorService").Item2.GetBoolean());
                Assert.False(api.Post("SetStartMonitorService", new { }).Item2.GetBoolean());
                // Adds the monitor jobs; each is named from the scheduler's Empresa, Revenda and
                // name, as 2_1 with SemMongo shows.
                Assert.True(api.Post("SetAddVerifMonitorService", new { }).Item2.GetBoolean());
                Assert.Contains(JobManager.AllSchedules, s => s.Name == "[ VerifServiceMonitor - 2_1 - SemMongo ]");
                Assert.True(api.Get("GetStartJobMonitorService").Item2.GetBoolean());
                Assert.True(api.Post("SetStopMonitorService", new { }).Item2.GetBoolean());
                Assert.False(api.Get("GetStartJobMonitorService").Item2.GetBoolean());
                Assert.True(api.Post("SetStartMonitorService", new { }).Item2.GetBoolean());
                Assert.True(api.Post("SetRemoveVerifMonitorService", new { }).Item2.GetBoolean());
                // Removing the jobs clears every schedule.
                Assert.Empty(JobManager.AllSchedules);

                var added = new { lstSchedulers = new[] { api.Scheduler("ConectorB", 5, "B", mongo: true) } };
                var job = new { ConectorApolloName = "ConectorB", Empresa = 5, Revenda = 1 };
                // Adding a scheduler also writes it to clientSettings.json in the output folder
                // and creates a MongoDB check job for it.
                Assert.True(api.Post("SetAddConfigMonitorService", added).Item2.GetBoolean());
                Assert.True(api.Post("GetJobVerifMonitorMongoDB", job).Item2.GetBoolean());
                Assert.Contains("ConectorB", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "clientSettings.json")));
                // Removal drops both the job and the entry in the file.
                Assert.True(api.Post("SetRemoveConfigMonitorService", added).Item2.GetBoolean());
                Assert.False(api.Post("GetJobVerifMonitorMongoDB", job).Item2.GetBoolean());
                Assert.DoesNotContain("ConectorB", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "clientSettings.json")));
                // An empty list adds nothing and answers false.
                Assert.False(api.Post("SetAddConfigMonitorService", new { lstSchedulers = new object[0] }).Item2.GetBoolean());
            }
            finally
            {
                // Clears every job even after a failed assertion, so none keep running into the
                // next test.
                JobManager.RemoveAllJobs();
            }
        }

        [Fact]
        public void VerifServiceMonitor_StartsAStoppedConnector()
        {
            try
            {
                api.Sc($"install JobService {api.Conector}");
                var added = new { lstSchedulers = new[] { api.Scheduler("JobService", 6, "J", service: true) } };
                Assert.True(api.Post("SetAddConfigMonitorService", added).Item2.GetBoolean());
                // No start call is made; the monitor job added for JobService brings it to
                // Running.
                Assert.True(WebApiHost.Until(() => api.State("JobService") == "Running"));
                api.Post("SetRemoveConfigMonitorService", added);
            }
            finally
            {
                JobManager.RemoveAllJobs();
            }
        }

        [Fact]
        public void VerifServiceMonitorMongoDB_StartsMongoDB_AndRestartsAConnectorOnlyWhenTrackingIsLate()
        {
            try
            {
                var tracking = api.Database.Client.GetDatabase("M").GetCollection<BeltaroChangeTrackingContext>("BeltaroChangeTrackingContext");
                var id = Guid.NewGuid();
                // ChangeVersionStartDate is one hour ahead, so tracking does not count as late.
                tracking.InsertOne(new BeltaroChangeTrackingContext { Id = id, ChangeVersionStartDate = DateTime.UtcNow.AddHours(1) });
                api.Sc("install MongoDB mongod");
                api.Sc("install JobMongo conector");
                var added = new { lstSchedulers = new[] { api.Scheduler("JobMongo", 7, "M", mongo: true, timeInterval: 1) } };
                Assert.True(api.Post("SetAddConfigMonitorService", added).Item2.GetBoolean());
                // The job starts the MongoDB service.
                Assert.True(WebApiHost.Until(() => api.State("MongoDB") == "Running"));
                // After 1.5 seconds the connector is still stopped, since its tracking is not
                // late.
                System.Threading.Thread.Sleep(1500);
                Assert.Equal("Stopped", api.State("JobMongo"));

                // Moving the start a minute into the past makes tracking late, so a later check
                // restarts JobMongo.
                tracking.UpdateOne(x => x.Id == id, Builders<BeltaroChangeTrackingContext>.Update.Set(x => x.ChangeVersionStartDate, DateTime.UtcNow.AddMinutes(-1)));
                Assert.True(WebApiHost.Until(() => api.State("JobMongo") == "Running"));
                api.Post("SetRemoveConfigMonitorService", added);
            }
            finally
            {
                JobManager.RemoveAllJobs();
                api.Sc("remove MongoDB");
            }
        }

        [Fact]
        public void VerifServiceMonitorServiceConector_StartsInsideTheWeeklyWindow_AndStopsOutside()
        {
            try
            {
                api.Sc("install MongoDB mongod");
                api.Sc("install ConectorEcommerce conector");
                var added = new { lstSchedulers = new[] { api.Scheduler("JobWindow", 8, "W", window: true) } };
                Assert.True(api.Post("SetAddConfigMonitorService", added).Item2.GetBoolean());
                // Inside the default window both the database and the connector are started.
                Assert.True(WebApiHost.Until(() => api.State("MongoDB") == "Running" && api.State("ConectorEcommerce") == "Running"));

                // The job follows its own scheduler's window; a Stop before Start leaves none.
                var week = Program.AppSettings.Schedulers.Single(s => s.ConectorApolloName == "JobWindow").MonitorServicesConectorWeek.Single();
                (week.Start, week.Stop) = ("23:59", "00:00");
                Assert.True(WebApiHost.Until(() => api.State("MongoDB") == "Stopped" && api.State("ConectorEcommerce") == "Stopped"));
                (week.Start, week.Stop) = ("00:00", "23:59");
                // The window is put back before the scheduler is removed.
                api.Post("SetRemoveConfigMonitorService", added);
            }
            finally
            {
                JobManager.RemoveAllJobs();
                api.Sc("remove MongoDB");
            }
        }

        [Fact]
        public void SystemUpdate_BacksUpTheFolder_UnzipsTheRelease_AndReinstallsTheService()
        {
            string release = Path.Combine(api.Folder, "release.zip");
            // The release zip is built from the current connector folder and copied to where
            // SystemUpdate looks for a download.
            ZipFile.CreateFromDirectory(api.Conector, release);
            Directory.CreateDirectory(Path.Combine(api.Conector, "Updates", "Download"));
            string download = Path.Combine(api.Conector, "Updates", "Download", "ConectorApolloIxvaZa.zip");
            File.Copy(release, download);
            api.Post("SetInstallService", new { ConectorApolloName = "ConectorApollo", FolderService = api.Conector });
            // Written after the zip was made, so this file exists only in the old folder and shows
            // whether the folder was cleared.
            File.WriteAllText(Path.Combine(api.Conector, "old.txt"), "old");

            // 200 means the update completed.
            Assert.Equal(200, api.Post("SystemUpdate", Conector).Item1);

            Assert.True(File.Exists(Path.Combine(api.Conector, WebApiHost.ConnectorProgram)));
            // The service is registered to the program file in the connector folder.
            Assert.Equal(Path.Combine(api.Conector, WebApiHost.ConnectorProgram), api.State("ConectorApollo", 1));
            // The folder was emptied before the release was extracted.
            Assert.False(File.Exists(Path.Combine(api.Conector, "old.txt")));
            Assert.True(File.Exists(Path.Combine(api.Conector, "settings.json")));
            // Exactly one backup zip is written to Backup_1_1.
            string backup = Assert.Single(Directory.GetFiles(Path.Combine(api.Conector, "Updates", "Backups", "Backup_1_1")));
            // The backup holds old.txt but nothing under Updates, so the Updates folder is left
            // out of it.
            using (var zip = ZipFile.OpenRead(backup))
                Assert.Equal(new[] { "old.txt" }, zip.Entries.Select(e => e.FullName).Where(n => n == "old.txt" || n.StartsWith("Updates")));
            // One release copy is kept.
            Assert.Single(Directory.GetFiles(Path.Combine(api.Conector, "Updates", "Realeses", "Realese_1_1")));
            Assert.True(WebApiHost.Until(() => api.State("ConectorApollo") == "Running"));

            // A download that is not a zip fails the update, and it is not kept as a release.
            File.WriteAllText(download, "not a zip");
            Assert.Equal(500, api.Post("SystemUpdate", Conector).Item1);
            Assert.Single(Directory.GetFiles(Path.Combine(api.Conector, "Updates", "Realeses", "Realese_1_1")));
            // Restores the connector folder from the release, overwriting files, so later tests
            // find its files in place.
            ZipFile.ExtractToDirectory(release, api.Conector, true);
        }
    }
}
