/*
 * Acts as a FluentScheduler registry that schedules one Principal job to run at once. That job
 * registers the per-engine start-up, verification and checklist jobs with JobManager, then lets
 * SchedulerController set up the remaining jobs. Initialize and SchedulerController are shared
 * singletons, and the engine list comes from the container.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Model;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.SDK.Engine;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class Scheduler : Registry
    {
        private SDKLogger<Scheduler> Logger;
        private readonly Initialize Initialize;
        private readonly SchedulerController SchedulerController;
        private readonly List<Engine> Engines;

        public Scheduler(SDKLogger<Scheduler> logger, IOptions<ApolloConnectorConfiguration> configuration, Initialize initialize, SchedulerController schedulerController, List<Engine> engines)
        {
            this.Logger = logger;
            this.Initialize = initialize;
            this.SchedulerController = schedulerController;
            this.Engines = engines;

            Schedule(async () => await Run(configuration.Value)).WithName("Principal").ToRunNow();

            NonReentrantAsDefault();
        }

        /// <summary>
        /// Starts the connector. For each engine: the start-up work of Initialize.Init, repeated
        /// every StartConectorReapeterTime seconds until it succeeds; the partner checks every
        /// VerifyJobTime seconds; the checklist file every VerifyCheckListJobTime seconds. Then the
        /// SchedulerController schedules the jobs of the active schedulers.
        /// </summary>
        public async Task Run(ApolloConnectorConfiguration configuration)
        {
            foreach (var engine in Engines)
            {
                var start = $"startconector_{engine.Empresa}_{engine.Revenda}";
                // Job names are built from Empresa and Revenda, so engine 1/2 gives
                // startconector_1_2, verify_1_2 and checklist_1_2. The start job removes itself by
                // name only after Init returns. If Init throws, RemoveJob is not reached, the
                // error goes to the JobException handler, and the job runs again after
                // StartConectorReapeterTime seconds.
                JobManager.AddJob(() => { Initialize.Init(engine); JobManager.RemoveJob(start); }, s => s.WithName(start).ToRunNow().AndEvery(engine.StartConectorReapeterTime).Seconds());
                JobManager.AddJob(() => { Initialize.VerifyAccessTracking(engine); Initialize.VerifyAccessIO(engine); }, s => s.WithName($"verify_{engine.Empresa}_{engine.Revenda}").ToRunNow().AndEvery(engine.VerifyJobTime).Seconds());
                JobManager.AddJob(() => Initialize.Verify(engine.Empresa, engine.Revenda), s => s.WithName($"checklist_{engine.Empresa}_{engine.Revenda}").ToRunNow().AndEvery(engine.VerifyCheckListJobTime).Seconds());
            }

            SchedulerController.Init();
            await Task.CompletedTask;
        }
    }
}
