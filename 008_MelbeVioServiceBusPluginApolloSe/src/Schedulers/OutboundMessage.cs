/*
 * Runs one scheduled tick of upward (MessageUpDelivering) delivery for one canonical model and one
 * Empresa/Revenda pair, guarded by its own static key table. After reloading settings and
 * refreshing the engine, it picks one of two modes. With full loading enabled on the engine and no
 * active full-loading scheduler, it queues one background task per model and pair in a shared
 * static list and starts it without waiting. With full loading disabled and no full-loading
 * scheduler at all, it runs BeginProcess and waits for it. In every mode it then asks the
 * middleware how much data is still pending. Once nothing is pending in full-loading mode, it
 * writes EnabledFullLoading false to settings.json and to the engine.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Domain.Helpers.WriteFile;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers
{
    /// <summary>
    /// The caller sets engine and Scheduler before Execute, which reads both without null checks.
    /// </summary>
    public class OutboundMessage : IJob
    {
        private readonly ISDKLogger Logger;
        public Engine engine { get; set; }
        public Data.Model.Configuration.Schedulers Scheduler { get; set; }
        public IMelbeVioHelper MelbeVioHelper { get; private set; }
        public List<MelbeVioHelper> lstMelbeVioHelper { get; private set; }
        public IBusinessService Middleware { get; private set; }
        public SchedulerController SchedulerController { get; private set; }

        private static List<Sequencia> lstSequenciaUp = new List<Sequencia>();
        /// <summary>
        /// Guards lstTasks and the Run flag of each of its entries.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// lstTasks is read and changed from scheduler threads and background tasks under lockObject.
        /// </summary>
        private static List<taskSequence> lstTasks  = new List<taskSequence>();
        private static readonly LockProviderV2<string> LockProvider = new LockProviderV2<string>();
        private static int QtdTasks = 0;
        public Uri BaseUri { get; private set; }

        public OutboundMessage(
            List<MelbeVioHelper> melbeVioHelper,
            ISDKLogger logger, 
            IBusinessService business, 
            SchedulerController schedulerController)
        {
            this.lstMelbeVioHelper = melbeVioHelper;
            this.Logger = logger;
            this.Middleware = business;
            this.SchedulerController = schedulerController;
        }

        /// <summary>
        /// Api.BaseUrl must not be empty, or an ApplicationException is thrown. A malformed value
        /// makes the Uri constructor throw UriFormatException.
        /// </summary>
        public void Init(ClientConfiguration clientConfig)
        {
            var config = clientConfig;
            if (string.IsNullOrEmpty(config.Api.BaseUrl)) throw new ApplicationException($"ErpApi.BaseUrl não configurada.");
            this.BaseUri = new Uri(config.Api.BaseUrl);
        }

        public void Execute()
        {
            // Same skip-if-running rule as the inbound job, with MessageUpDelivering in the key, so
            // the two directions never block each other.
            if (LockProvider.Contains(MessageOperation.MessageUpDelivering.ToString() + "_Entity_" +
                this.Scheduler.CanonicalModel.ToString().ToLower() +
                "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString()))
            {

                Console.WriteLine($"Execute OutboundMessage - SchedulerController.Contains --> " +
                    $"Já Existe SchedulerController --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");

                return;
            }

            try
            {
                LockProvider.Wait(MessageOperation.MessageUpDelivering.ToString() + "_Entity_" +
                    this.Scheduler.CanonicalModel.ToString().ToLower() +
                    "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString());

                Logger.LogInformation(this.Scheduler.CanonicalModel.ToString() + $" : OutboundMessage - Empresa: {engine.Empresa} , Revenda: {engine.Revenda}");

                Type entity = EntityFactory.Get(this.Scheduler.CanonicalModel, engine);

                int threads = this.Scheduler.Threads > 0 ? this.Scheduler.Threads : 1;

                var exceptions = new ConcurrentQueue<Exception>();

                Program.LoadingSettings();

                // As in the inbound job, the current engine is kept when no reloaded entry has the
                // same Empresa and Revenda. The refreshed engine decides the mode below.
                engine = Program.AppSettings.Where(x =>
                    x.Empresa == engine.Empresa &&
                    x.Revenda == engine.Revenda)
                    .FirstOrDefault() ?? engine;

                // Full-load mode: the engine flag is on and no active scheduler has FullLoading.
                if (engine.Plugin.Schedulers.Where(x => x.Active && x.FullLoading).Count() == 0 &&
                    engine.EnabledFullLoading)
                {
                    // The check, the add and the start loop all run under one lock, so two ticks
                    // for the same model and pair cannot both add an entry.
                    lock (lockObject)
                    {
                    // Only one queued task per model, company and branch; later ticks find the
                    // entry and add none.
                    if(lstTasks != null && lstTasks.Where(
                        x => x.Name.Equals(this.Scheduler.CanonicalModel.ToString()) && 
                        x.Empresa.Equals(engine.Empresa) &&
                        x.Revenda.Equals(engine.Revenda)).Count() == 0)
                    {
                        // The task is created but not started, so it stays in the Created state
                        // until the loop below starts it.
                        lstTasks.Add(new taskSequence
                        {
                            Name = this.Scheduler.CanonicalModel.ToString(),
                            Empresa = engine.Empresa,
                            Revenda = engine.Revenda,
                            task = new Task(async () =>
                            {
                                try
                                {
                                    Console.WriteLine($"Task OutboundMessage - start working. --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");

                                    await Middleware.BeginProcess<object>(MessageOperation.MessageUpDelivering, this.Scheduler, entity, engine, Program.AppSettings);

                                    // Removing the entry after BeginProcess lets a later tick
                                    // queue a fresh task for this model and pair.
                                    lock (lockObject)
                                    if (lstTasks.Count > 0)
                                    {
                                        var taskRemove = lstTasks.Where(
                                            x => x.Name.Equals(this.Scheduler.CanonicalModel.ToString()) &&
                                            x.Empresa.Equals(engine.Empresa) && x.Revenda.Equals(engine.Revenda))
                                            .FirstOrDefault();

                                        if (taskRemove != null)
                                        {
                                            lstTasks.Remove(taskRemove);
                                        }
                                            
                                    }

                                    Console.WriteLine($"Task OutboundMessage - finished working.--> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");
                                }
                                catch (Exception ex)
                                {
                                    exceptions.Enqueue(ex);
                                } finally
                                {
                                    LockProvider.Release(MessageOperation.MessageUpDelivering.ToString() + "_" +
                                        this.Scheduler.CanonicalModel.ToString() + "_" + engine.Empresa.ToString() +
                                        "_" + engine.Revenda.ToString());
                                }

                                // Logged here, since this task is not observed by Execute's
                                // catch blocks.
                                if (exceptions.Count > 0) Logger.LogError(new AggregateException(exceptions), "OutboundMessage full-load task failed");
                            })
                        });
                    }
                    

                    try
                    {
                        // Starts each entry that is still Created and not marked Run, including
                        // entries queued by ticks for other models. Run is set before Start, so a
                        // later pass cannot start the same entry twice. Execute does not wait for
                        // these tasks, so the outer finally releases the key while they may still
                        // be running.
                        for (var index = 0; index < lstTasks.Count; index++)
                        {
                            if (lstTasks[index].task.Status == TaskStatus.Created && !lstTasks[index].Run)
                            {
                                lstTasks[index].Run = true;
                                lstTasks[index].task.Start();
                            }
                        }
                    }
                    finally
                    {

                    }
                    }
                }
                else
                {
                    // Direct mode needs the engine flag off and no scheduler with FullLoading,
                    // whether active or not. Any other combination does no delivery on this tick.
                    try
                    {
                        if(engine.Plugin.Schedulers.Where(x => x.FullLoading).Count() == 0 &&
                        !engine.EnabledFullLoading)
                        {
                            // Wait holds the tick until BeginProcess ends. Failures are caught
                            // into exceptions and are not rethrown from this block.
                            Task.Run(async () => {
                                try
                                {
                                    Console.WriteLine($"Task OutboundMessage - start working. --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");

                                    await Middleware.BeginProcess<object>(MessageOperation.MessageUpDelivering, this.Scheduler, entity, engine, Program.AppSettings);

                                    Console.WriteLine($"Task OutboundMessage - finished working.--> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");
                                }
                                catch (Exception ex)
                                {
                                    exceptions.Enqueue(ex);
                                }
                            }).Wait();
                        }
                    }
                    finally
                    {

                    }
                }

                try
                {
                    // Reached in every mode, after the chosen work has been queued or has
                    // finished.
                    long QtdPendingData = 0;

                    // Wait blocks this thread until the count arrives. A failure comes back as an
                    // AggregateException and reaches the catch below.
                    Task.Run(async () => {
                        QtdPendingData = await Middleware.GetFullSchedulersBusinessDataPendingToProcessCount(this.Scheduler, engine);
                    }).Wait();

                    Console.WriteLine($"Task OutboundMessage - QtdPendingData: {QtdPendingData}, FullLonding: {engine.Plugin.Schedulers.Where(x => x.Active && x.FullLoading).Count() > 0}, EnabledFullLoading: {engine.EnabledFullLoading} --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");

                    // Full loading is switched off only when all three hold: nothing is pending,
                    // the engine flag is still on, and no active scheduler has FullLoading.
                    // Example: 0 pending with the flag on clears the flag; 5 pending keeps it for
                    // the next tick.
                    if (QtdPendingData == 0 && engine.Plugin.Schedulers.Where(x => x.Active && x.FullLoading).Count() == 0 && engine.EnabledFullLoading)
                    {
                        Console.WriteLine($"Entrando para registrar EnabledFullLoading=false");
                        SetSettignsJson(engine);
                    }
                }
                finally
                {

                }
            }
            catch (AggregateException aex)
            {
                // Same filtering as the inbound job: ArgumentExceptions are logged and dropped,
                // and the rest are rethrown together. QtdTasks counts the ticks that reach this
                // handler.
                QtdTasks++;

                var exceptions = new List<Exception>();

                //Fixes bug where only one exception is caught.
                foreach (var ex in aex.Flatten().InnerExceptions)
                {
                    if (ex is ArgumentException)
                    {
                        Logger.LogError(ex, "REQUEST SERVICE EXCEPTION");
                        continue;
                    }

                    exceptions.Add(ex);
                }

                if (exceptions.Count > 0) throw new AggregateException(exceptions);
            }
            catch (Exception ex)
            {
                // Any other failure is logged with its own message and then rethrown.
                Logger.LogError(ex, ex.Message);
                Console.WriteLine("Erro OutboundMessage");
                throw ex;
            } 
            finally
            {
                // Releases the key taken at the start, on every path after the early return. The
                // refreshed engine keeps the same Empresa and Revenda, so the key matches.
                LockProvider.Release(MessageOperation.MessageUpDelivering.ToString() + "_Entity_" +
                    this.Scheduler.CanonicalModel.ToString().ToLower() +
                    "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString());
            }
        }

        /// <summary>
        /// Clears EnabledFullLoading on every non-null settings entry with the same Empresa and
        /// Revenda, writes the file back and returns true. If reading, updating or writing throws,
        /// it logs and returns false. The in-memory engine flag is cleared before the write, so a
        /// failed write leaves the engine flag off while the file is unchanged.
        /// </summary>
        private bool SetSettignsJson(Engine engine)
        {
            try
            {
                var enginesConfig = WriteFileUtil.ReadFile("/settings.json");

                enginesConfig.Engines.Where(x =>
                    x != null &&
                    x.Empresa == engine.Empresa &&
                    x.Revenda == engine.Revenda)
                    .ToList().ForEach(item => {
                        item.EnabledFullLoading = false;
                    });

                engine.EnabledFullLoading = false;

                WriteFileUtil.WriteFileSettings(enginesConfig, "/settings.json");

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                Console.WriteLine("Erro no DoMessageUpDelivering");

                return false;
            }
        }
    }
}
