/*
 * A FluentScheduler job that makes sure the MongoDB service runs and then runs the monitor
 * service's MongoDB check. It asks the monitor service whether the service named MongoDB is
 * running, requests a start only when the answer is false, and then passes its Scheduler to
 * VerifServiceMonitorMongoDB. Each async call runs on the thread pool and is waited on, so Execute
 * returns only after every step ends. Any exception is caught and logged as an error.
 */
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Log;
using FluentScheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using System;
using System.Threading.Tasks;

namespace ConectorWebApi.Schedulers
{
    public class VerifServiceMonitorMongoDB : IJob
    {
        public PluginMonitor AppSettings { get; set; }

        public SchedulersMonitor Scheduler { get; set; }

        readonly ISDKLogger Logger;
        private IServiceMonitorService serviceMonitorService { get; set; }
        public Logging logConfig { get; set; }

        public VerifServiceMonitorMongoDB(ISDKLogger logger, Logging _logConfig, IServiceMonitorService _serviceMonitorService)
        {
            logConfig = _logConfig;
            Logger = logger;
            AppSettings = Program.AppSettings;
            serviceMonitorService = _serviceMonitorService;

        }

        public void Execute()
        {
            try
            {
                Logger.Log(LogLevel.Information, "Iniciando VerifServiceMonitorMongoDB");

                string ServiceNameMongoDB = "MongoDB";

                GetServiceRunningRequest request = new GetServiceRunningRequest()
                {
                    ServiceName = ServiceNameMongoDB
                };
                bool mongodbRun = false;

                // The lambda writes mongodbRun, and the value is read only after Wait returns, so
                // the check below sees the real result.
                Task.Run(async () =>
                {
                    mongodbRun = await serviceMonitorService.GetServiceRunning(request);
                }).Wait();


                // The start request is waited on before the check below, which runs whether or not
                // a start was needed.
                if (mongodbRun == false)
                {                    
                    SetStartServiceRequest requestStart = new SetStartServiceRequest()
                    {
                        ServiceName = ServiceNameMongoDB
                    };

                    Task.Run(async () =>
                    {
                        await serviceMonitorService.SetStartService(requestStart);
                    }).Wait();
                }

                serviceMonitorService.VerifServiceMonitorMongoDB(Scheduler);
                Logger.Log(LogLevel.Information, "Finalizando VerifServiceMonitorMongoDB");
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, not the exception message or type.
                Logger.Log(LogLevel.Error, "VerifServiceMonitorMongoDB erro:" + ex.StackTrace);
            }
        }
    }
}
