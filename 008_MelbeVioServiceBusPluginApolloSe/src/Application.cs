/*
 * Starts the FluentScheduler job runtime with the injected Scheduler registry, and sends the
 * static JobManager start, end and error events to the SDK logger.
 */
using FluentScheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using System;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class Application
    {
        ISDKLogger Logger;
        private readonly Scheduler Scheduler;

        public Application(ISDKLogger logger, Scheduler scheduler)
        {
            this.Logger = logger;
            this.Scheduler = scheduler;
        }

        public void Run()
        {
            // The handlers are attached before JobManager.Initialize because jobs marked to run
            // now can start during that call, and their first events would otherwise go unlogged.
            JobManager.JobException += info => Logger.LogError($"Error occurred in job: {info.Name}", info.Exception, false);
            JobManager.JobStart += info => Logger.LogInformation(string.Format("Start job: {0}. Duration: {1}", info.Name, info.StartTime), false);
            JobManager.JobEnd += info => Logger.LogInformation(string.Format("End job: {0}. Duration: {1}. NextRun: {2}.", info.Name, info.Duration, info.NextRun), false);

            JobManager.Initialize(this.Scheduler);
        }
    }
}
