/*
 * A FluentScheduler job that keeps the ConectorEcommerce and MongoDB services up only inside
 * today's configured time window. It first asks the monitor service whether each service is
 * running. It then takes the entry in the scheduler's MonitorServicesConectorWeek whose
 * DayOfTheWeek matches today and builds today's start and stop times from its hour:minute strings.
 * Inside the window it requests a start for each stopped service, MongoDB before the connector.
 * Outside the window it requests a stop for each running service, the connector before MongoDB.
 * Every async call is waited on before the next step, and any exception is caught and logged with
 * its stack trace.
 */
using ConectorWebApi.Domain.Helpers;
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Log;
using FluentScheduler;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ConectorWebApi.Schedulers
{
    public class VerifServiceMonitorServiceConector : IJob
    {
        public PluginMonitor AppSettings { get; set; }

        public SchedulersMonitor Scheduler { get; set; }

        readonly ISDKLogger Logger;
        private IServiceMonitorService serviceMonitorService { get; set; }
        public Logging logConfig { get; set; }

        public VerifServiceMonitorServiceConector(ISDKLogger logger, Logging _logConfig, IServiceMonitorService _serviceMonitorService)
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
                Logger.Log(LogLevel.Information, "Iniciando VerifServiceMonitorServiceConector");

                string ServiceNameConertor = "ConectorEcommerce";
                string ServiceNameMongoDB = "MongoDB";

                GetServiceRunningRequest request = new GetServiceRunningRequest()
                {
                    ServiceName = ServiceNameConertor
                };
                bool ConertorServiceRun = false;
                bool ConertorServiceRunMongoDB = false;

                // The result is copied into a local inside the lambda and read only after Wait
                // returns. The request variable is reassigned below, but this task has already
                // finished by then.
                Task.Run(async () =>
                {
                    ConertorServiceRun = await serviceMonitorService.GetServiceRunning(request);
                }).Wait();

                request = new GetServiceRunningRequest()
                {
                    ServiceName = ServiceNameMongoDB
                };

                Task.Run(async () =>
                {
                    ConertorServiceRunMongoDB = await serviceMonitorService.GetServiceRunning(request);
                }).Wait();

                // One snapshot of local time serves the day lookup, both bounds and the
                // comparison, so they all refer to the same instant.
                DateTime DateTimeNow = DateTime.Now;

                // The job's own Scheduler is used, or the first configured scheduler when it is unset. An empty
                // list or no entry for today causes a null reference, caught and logged below.
                SchedulersMonitor schedules = Scheduler ?? AppSettings.Schedulers.FirstOrDefault();
                // DayOfWeek.ToString() gives the English enum name, such as "Monday", so
                // DayOfTheWeek values must use those names. If several entries share a day, the
                // first one wins.
                Entity.Model.Conector.MonitorServiceConector monitor = schedules.MonitorServicesConectorWeek.Where(c => c.DayOfTheWeek == DateTimeNow.DayOfWeek.ToString()).FirstOrDefault();

                // Start is split on ':' and its first two parts become hours and minutes. For
                // example, "08:30" gives 08:30:00 today. A value without ':' or with non-numeric
                // parts throws, and the catch below handles it.
                DateTime dateStart = new DateTime(DateTimeNow.Year, DateTimeNow.Month, DateTimeNow.Day, Convert.ToInt32(monitor.Start.Split(':')[0]), Convert.ToInt32(monitor.Start.Split(':')[1]), 0);
                // Stop is parsed the same way. If Stop is earlier than Start, no instant of the
                // day falls inside the window, so the services are always stopped.
                DateTime dateStop = new DateTime(DateTimeNow.Year, DateTimeNow.Month, DateTimeNow.Day, Convert.ToInt32(monitor.Stop.Split(':')[0]), Convert.ToInt32(monitor.Stop.Split(':')[1]), 0);

                // Both bounds are inclusive. With Start "08:00" and Stop "18:00", the services are
                // kept up from 08:00:00 through 18:00:00 exactly. Any later instant, even
                // 18:00:00.5, falls outside the window.
                if (DateTimeNow >= dateStart && DateTimeNow <= dateStop)
                {
                    // Each start is waited on before the next. Its log line is written only if
                    // SetStartService completes without throwing.
                    if(ConertorServiceRunMongoDB == false)
                    {
                        SetStartServiceRequest requestStart = new SetStartServiceRequest()
                        {
                            ServiceName = ServiceNameMongoDB
                        };

                        Task.Run(async () =>
                        {
                            await serviceMonitorService.SetStartService(requestStart);
                            Logger.Log(LogLevel.Information, "SetStartService MongoDB");
                        }).Wait();
                    }

                    if (ConertorServiceRun == false)
                    {
                        SetStartServiceRequest requestStart = new SetStartServiceRequest()
                        {
                            ServiceName = ServiceNameConertor
                        };

                        Task.Run(async () =>
                        {
                            await serviceMonitorService.SetStartService(requestStart);
                            Logger.Log(LogLevel.Information, "SetStartService Conector");
                        }).Wait();
                    }
                    
                }
                else
                {
                    // Stop decisions use the running states read at the beginning of this run; the
                    // services are not queried again.
                    if (ConertorServiceRun)
                    {
                        SetStopServiceRequest requestStop = new SetStopServiceRequest()
                        {
                            ServiceName = ServiceNameConertor
                        };

                        Task.Run(async () =>
                        {
                            await serviceMonitorService.SetStopService(requestStop);
                            Logger.Log(LogLevel.Information, "SetStopService Conector");
                        }).Wait();
                    }

                    if (ConertorServiceRunMongoDB)
                    {
                        SetStopServiceRequest requestStop = new SetStopServiceRequest()
                        {
                            ServiceName = ServiceNameMongoDB
                        };

                        Task.Run(async () =>
                        {
                            await serviceMonitorService.SetStopService(requestStop);
                            Logger.Log(LogLevel.Information, "SetStopService MongoDB");
                        }).Wait();
                    }
                }
                Logger.Log(LogLevel.Information, "Finalizando VerifServiceMonitorServiceConector");
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "VerifServiceMonitorServiceConector erro:" + ex.StackTrace);
            }
        }
    }
}
