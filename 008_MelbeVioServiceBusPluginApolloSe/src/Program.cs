/*
 * Starts the Apollo connector either as a Windows service or as a console program; in both cases
 * Init does the work. Init reads three JSON files into static configuration and sets the crypto
 * key on each engine. ValidateSettings then fills defaults and writes both settings files back,
 * and each engine's integration type is copied onto its client entry. Init then registers
 * everything in a DI container. Resolving Application from that container builds the Scheduler
 * registry and hands it to FluentScheduler, after which the jobs run on their own timers.
 * LoadingSettings can later reread settings.json into the same static properties under a lock.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.Plugin.Generics.Interfaces;
using MelbeVio.ServiceBus.Plugin.Generics.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using MelbeVio.ServiceBus.SQLLite.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.Domain;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Domain.UoW;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Log4Net;
using Microsoft.Extensions.Options;
using MongoDB.GenericRepository.Context;
using MongoDB.GenericRepository.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class Program
    {
        /// <summary>
        /// Serialises LoadingSettings calls so that two reloads cannot interleave their assignments
        /// of Configuration and AppSettings; no other code in Program takes this lock.
        /// </summary>
        private static readonly object lockLoadingSettings = new object();

        /// <summary>
        /// The key of the encrypted passwords: the CONECTOR_CRYPTO_KEY environment variable, where set.
        /// </summary>
        public static readonly string CryptoKey = Environment.GetEnvironmentVariable("CONECTOR_CRYPTO_KEY") ?? "<CRYPTO_KEY>";

        /// <summary>
        /// These are the three configuration roots that Init builds from settings.json,
        /// settings-client.json and EnumsTranslations.json; LoadingSettings replaces only
        /// Configuration.
        /// </summary>
        public static IConfiguration Configuration { get; set; }
        public static IConfiguration ConfigurationClient { get; set; }
        public static IConfiguration ConfigurationEnum { get; set; }
        
        /// <summary>
        /// Holds the engines from the Engines section of settings.json, with ValidateSettings
        /// defaults applied. Init needs at least one entry, since AppSettings[0] supplies the
        /// registered scheduler list and the logger's application name.
        /// </summary>
        public static List<Engine> AppSettings { get; set; }
        /// <summary>
        /// Holds the client entries from the Clients section of settings-client.json, which are
        /// matched to engines by the pair of Empresa and Revenda.
        /// </summary>
        public static List<ClientConfiguration> ClientsConfiguration { get; set; }

        public static EnumTranslations EnumTranslations { get; set; }

        /// <summary>
        /// Environment.UserInteractive is false when the service control manager starts the
        /// process, so that path runs as a service. Otherwise Init runs directly, and the console
        /// loop keeps the process alive while the scheduled jobs run on other threads.
        /// </summary>
        private static void Main(string[] args)
        {
            if (!Environment.UserInteractive)
            {
                //MODO DE INICIALIZAÇÃO POR SERVIÇO
                using (var service = new Service())
                {
                    // With AutoLog off, ServiceBase writes no start and stop entries to the
                    // Windows event log.
                    service.AutoLog = false;
                    // The service is handed to the control manager, which calls OnStart and so
                    // Init. The using block disposes the service once it has stopped.
                    ServiceBase.Run(service);
                }
            }
            else
            {
                //MODO DE INICIALIZAÇÃO POR APLICATIVO
                Init(args);

                var exitEvent = false;

                Console.WriteLine("");
                while (!exitEvent)
                {
                    Console.WriteLine("Pressione Esc para sair...");

                    // ReadKey(true) hides the pressed key. Any key other than Esc just prints the
                    // prompt again; Esc ends Main and lets the process exit.
                    ConsoleKeyInfo ck = Console.ReadKey(true);
                    exitEvent = ck.Key == ConsoleKey.Escape;
                }
            }
        }

        /// <summary>
        /// Each step reads the static lists filled before it. For example, RegisterMelbeVioServices
        /// builds helpers from AppSettings, so the configuration region must come first.
        /// </summary>
        public static void Init(string[] args)
        {
            #region DI - Injeção de Dependência

            if (args.Length > 0)
            {
                // A first argument of the form /PASS:secret only encrypts the secret with
                // CryptoKey, prints the result and waits for a key press; Init then returns
                // without building the container or starting any job. The prefix test ignores
                // case, and the secret is the text between the first and second colon with all
                // spaces removed, so /pass:ab c:d gives abc. With no colon after /PASS, index 1 is
                // out of range and the indexing throws.
                if (args[0].Split(":")[0].ToString().ToUpper() == "/PASS")
                {
                    var password = args[0].Split(":")[1].ToString().Trim().Replace(" ", "");
                    var encrypt = Cryptography.EncryptString(password, CryptoKey);
                    Console.WriteLine(encrypt);
                    Console.ReadKey();                    
                    return;
                }
            }

            // cria o container de DI
            var services = new ServiceCollection();

            #region CONFIGURATION

            // Each file is required, so a missing one makes Build throw before anything is
            // registered. reloadOnChange refreshes only the IConfiguration root; the lists bound
            // from it below are taken once, and only LoadingSettings rebinds AppSettings.
            Configuration = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile("settings.json", optional: false, reloadOnChange: true)
                .Build();

            ConfigurationClient = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile("settings-client.json", optional: false, reloadOnChange: true)
                .Build();

            ConfigurationEnum = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile("EnumsTranslations.json", optional: false, reloadOnChange: true)
                .Build();

            services.AddSingleton<IConfiguration>(Configuration);

            services.Configure<List<Engine>>(Configuration.GetSection("Application"));
            services.AddScoped(sp => sp.GetService<IOptionsSnapshot<List<Engine>>>().Value);
            // Get returns null when the Engines section is absent, and the ForEach below then
            // throws, so settings.json must define at least one engine.
            AppSettings = Configuration.GetSection("Engines").Get<List<Engine>>();
            ClientsConfiguration = ConfigurationClient.GetSection("Clients").Get<List<ClientConfiguration>>();

            // ValidateSettings may swap ClientsConfiguration for a new list, but that list holds
            // the same item objects. Later changes to the items, such as the loop below, therefore
            // also reach the instance registered here.
            services.AddSingleton(typeof(List<ClientConfiguration>), ClientsConfiguration);

            // Binds the whole EnumsTranslations.json root to EnumTranslations, not a single
            // section.
            EnumTranslations = ConfigurationEnum.Get<EnumTranslations>();
            services.AddSingleton<IConfiguration>(ConfigurationEnum);
            services.AddSingleton(AppSettings);

            // The key is set on each engine and on its Plugin, so every engine needs a Plugin
            // entry or this throws NullReferenceException.
            AppSettings.ForEach(item =>
            {
                item.CriptoKey = CryptoKey;
                item.Plugin.CriptoKey = CryptoKey;
            });

            // This runs after the key is set and before the clients loop. ValidateSettings moves
            // integration types from clients to engines and clears them on the clients, and the
            // loop below restores them in memory from the engines.
            ValidateSettings();

            ClientsConfiguration.ForEach(item =>
            {
                // The first engine with the same Empresa and Revenda wins. For example, an engine
                // 1/2 with IntegrationType aleph gives client 1/2 aleph in memory, while the saved
                // settings-client.json holds none. A client with no matching engine keeps its
                // current value.
                var appsetting = AppSettings.Where(x => x.Empresa == item.ClientConfig.Empresa && x.Revenda == item.ClientConfig.Revenda).FirstOrDefault();
                
                if (appsetting != null)
                    item.ClientConfig.IntegrationType = appsetting.IntegrationType;
            });

            services.AddSingleton(AppSettings);

            // Only the first engine's scheduler list is registered as a singleton, so a consumer
            // that resolves that list sees no other engine's schedulers.
            services.AddSingleton(AppSettings[0].Plugin.Schedulers);

            #endregion

            RegisterServices(services);

            // This local provider hands out the class-named loggers (SDKLogger<T>). The logger
            // factory below builds its own provider on first resolve.
            Log4NetLoggerProvider Log4NetLoggerProvider = new Log4NetLoggerProvider("log4net.config", AppSettings[0].ApplicationName);
            services.AddSingleton(Log4NetLoggerProvider);
            // This is an open generic registration, so each closed SDKLogger<T>, such as
            // SDKLogger<Scheduler>, becomes one singleton per T.
            services.AddSingleton(typeof(SDKLogger<>));
            services.AddSingleton<ISDKLogger>(x => new Log4NetLoggerProvider("log4net.config", AppSettings[0].ApplicationName).CreateLogger(""));

            // Registers the open generic IOptions<> services that the Scheduler constructor asks
            // for.
            services.AddOptions();

            services.AddSingleton(EnumTranslations);

            // cria o provedor de serviço
            var serviceProvider = services.BuildServiceProvider();

            // executa o serviço
            serviceProvider.GetService<Application>().Run();

            #endregion
        }

        /// <summary>
        /// Only adds registrations; nothing is built until BuildServiceProvider in Init. Where a
        /// service type is registered twice, as IBusIntegrationChangeTracking is, a single resolve
        /// returns the last registration.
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

        private static void RegisterBusinessServices(IServiceCollection services)
        {
            services.AddTransient<IBusinessService, ConnectorBusiness>(); //Servico de Negocio/MiddleWare
            services.AddTransient<IConnectorBusinessService, ApolloService>();
            // Resolving IConnectorBusinessRepositoryService yields null, so every consumer
            // receives null for it.
            services.AddSingleton<IConnectorBusinessRepositoryService>(x => null); //Servico Sob-Medida para Chamadas em Repositorios de Banco
            services.AddTransient<IBusIntegrationChangeTracking, BusIntegrationChangeTracking>();
        }

        private static void RegisterConfigurationServices(IServiceCollection services)
        {
            // All four are singletons. Resolving Application pulls in Scheduler, whose constructor
            // takes Initialize and SchedulerController and schedules the Principal job, so the
            // whole chain is built once, when Init resolves Application.
            services.AddSingleton<Initialize>();
            services.AddSingleton<Scheduler>();
            services.AddSingleton<SchedulerController>();
            services.AddSingleton<Application>();
        }

        private static void RegisterMelbeVioServices(IServiceCollection services)
        {
            // Builds one helper per engine, in AppSettings order, at registration time. The
            // transient factory returns this same captured list on every resolve, so no new
            // helpers are created later, and engines loaded by LoadingSettings get none.
            var lstMelbeVioHelper = new List<MelbeVioHelper>();
            AppSettings.ForEach(item =>
            {
                lstMelbeVioHelper.Add(new MelbeVioHelper(item));
            });

            services.AddTransient(s => lstMelbeVioHelper);
        }

        /// <summary>
        /// Registers the message endpoints of the middleware, with a new instance on each resolve.
        /// </summary>
        private static void RegisterGenericConnectorServices(IServiceCollection services)
        {
            //Middleware:
            //RECEBE UP
            services.AddTransient<IConnectorMessageUp, ConnectorMessageUp>();
            //ENVIA DOWN
            services.AddTransient<IConnectorMessageDown, ConnectorMessageDown>();
        }

        private static void RegisterMessagesServices(IServiceCollection services)
        {
            services.AddTransient<InboundMessage>();
            services.AddTransient<OutboundMessage>();
            services.AddTransient<RequestMessage>();
            services.AddTransient<ChangeTracking>();

            // Maps a MessageDirection to a new job of the matching type, resolved through the
            // provider that built this factory. For example, Outbound returns a fresh
            // OutboundMessage on each call because it is transient; any other direction value
            // throws.
            services.AddTransient<Func<MessageDirection, IJob>>(serviceProvider =>
            {
                return key =>
                {
                    switch (key)
                    {
                        case MessageDirection.Inbound:
                            return serviceProvider.GetService<InboundMessage>();
                        case MessageDirection.Outbound:
                            return serviceProvider.GetService<OutboundMessage>();
                        case MessageDirection.Request:
                            return serviceProvider.GetService<RequestMessage>();
                        case MessageDirection.ChangeTracking:
                            return serviceProvider.GetService<ChangeTracking>();
                        default:
                            throw new Exception("Not valid key");
                    }
                };
            });
        }

        /// <summary>
        /// Registers the data-access types, all transient, so each resolve gets new instances,
        /// including a new IMongoContext.
        /// </summary>
        private static void RegisterSQLiteServices(IServiceCollection services)
        {
            services.AddTransient<IMongoContext, MongoContext>();

            services.AddTransient<IUnitOfWork, UnitOfWork>();
            services.AddTransient<IBusIntegration, BusIntegration>();
            services.AddTransient<IBusIntegrationChangeTracking, BusIntegrationChangeTracking>();
            services.AddTransient<IBusIntegrationLog, BusIntegrationLog>();
            services.AddTransient<IBusIntegrationQueue, BusIntegrationQueue>();
            services.AddTransient<IBusProcessLog, BusProcessLog>();
        }

        /// <summary>
        /// Rereads settings.json and rebinds AppSettings under the lock. It does not run
        /// ValidateSettings, so the new engines get no in-memory defaults, and the container keeps
        /// the lists registered by Init. Readers of AppSettings do not take the lock, so they may
        /// see either the old list or the new one.
        /// </summary>
        public static void LoadingSettings()
        {
            lock (lockLoadingSettings)
            {
                Configuration = new ConfigurationBuilder()
                    .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                    .AddJsonFile("settings.json", optional: false, reloadOnChange: true)
                    .Build();

                // As in Init, a missing Engines section makes Get return null and the ForEach
                // throw inside the lock; the lock is still released.
                AppSettings = Configuration.GetSection("Engines").Get<List<Engine>>();
                AppSettings.ForEach(item =>
                {
                    item.CriptoKey = CryptoKey;
                    item.Plugin.CriptoKey = CryptoKey;
                });
            }
        }

        /// <summary>
        /// Fills missing values in each engine and its schedulers, merges the client integration
        /// type into the engine, then rewrites settings.json and settings-client.json. Any
        /// exception is caught and printed, so Init goes on with whatever was changed up to that
        /// point.
        /// </summary>
        private static void ValidateSettings()
        {
            #region Default
            try
            {
                Console.WriteLine("Verificando configurações...");
                foreach (var appSetting in AppSettings)
                {
                    // A value absent from the JSON binds as 0, which is replaced here. Scheduler
                    // reads these three values as seconds: a VerifyJobTime of 0 becomes a
                    // 30-second check interval, and a StartConectorReapeterTime of 0 becomes a
                    // 60-second retry interval.
                    if (appSetting.VerifyJobTime == 0)
                        appSetting.VerifyJobTime = 30;
                    if (appSetting.VerifyCheckListJobTime == 0)
                        appSetting.VerifyCheckListJobTime = 30;
                    if (appSetting.StartConectorReapeterTime == 0)
                        appSetting.StartConectorReapeterTime = 60;
                    // Only null, meaning absent, is replaced; an explicit false in the file stays
                    // false.
                    if (!appSetting.ActiveDeleteFileLogging.HasValue)
                        appSetting.ActiveDeleteFileLogging = true;
                    if (appSetting.DayNotDeleteFileLogging == 0)
                        appSetting.DayNotDeleteFileLogging = 30;
                    if (string.IsNullOrWhiteSpace(appSetting.PathDeleteFileLogging))
                        appSetting.PathDeleteFileLogging = @"C:\MelbeVio\Conectores\ConectorEcommerce\Logging";
                    if (!appSetting.ActiveProcessLog.HasValue)
                        appSetting.ActiveProcessLog = false;
                    if (!appSetting.ActiveBeltaroIntegrationLogErro.HasValue)
                        appSetting.ActiveBeltaroIntegrationLogErro = true;

                    // Fills the scheduler id lists from the engine's own ids. Only the empty
                    // string is excluded, so a null ApplicationId passes the test and is copied as
                    // null.
                    if (appSetting?.Plugin?.Schedulers != null && appSetting?.Plugin?.Schedulers?.Count() > 0 && appSetting.ApplicationId != string.Empty && appSetting.SourceApplicationId != string.Empty)
                    {
                        foreach (var scheduler in appSetting?.Plugin?.Schedulers)
                        {
                            // Only a null list is replaced; a list given in the file is kept, even
                            // when it is empty.
                            if (scheduler.ApplicationIds == null)
                            {
                                scheduler.ApplicationIds = new List<SDK.Data.Model.Messages.ApplicationIds>()
                                {
                                    new SDK.Data.Model.Messages.ApplicationIds()
                                    {
                                        ApplicationId = appSetting.ApplicationId
                                    }
                                };
                            }
                            if (scheduler.SourceApplicationIds == null)
                            {
                                scheduler.SourceApplicationIds = new List<SDK.Data.Model.Messages.SourceApplicationIds>()
                                {
                                    new SDK.Data.Model.Messages.SourceApplicationIds()
                                    {
                                        SourceApplicationId = appSetting.SourceApplicationId
                                    }
                                };
                            }
                        }
                    }
                    // An engine is paired with the first client that has the same Empresa and
                    // Revenda.
                    if (ClientsConfiguration != null)
                    {
                        var clientConfig = ClientsConfiguration.Where(x => x.ClientConfig.Empresa == appSetting.Empresa && x.ClientConfig.Revenda == appSetting.Revenda).FirstOrDefault();

                        // The engine's own type wins; the client's type is used only when the
                        // engine has none.
                        if (appSetting.IntegrationType == null && clientConfig != null && clientConfig.ClientConfig.IntegrationType != null)
                            appSetting.IntegrationType = clientConfig.ClientConfig.IntegrationType;

                        // Both e_pecas and e_peças are normalised to e-pecas. The match is
                        // case-sensitive, so E_PECAS is left as it is.
                        if (appSetting.IntegrationType?.Replace('ç', 'c') == "e_pecas")
                            appSetting.IntegrationType = "e-pecas";

                        // Delivery defaults apply only when a client entry matches and the type is
                        // not blank.
                        if (clientConfig != null && !string.IsNullOrWhiteSpace(appSetting.IntegrationType))
                        {
                            // With no schedulers, nothing is left to fill for this engine, so
                            // continue moves on to the next one.
                            if (appSetting.Plugin.Schedulers == null)
                                continue;

                            // ToLower makes the match ignore case. Each zero value takes the
                            // default for the type: an aleph scheduler with DeliveryAttempts 0,
                            // DeliveryRepeatTime 0 and LimitRegisterSend 0 gets 3, 65 and 300.
                            // Linxecommerce, linxecommerceomni and e-pecas use -1 for
                            // LimitRegisterSend instead. Any other type leaves the schedulers
                            // unchanged.
                            switch (appSetting.IntegrationType.ToLower())
                            {
                                case "linxecommerce":
                                case "linxecommerceomni":
                                    foreach (var scheduler in appSetting.Plugin.Schedulers)
                                    {
                                        scheduler.DeliveryAttempts = scheduler.DeliveryAttempts == 0 ? 3 : scheduler.DeliveryAttempts;
                                        scheduler.DeliveryRepeatTime = scheduler.DeliveryRepeatTime == 0 ? 65 : scheduler.DeliveryRepeatTime;
                                        scheduler.LimitRegisterSend = scheduler.LimitRegisterSend == 0 ? -1 : scheduler.LimitRegisterSend;
                                    }
                                    break;
                                case "aleph":
                                    foreach (var scheduler in appSetting.Plugin.Schedulers)
                                    {
                                        scheduler.DeliveryAttempts = scheduler.DeliveryAttempts == 0 ? 3 : scheduler.DeliveryAttempts;
                                        scheduler.DeliveryRepeatTime = scheduler.DeliveryRepeatTime == 0 ? 65 : scheduler.DeliveryRepeatTime;
                                        scheduler.LimitRegisterSend = scheduler.LimitRegisterSend == 0 ? 300 : scheduler.LimitRegisterSend;
                                    }
                                    break;
                                case "e-pecas":
                                    foreach (var scheduler in appSetting.Plugin.Schedulers)
                                    {
                                        scheduler.DeliveryAttempts = scheduler.DeliveryAttempts == 0 ? 3 : scheduler.DeliveryAttempts;
                                        scheduler.DeliveryRepeatTime = scheduler.DeliveryRepeatTime == 0 ? 65 : scheduler.DeliveryRepeatTime;
                                        scheduler.LimitRegisterSend = scheduler.LimitRegisterSend == 0 ? -1 : scheduler.LimitRegisterSend;
                                    }
                                    break;
                                default:
                                    break;

                            }                            
                        }
                    }

                    if (appSetting?.Plugin?.Schedulers != null && appSetting?.Plugin?.Schedulers?.Count() > 0 && appSetting.ApplicationId != string.Empty && appSetting.SourceApplicationId != string.Empty)
                    {
                        foreach (var scheduler in appSetting?.Plugin?.Schedulers)
                        {
                            if (scheduler.ApplicationIds == null)
                            {
                                scheduler.ApplicationIds = new List<SDK.Data.Model.Messages.ApplicationIds>()
                                {
                                    new SDK.Data.Model.Messages.ApplicationIds()
                                    {
                                        ApplicationId = appSetting.ApplicationId
                                    }
                                };
                            }
                            if (scheduler.SourceApplicationIds == null)
                            {
                                scheduler.SourceApplicationIds = new List<SDK.Data.Model.Messages.SourceApplicationIds>()
                                {
                                    new SDK.Data.Model.Messages.SourceApplicationIds()
                                    {
                                        SourceApplicationId = appSetting.SourceApplicationId
                                    }
                                };
                            }
                        }
                    }
                }

                // Once any client carries a type, every client's type is cleared, so the saved
                // settings-client.json holds none. The types now live on the matching engines, and
                // a client with no matching engine loses its type.
                if (ClientsConfiguration.Any(c => c.ClientConfig.IntegrationType != null))
                {
                    var clientConfigurations = new List<ClientConfiguration>();
                    foreach (var clientConifg in ClientsConfiguration)
                    {
                        clientConifg.ClientConfig.IntegrationType = null;
                        clientConfigurations.Add(clientConifg);
                    }
                    ClientsConfiguration = clientConfigurations;
                }

                #region SALVA AS CONFIGS ATUALIZADAS PARA OS ARQUIVOS CORRESPONDENTES
                // settings.json keeps its other top-level sections, such as "Application", and
                // only its Engines key is replaced. settings-client.json is written with the
                // Clients key only, so any other section of it is dropped on save.
                dynamic engines = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.json")));
                // Serialises AppSettings as it stands after the defaults and the type merge above,
                // replacing the Engines array in the parsed settings.json.
                engines["Engines"] = JToken.FromObject(AppSettings);
                dynamic clients = new { Clients = ClientsConfiguration };
                File.WriteAllText($"{Environment.CurrentDirectory + "/settings-client.json"}", JsonConvert.SerializeObject(clients));
                File.WriteAllText($"{Environment.CurrentDirectory + "/settings.json"}", JsonConvert.SerializeObject(engines));
                #endregion
            }
            catch (Exception ex)
            {
                // Only the message is printed, not the stack trace, and no file is written if the
                // failure comes before the save.
                Console.WriteLine("Não foi possível validar configurações: " + ex.Message);
            }
            #endregion
        }

        public class Service : ServiceBase
        {
            public Service()
            {
            }

            /// <summary>
            /// Init runs synchronously on the calling thread, so OnStart returns only after the
            /// container is built and the jobs are handed to JobManager.
            /// </summary>
            public void Start(string[] args)
            {
                Init(args);
            }

            protected override void OnStart(string[] args)
            {
                Start(args);
            }

            protected override void OnStop()
            {
                base.OnStop();
            }
        }
    }
}
