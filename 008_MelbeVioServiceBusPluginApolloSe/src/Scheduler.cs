using FluentScheduler;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Queue;
using MelbeVio.ServiceBus.SDK.Engine;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;
using System;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class Scheduler : Registry
    {
        private SDKLogger<Scheduler> Logger;
        public Scheduler(SDKLogger<Scheduler> logger, IOptions<ApolloConnectorConfiguration> configuration)
        {
            this.Logger = logger;

            // "Principal" is the name the JobManager log handlers print. ToRunNow runs it once at
            // initialization.
            Schedule(async () => await Run(configuration.Value)).WithName("Principal").ToRunNow();

            // Jobs should not overlap: a run is skipped while the previous one is still executing.
            NonReentrantAsDefault();
        }

        public async Task Run(ApolloConnectorConfiguration configuration)
        {
            await Task.CompletedTask;
        }
    }
}
