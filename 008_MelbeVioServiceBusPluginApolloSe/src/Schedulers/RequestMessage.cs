/*
 * Runs the middleware's MessageDown process for one scheduler's canonical model and the engine's
 * Empresa/Revenda pair as a FluentScheduler job. A static lock provider, keyed by operation,
 * lowercased model, Empresa and Revenda, makes Execute return at once when that key is already
 * held. Scheduler and engine must be set before Execute runs, because the constructor does not set
 * them. Errors from the parallel workers are gathered: ArgumentExceptions are only logged, and the
 * rest are rethrown.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service.Schedulers
{
    using Schedulers = MelbeVio.ServiceBus.Data.Model.Configuration.Schedulers;

    public class RequestMessage : IJob
    {
        readonly ISDKLogger Logger;

        public Uri BaseUri { get; private set; }
        public Engine engine { get; set; }

        public Schedulers Scheduler { get; set; }

        public MelbeVioHelper MelbeVioHelper { get; private set; }
        public List<MelbeVioHelper> lstMelbeVioHelper { get; private set; }
        public IBusinessService Middleware { get; private set; }

        public SchedulerController SchedulerController { get; private set; }

        /// <summary>
        /// Static, so every RequestMessage instance shares it. For example, with Empresa 1 and
        /// Revenda 2 the key is "MessageDown_Entity_" followed by the lowercased model, then
        /// "_Empresa_1_Revenda_2".
        /// </summary>
        private static LockProviderV2<string> LockProvider = new LockProviderV2<string>();


        public RequestMessage(List<MelbeVioHelper> melbeVioHelper, ISDKLogger logger, SchedulerController schedulerController, IBusinessService business)
        {
            lstMelbeVioHelper = melbeVioHelper;
            Logger = logger;
            Middleware = business;
            SchedulerController = schedulerController;
        }

        /// <summary>
        /// Throws ApplicationException when Api.BaseUrl is null or empty. Execute does not read
        /// BaseUri.
        /// </summary>
        public void Init(ClientConfiguration clientConfig)
        {
            var apiSettings = clientConfig;
            if (String.IsNullOrEmpty(apiSettings.Api.BaseUrl))
                throw new ApplicationException("ErpApi.BaseUrl não configurada.");

            BaseUri = new Uri(apiSettings.Api.BaseUrl);
        }

        /// <summary>
        /// When true, Execute works on a JSON copy of the scheduler limited to 10 records to
        /// deliver, 1 per request, intervals of 60 and a single thread. This leaves this.Scheduler
        /// unchanged.
        /// </summary>
        public bool RunMinimumTask = false;
        public void Execute()
        {
            if(LockProvider.Contains(MessageOperation.MessageDown.ToString()+"_Entity_"+this.Scheduler.CanonicalModel.ToString().ToLower()+"_Empresa_"+engine.Empresa.ToString()+"_Revenda_"+engine.Revenda.ToString()))
            {
                Console.WriteLine($"Execute RequestMessage - SchedulerController.Contains --> Já Existe SchedulerController --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");
                return;
            }

            try
            {
                LockProvider.Wait(MessageOperation.MessageDown.ToString()+"_Entity_"+this.Scheduler.CanonicalModel.ToString().ToLower()+"_Empresa_"+engine.Empresa.ToString()+"_Revenda_"+engine.Revenda.ToString());
                // Sched is the same object as this.Scheduler unless the minimum-task branch swaps
                // in a copy.
                Schedulers Sched = new Schedulers();
                Sched = this.Scheduler;
                // This returns null if no helper matches the pair, and the next line then throws.
                // That exception is logged and rethrown by the general catch. The helper is a
                // shared list element, so setting Model and version changes it for later runs as
                // well.
                MelbeVioHelper = lstMelbeVioHelper.Where(c=>c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();

                // Seta o model como o do agendamento.
                MelbeVioHelper.Model = this.Scheduler.CanonicalModel;
                MelbeVioHelper.CanonicalModelVersion = this.Scheduler.CanonicalModelVersion;

                // Setando a entidade com base no cannonical model do agendamento.
                Type entity = EntityFactory.Get(this.Scheduler.CanonicalModel, engine);

                // A Threads value of zero or less still gives one worker. Threads = 4 gives four
                // iterations.
                int Ths = this.Scheduler.Threads > 0 ? this.Scheduler.Threads : 1;

                if (RunMinimumTask)
                {
                    // The serialize-and-deserialize round trip builds a separate object, so the
                    // overrides below do not touch the configured scheduler.
                    string SchedJson = JsonConvert.SerializeObject(this.Scheduler);
                    Sched = JsonConvert.DeserializeObject<Schedulers>(SchedJson);
                    Sched.TotalRecordsToDelivery = 10;
                    Sched.RequestRecords = 1;
                    Sched.IntervalToRun.In = 60;
                    Sched.IntervalToRun.Delivery = 60;
                    Ths = 1;
                }

                ConcurrentQueue<Exception> exceptions = new ConcurrentQueue<Exception>();

                Program.LoadingSettings();
                
                // Settings are reloaded first, so the engine is swapped for its fresh entry from
                // AppSettings. If that entry is missing, the current engine is kept.
                engine = ( Program.AppSettings.Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).FirstOrDefault()) ?? engine;

                // With 8 iterations on a 4-core machine, at most 4 run at once.
                var comFor = new ParallelOptions() { MaxDegreeOfParallelism = Environment.ProcessorCount };
                // Nothing runs, and no error is raised, while any active scheduler is in full
                // loading or the engine has full loading enabled.
                if (engine.Plugin.Schedulers.Where(x => x.Active && x.FullLoading).Count() == 0 && !engine.EnabledFullLoading)
                    // Each iteration waits for its run, so the lock is held until every run ends.
                    Parallel.For(0, Ths, comFor, index =>
                    {
                        try
                        {                            
                            Console.WriteLine($"Task RequestMessage - start working. --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");
                            // Blocks the worker until the asynchronous process finishes.
                            Middleware.BeginProcess<object>(MessageOperation.MessageDown, Sched, entity, engine, Program.AppSettings).GetAwaiter().GetResult();
                            Console.WriteLine($"Task RequestMessage - finished working. --> {this.Scheduler.CanonicalModel.ToString()} - Empresa: {engine.Empresa} - Revenda: {engine.Revenda}");
                        }
                        catch (Exception inEx)
                        {
                            exceptions.Enqueue(inEx);
                        }
                    });

                // The workers' errors are rethrown together and sorted by the catch below.
                if (exceptions.Count > 0) throw new AggregateException(exceptions);
            }
            catch (AggregateException aggEx)
            {
                // Collects every non-argument error so they can be rethrown together.
                List<Exception> ikPendent = new List<Exception>();
                foreach (Exception ex in aggEx.Flatten().InnerExceptions)
                {
                    if (ex is ArgumentException)
                        Logger.LogError(ex, "REQUEST SERVICE EXCEPTION");
                    else
                        ikPendent.Add(ex);
                }

                // This throw leaves the method. The catch below does not handle it, because a
                // catch clause never catches exceptions thrown from a sibling catch.
                if (ikPendent.Count > 0)
                    throw new AggregateException(ikPendent);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "REQUEST SERVICE EXCEPTION");
                throw ex;
            }
            finally
            {
                // The key is rebuilt from the reloaded engine, which has the same company and branch.
                LockProvider.Release(MessageOperation.MessageDown.ToString()+"_Entity_"+this.Scheduler.CanonicalModel.ToString().ToLower()+"_Empresa_"+engine.Empresa.ToString()+"_Revenda_"+engine.Revenda.ToString());
            }            
        }

    }
}
