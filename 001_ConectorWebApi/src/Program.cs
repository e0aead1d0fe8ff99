using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Auth;
using ConectorWebApi.Schedulers;
using ConectorWebApi.Services;
using FluentScheduler;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.Linq;
using System.Security.Claims;

namespace ConectorWebApi
{
    public class Program
    {
        /// <summary>
        /// The "TokenClients" section of appsettings.json; its Secret signs and checks the tokens.
        /// </summary>
        public static TokenClients TokenConfig { get; set; }

        /// <summary>
        /// The "Plugin" section of clientSettings.json, changed and saved by the monitor endpoints.
        /// </summary>
        public static PluginMonitor AppSettings { get; set; }

        private static IServiceProvider Services { get; set; }

        /// <summary>
        /// True when the token's user is a client (TokenClients) of the scheduler's company and branch.
        /// </summary>
        public static bool IsClientOf(ClaimsPrincipal user, SchedulersMonitor scheduler)
        {
            return TokenConfig.TokenConfigurations.Any(x => x.UserToken == user.Identity?.Name && x.Empresa == scheduler.Empresa && x.Revenda == scheduler.Revenda);
        }

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Reads both settings files beside the program, builds the web host (address: the "Urls"
        /// setting) and schedules the monitor jobs.
        /// </summary>
        public static IHost Build(string[] args)
        {
            var config = new ConfigurationBuilder().SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json").AddJsonFile("clientSettings.json").Build();
            TokenConfig = config.GetSection("TokenClients").Get<TokenClients>();
            AppSettings = config.GetSection("Plugin").Get<PluginMonitor>();

            var host = Host.CreateDefaultBuilder(args).UseContentRoot(AppContext.BaseDirectory)
                .ConfigureWebHostDefaults(web => web.UseStartup<Startup>()).Build();
            Services = host.Services;
            SchedulersServices.StartJob = true;
            MainPricipal(args);
            return host;
        }

        /// <summary>
        /// Schedules, for each active scheduler, the jobs its Active* flags ask for, each run now
        /// and then every interval of IntervalToRun in seconds.
        /// </summary>
        public static void MainPricipal(string[] args)
        {
            var job = Services.GetService<Func<JobType, IJob>>();
            foreach (var scheduler in AppSettings.Schedulers.Where(x => x.Active))
            {
                if (scheduler.ActiveMonitorService)
                {
                    var monitor = (VerifServiceMonitor)job(JobType.VerifServiceMonitor);
                    monitor.Scheduler = scheduler;
                    AddJob(monitor, nameof(VerifServiceMonitor), scheduler, scheduler.IntervalToRun.TimeIntervalMonitorService);
                }
                if (scheduler.ActiveMonitorMongo)
                {
                    var monitor = (VerifServiceMonitorMongoDB)job(JobType.VerifServiceMonitorMongoDB);
                    monitor.Scheduler = scheduler;
                    AddJob(monitor, nameof(VerifServiceMonitorMongoDB), scheduler, scheduler.IntervalToRun.TimeIntervalMonitorMongoDB);
                }
                if (scheduler.ActiveMonitorServiceConector)
                {
                    var monitor = (VerifServiceMonitorServiceConector)job(JobType.VerifServiceMonitorServiceConector);
                    monitor.Scheduler = scheduler;
                    AddJob(monitor, nameof(VerifServiceMonitorServiceConector), scheduler, scheduler.IntervalToRun.TimeIntervalMonitorService);
                }
            }
        }

        private static void AddJob(IJob job, string name, SchedulersMonitor scheduler, int seconds)
        {
            JobManager.AddJob(job, s => s.WithName($"[ {name} - {scheduler.Empresa}_{scheduler.Revenda} - {scheduler.ConectorApolloName} ]")
                .ToRunNow().AndEvery(seconds).Seconds());
        }
    }
}
