/*
 * A FluentScheduler job that logs a start message, passes its Scheduler to the monitor service's
 * VerifServiceMonitor, then logs an end message.
 */
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Log;
using FluentScheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;

namespace ConectorWebApi.Schedulers
{
    public class VerifServiceMonitor : IJob
    {
        public PluginMonitor AppSettings { get; set; }

        public SchedulersMonitor Scheduler { get; set; }

        readonly ISDKLogger Logger;
        private IServiceMonitorService serviceMonitorService { get; set; }
        public Logging logConfig { get; set; }

        public VerifServiceMonitor(ISDKLogger logger, Logging _logConfig, IServiceMonitorService _serviceMonitorService)
        {
            logConfig = _logConfig;
            Logger = logger;
            // AppSettings comes from the static Program.AppSettings rather than injection;
            // Scheduler is not set here and stays null until something assigns it.
            AppSettings = Program.AppSettings;
            serviceMonitorService = _serviceMonitorService;
        }


        public void Execute()
        {
            Logger.Log(LogLevel.Information, "Iniciando VerifServiceMonitor");
            // There is no try/catch here, so an exception from the service leaves Execute and the
            // end message is not logged.
            serviceMonitorService.VerifServiceMonitor(Scheduler);
            Logger.Log(LogLevel.Information, "Finalizando VerifServiceMonitor");
        }
    }
}
