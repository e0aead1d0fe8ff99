/*
 * Runs the connector for Empresa 82 with a bus that rejects its password and an Apollo address
 * that does not answer. Two Created outbound customer records are seeded before start. The tests
 * share that one run and poll its monitor file and MongoDB collections: health flags, bounded
 * delivery retries, and change tracking that logs an error without moving its version.
 * PasswordTests starts Init with a /PASS argument and looks for a console line that decrypts with
 * the program's key.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MongoDB.Bson;
using MongoDB.Driver;
using Xunit;
using ConnectorProgram = MelbeVio.ServiceBus.Plugin.Apollo.Service.Program;

namespace Connector.Tests.ProgramJobs
{
    /// <summary>
    /// The connector with Apollo unreachable and the bus refusing its user: two pending records
    /// wait to be published.
    /// </summary>
    public class FailingRun : ConnectorRun
    {
        public FailingRun() : base(82, "other", apolloUp: false, fullLoading: false, beforeStart: run =>
        {
            // Two outbound customer records, C101 and C102, wait to be published to the refusing
            // bus.
            run.Seed("customer", (int)CanonicalModel.customer, (int)MessageDirection.Outbound, (int)MessageStatus.Created, "C101");
            run.Seed("customer", (int)CanonicalModel.customer, (int)MessageDirection.Outbound, (int)MessageStatus.Created, "C102");
        })
        { }
    }

    [Collection("Connector program")]
    public class ProgramErrorTests : IClassFixture<FailingRun>
    {
        private readonly FailingRun run;

        public ProgramErrorTests(FailingRun run) => this.run = run;

        [Fact]
        public void HealthCheckReportsTheServersThatCannotBeReached()
        {
            var tasks = ConnectorRun.Until(run.Monitor, m => m != null)["tasks"];
            // Writing the file and reaching MongoDB still work, while the Apollo address and the
            // bus both fail.
            Assert.True((bool)tasks["writeFile"] && (bool)tasks["acessDbConnector"]);
            Assert.False((bool)tasks["acessTrackingProvider"]);
            Assert.False((bool)tasks["acessIO"]);
        }

        [Fact]
        public void OutboundRetriesARefusedPublishUntilTheAttemptsRunOut()
        {
            Func<BsonDocument[]> read = () => run.Items((int)MessageDirection.Outbound).ToArray();
            // Waits for every outbound record to reach Attempt 3, the DeliveryAttempts value in
            // the settings.
            var items = ConnectorRun.Until(read, l => l.All(i => i["Attempt"] == 3));
            Assert.All(items, i => Assert.Equal((int)MessageStatus.DeliveryRetry, i["Status"].AsInt32));
            // Waits longer than the one-second delivery interval and the two-second visibility
            // timeout, so any further attempt would show up as Attempt 4.
            Thread.Sleep(2500);
            Assert.All(read(), i => Assert.Equal(3, i["Attempt"].AsInt32));
        }

        [Fact]
        public void ChangeTrackingLogsTheErrorAndKeepsItsVersionWhenApolloIsDown()
        {
            var log = ConnectorRun.Until(() => run.Collection("BeltaroIntegrationLog").Find(new BsonDocument("Empresa", 82)).ToList(), l => l.Any());
            Assert.NotEmpty(log);
            var context = run.Collection("BeltaroChangeTrackingContext").Find(new BsonDocument("Empresa", 82)).FirstOrDefault();
            // The change-tracking context either was never written or still holds version 0, so
            // the next run asks Apollo from the start again.
            Assert.True(context == null || context["ChangeVersion"].AsInt64 == 0);
            // Only the two seeded records exist, because nothing was read from Apollo.
            Assert.Equal(2, run.Items((int)MessageDirection.Outbound).Count);
        }
    }

    [Collection("Connector program")]
    public class PasswordTests
    {
        [Fact]
        public void PassArgumentPrintsThePasswordEncryptedWithTheProgramKey()
        {
            var output = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(output);
            try
            {
                // Init runs on a background thread, so the test does not wait for it and the
                // thread does not keep the process alive. The expected plaintext is "secret", with
                // no space.
                new Thread(() => { try { ConnectorProgram.Init(new[] { "/PASS: sec ret" }); } catch (InvalidOperationException) { } }) { IsBackground = true }.Start();
                // Console output is split into lines and polled until one of them decrypts to the
                // expected text.
                var lines = ConnectorRun.Until(() => output.ToString().Split('\n'), l => l.Any(Decrypts));
                Assert.Contains(lines, Decrypts);
            }
            finally
            {
                // Console.Out is process-wide, so it is restored even when the assertion fails.
                Console.SetOut(previous);
            }
        }

        private static bool Decrypts(string line)
        {
            // Any line that is not a valid ciphertext throws, and that counts as no match.
            try { return Cryptography.DecryptString(line.Trim(), ConnectorProgram.CryptoKey) == "secret"; }
            catch (Exception) { return false; }
        }
    }
}
