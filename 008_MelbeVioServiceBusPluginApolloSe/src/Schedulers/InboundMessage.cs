/*
 * Runs one scheduled tick of downward (MessageDownDelivering) delivery for one canonical model and
 * one Empresa/Revenda pair. Execute builds a key from the operation, the lowercased model, Empresa
 * and Revenda. If a static lock provider already holds that key, the tick is skipped. Otherwise
 * Execute waits on the key and releases it in finally. Inside, it fills the matching helper from
 * the scheduler and engine, reloads settings to refresh the engine, and then calls the
 * middleware's BeginProcess from a configurable number of parallel runs. That call happens only
 * when full loading is off on the engine and no active scheduler is full-loading.
 * ArgumentExceptions are logged and dropped; other failures are rethrown.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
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
    /// FluentScheduler calls Execute. The constructor does not set engine or Scheduler, and Execute
    /// reads them without null checks, so the caller must set both before the first tick.
    /// </summary>
    public class InboundMessage : IJob
    {
        private readonly ISDKLogger Logger;
        public Engine engine { get; set; }
        public Data.Model.Configuration.Schedulers Scheduler { get; set; }
        public MelbeVioHelper MelbeVioHelper { get; private set; }
        public List<MelbeVioHelper> lstMelbeVioHelper { get; private set; }
        public IBusinessService Middleware { get; private set; }
        public SchedulerController SchedulerController { get; private set; }

        /// <summary>
        /// Static, so every InboundMessage instance shares one key table, and two jobs for the same
        /// model and pair see each other's keys.
        /// </summary>
        private static readonly LockProviderV2<string> LockProvider = new LockProviderV2<string>();

        public InboundMessage(
            List<MelbeVioHelper> melbeVioHelper,
            ISDKLogger logger,
            IBusinessService business,
            SchedulerController schedulerController)
        {
            this.Logger = logger;
            this.lstMelbeVioHelper = melbeVioHelper;
            this.Middleware = business;
            this.SchedulerController = schedulerController;
        }

        public void Execute()
        {
            // Example: model X, Empresa 1 and Revenda 2 give the key
            // "MessageDownDelivering_Entity_x_Empresa_1_Revenda_2". If that key is present, an
            // earlier tick has not released it yet, so this tick writes a line and returns without
            // entering the try.
            if (LockProvider.Contains(MessageOperation.MessageDownDelivering.ToString() + "_Entity_" + 
                this.Scheduler.CanonicalModel.ToString().ToLower() +
                "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString()))
            {

                Console.WriteLine($"Execute InboundMessage - SchedulerController.Contains --> " +
                    $"Já Existe SchedulerController --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");

                return;
            }

            try
            {
                LockProvider.Wait(MessageOperation.MessageDownDelivering.ToString() + "_Entity_" + 
                    this.Scheduler.CanonicalModel.ToString().ToLower() +
                    "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString());

                // FirstOrDefault takes the first helper with the same Empresa and Revenda. Every
                // tick overwrites its model, version, credentials and application ids with this
                // scheduler's and engine's values.
                MelbeVioHelper = lstMelbeVioHelper
                                .Where(c => c.Empresa == engine.Empresa &&
                                            c.Revenda == engine.Revenda)
                                .FirstOrDefault();

                MelbeVioHelper.Model = this.Scheduler.CanonicalModel;
                MelbeVioHelper.CanonicalModelVersion = this.Scheduler.CanonicalModelVersion;
                MelbeVioHelper.UserAPI = this.engine.UserAPI;
                MelbeVioHelper.PasswordAPI = this.engine.PasswordAPI;
                MelbeVioHelper._applicationId = engine.ApplicationId;
                MelbeVioHelper._sourceApplicationId = engine.SourceApplicationId;

                Logger.LogInformation(this.Scheduler.CanonicalModel.ToString() + $" : InboundMessage - Empresa: {engine.Empresa} , Revenda: {engine.Revenda}");

                // The entity type comes from the engine held before the settings reload below.
                Type entity = EntityFactory.Get(this.Scheduler.CanonicalModel, engine);

                // A Threads value of 0 or less becomes 1. Threads 4 gives four BeginProcess runs,
                // with at most ProcessorCount of them running at once.
                int threads = this.Scheduler.Threads > 0 ? this.Scheduler.Threads : 1;

                // A concurrent queue, so parallel iterations can record failures without a lock.
                var exceptions = new ConcurrentQueue<Exception>();

                Program.LoadingSettings();

                // The engine is replaced by the reloaded entry; if that entry is missing, the
                // engine already held is kept.
                engine = Program.AppSettings.Where(x =>
                    x.Empresa == engine.Empresa &&
                    x.Revenda == engine.Revenda)
                    .FirstOrDefault() ?? engine;

                var po = new ParallelOptions();
                po.MaxDegreeOfParallelism = Environment.ProcessorCount;

                // Delivery runs only when the engine's EnabledFullLoading is false and no active
                // scheduler has FullLoading. In every other case the tick ends after the settings
                // refresh.
                if (engine.Plugin.Schedulers.Where(x => x.Active && x.FullLoading).Count() == 0 && 
                    !engine.EnabledFullLoading)
                {
                    Task.Run(async () =>
                    {
                        // Each iteration waits for its run, so Parallel.For and Wait return only
                        // when every run has ended, and their errors reach the catch below.
                        Parallel.For(0, threads, po, index =>
                        {
                            try
                            {
                                Console.WriteLine($"Task InboundMessage - start working. --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");

                                // GetResult blocks the iteration until the async call ends, and
                                // rethrows its exception without wrapping.
                                Middleware.BeginProcess<object>(MessageOperation.MessageDownDelivering, this.Scheduler, entity, engine, Program.AppSettings).GetAwaiter().GetResult();


                                Console.WriteLine($"Task InboundMessage - finished working. --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");
                            }
                            catch (Exception ex)
                            {
                                exceptions.Enqueue(ex);
                            }

                            // After each iteration, any recorded failure makes the iteration
                            // throw. Parallel.For then ends with an AggregateException, and Wait
                            // wraps it once more.
                            if (exceptions.Count > 0) throw new AggregateException(exceptions);
                        });
                    }).Wait();
                }
            }
            catch (AggregateException aex)
            {
                // Flatten removes the nesting added by Parallel.For and Wait. ArgumentExceptions
                // are only logged; the rest are rethrown together. If every failure was an
                // ArgumentException, Execute returns normally. Example: one ArgumentException plus
                // one other exception gives one log entry and an AggregateException that holds
                // only the other exception.
                var _exceptions = new List<Exception>();

                //Fixes bug where only one exception is caught.
                foreach (var ex in aex.Flatten().InnerExceptions)
                {
                    if (ex is ArgumentException)
                    {
                        Logger.LogError(ex, "REQUEST SERVICE EXCEPTION");
                        continue;
                    }

                    _exceptions.Add(ex);
                }

                if (_exceptions.Count > 0) throw new AggregateException(_exceptions);
            }
            catch (Exception ex)
            {
                // Any failure outside the parallel section is logged and then rethrown to the
                // scheduler.
                Logger.LogError(ex, "REQUEST SERVICE EXCEPTION");
                throw ex;
            } 
            finally
            {
                // Runs on every path that entered the try, including the rethrows. The engine may
                // have been replaced above, but the replacement has the same Empresa and Revenda,
                // so this key matches the one taken.
                LockProvider.Release(MessageOperation.MessageDownDelivering.ToString() +
                    "_Entity_" + this.Scheduler.CanonicalModel.ToString().ToLower() + "_Empresa_" +
                    engine.Empresa.ToString() + "_Revenda_"
                    + engine.Revenda.ToString());
            }
        }
    }
}
