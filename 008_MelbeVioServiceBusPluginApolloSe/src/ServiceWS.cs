/*
 * Hosts the connector as a Windows service and builds its dependency container. Init either prints
 * an encrypted password for a /PASS argument and stops, or loads three JSON files, binds the
 * engine, client and enum-translation settings, registers services and runs the resolved
 * Application. Settings are kept in static properties that registered factories read when they are
 * resolved. A Func<MessageDirection, IJob> registration turns a message direction into the
 * matching job instance.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.Plugin.Generics.Interfaces;
using MelbeVio.ServiceBus.Plugin.Generics.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using MelbeVio.ServiceBus.SQLLite.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Log4Net;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Concurrent;
using System.ServiceProcess;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class ServiceWS : ServiceBase
    {
        public static IConfiguration Configuration { get; set; }
        public static IConfiguration ConfigurationClient { get; set; }
        public static IConfiguration ConfigurationEnum { get; set; }
        public static Engine AppSettings { get; set; }
        public static ClientConfiguration ClientConfiguration { get; set; }
        public static EnumTranslations EnumTranslations { get; set; }
        /// <summary>
        /// Read once, when the type is initialized, from the CONECTOR_CRYPTO_KEY environment
        /// variable, with a fixed fallback string when it is unset. Init copies it into the engine
        /// and plugin settings and uses it for /PASS.
        /// </summary>
        public static readonly string CryptoKey = Environment.GetEnvironmentVariable("CONECTOR_CRYPTO_KEY") ?? "CHANGE_ME_CRYPTO_KEY";

        /// <summary>
        /// Only forwards the arguments to Init.
        /// </summary>
        public void Start(string[] args)
        {
            Init(args);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        public static void Init(string[] args)
        {           

            if (args.Length > 0)
            {
                #region Gerar a senha criptografa com a chave original

                // Example: /pass:abc def gives "/PASS" here and "abcdef" below. The value must
                // follow a colon, and only the text up to any second colon is kept.
                var arg = args[0].Split(":")[0].ToString().ToUpper();
                if (arg == "/PASS")
                {
                    var senha = args[0].Split(":")[1].ToString().Trim().Replace(" ", "");
                    Console.WriteLine(Cryptography.EncryptString(senha, CryptoKey));                    
                    // Waits for a key so the output can be read, then returns before any
                    // configuration is loaded or the application runs.
                    Console.ReadKey();
                    return;
                }

                #endregion

            }

            ServiceCollection services = new ServiceCollection();

            // optional: false makes Build throw if the file is missing from the base directory;
            // reloadOnChange re-reads the file when it changes on disk.
            Configuration = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile("settings.json", reloadOnChange: true, optional: false)
                .Build();

            ConfigurationClient = new ConfigurationBuilder()
                 .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                 .AddJsonFile("settings-client.json", reloadOnChange: true, optional: false)
                 .Build();

            ConfigurationEnum = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile("EnumsTranslations.json", reloadOnChange: true, optional: false)
                .Build();

            services.AddSingleton<IConfiguration>(Configuration);
            // The options-bound Engine comes from the Application section, while the AppSettings
            // singleton registered later is bound from the Engine section.
            services.Configure<Engine>(Configuration.GetSection("Application"));
            services.AddScoped(sp => sp.GetService<IOptionsSnapshot<Engine>>().Value);

            // The Client section is bound once, and the same object becomes the
            // IClientConfiguration instance.
            ClientConfiguration = ConfigurationClient.GetSection("Client").Get<ClientConfiguration>();
            services.AddSingleton(typeof(IClientConfiguration), ClientConfiguration);

            EnumTranslations = ConfigurationEnum.Get<EnumTranslations>();
            // A single IConfiguration resolution returns this later registration rather than
            // settings.json; asking for IEnumerable<IConfiguration> yields both.
            services.AddSingleton<IConfiguration>(ConfigurationEnum);

            // Registering here, before AppSettings is assigned, works because the MelbeVioHelper
            // factory reads AppSettings only when it is resolved. Resolution happens after
            // BuildServiceProvider.
            RegisterServices(services);

            // CryptoKey is written into both settings objects after binding, overriding whatever
            // the JSON holds for those fields.
            AppSettings = Configuration.GetSection("Engine").Get<Engine>();
            AppSettings.CriptoKey = CryptoKey;
            AppSettings.Plugin.CriptoKey = CryptoKey;

            var loggerFactory = new Log4NetLoggerProvider("log4net.config", AppSettings.ApplicationName);

            // The logger provider is built on first resolution and reads
            // AppSettings.ApplicationName at that time.
            services.AddSingleton<ISDKLogger>(x => new Log4NetLoggerProvider("log4net.config", AppSettings.ApplicationName).CreateLogger(""));

            services.AddOptions();
            services.AddSingleton(AppSettings);
            // Registered as a singleton under the list's own type, so consumers receive the very
            // list that AppSettings.Plugin holds.
            services.AddSingleton(AppSettings.Plugin.Schedulers);
            services.AddSingleton(EnumTranslations);

            // Nothing is constructed before this point; Application and its dependencies are
            // resolved from the finished container.
            ServiceProvider serviceProvider = services.BuildServiceProvider();
            serviceProvider.GetService<Application>().Run();
        }

        /// <summary>
        /// Order matters only where a service type is registered twice, because a single resolution
        /// returns the later registration.
        /// </summary>
        private static void RegisterServices(ServiceCollection services)
        {
            RegisterConfigurationServices(services);
            RegisterMelbeVioServices(services);
            RegisterSQLiteServices(services);
            RegisterGenericConnectorServices(services);
            RegisterMessagesServices(services);
            RegisterBusinessServices(services);
        }

        private static void RegisterBusinessServices(ServiceCollection services)
        {
            services.AddTransient<IBusinessService, ConnectorBusiness>();
            services.AddTransient<IConnectorBusinessService, ApolloService>();
            // The factory returns null, so a single resolution of this interface yields null.
            services.AddSingleton<IConnectorBusinessRepositoryService>(x => null);
            services.AddTransient<IBusIntegrationChangeTracking, BusIntegrationChangeTracking>();     
        }

        private static void RegisterConfigurationServices(ServiceCollection services)
        {
            services.AddSingleton<Initialize>();
            services.AddSingleton<Scheduler>();
            services.AddSingleton<SchedulerController>();
            services.AddSingleton<Application>(); 
        }

        private static void RegisterMelbeVioServices(ServiceCollection services)
        {
            // Each resolution builds a new helper from AppSettings as it stands at that moment.
            services.AddTransient<IMelbeVioHelper>(s => new MelbeVioHelper(AppSettings));
        }

        private static void RegisterGenericConnectorServices(ServiceCollection services)
        {
            services.AddTransient<IConnectorMessageUp, ConnectorMessageUp>();
            services.AddTransient<IConnectorMessageDown, ConnectorMessageDown>();
        }

        private static void RegisterMessagesServices(ServiceCollection services)
        {
            services.AddTransient<InboundMessage>();
            services.AddTransient<OutboundMessage>();
            services.AddTransient<RequestMessage>();
            // Transient, so each request builds a new ChangeTracking, though its static task list
            // and locks stay shared.
            services.AddTransient<ChangeTracking>();
            

            // Registers a resolver rather than a job. Each call resolves a fresh transient
            // instance for the given direction, and any other value throws.
            services.AddTransient<Func<MessageDirection, IJob>>(serviceProvider => key =>
            {
                switch (key)
                {
                    case MessageDirection.InboundMessage:
                        return serviceProvider.GetService<InboundMessage>();
                    case MessageDirection.OutboundMessage:
                        return serviceProvider.GetService<OutboundMessage>();
                    case MessageDirection.HttpRequest:
                        return serviceProvider.GetService<RequestMessage>();
                    case MessageDirection.ChangeTracking:
                        return serviceProvider.GetService<ChangeTracking>();
                    default: throw new Exception("Not valid key");
                }
            });
        }

        /// <summary>
        /// All of these are transient, so each consumer receives its own instance.
        /// </summary>
        private static void RegisterSQLiteServices(ServiceCollection services)
        {
            services.AddTransient<IBusIntegration, BusIntegration>();
            services.AddTransient<IBusIntegrationChangeTracking, BusIntegrationChangeTracking>();
            services.AddTransient<IBusIntegrationLog, BusIntegrationLog>();
            services.AddTransient<IBusIntegrationQueue, BusIntegrationQueue>();
            services.AddTransient<IBusProcessLog, BusProcessLog>();
        }
    }
}
