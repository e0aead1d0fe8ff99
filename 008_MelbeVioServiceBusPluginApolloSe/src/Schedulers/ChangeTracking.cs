/*
 * Runs one MessageUp change-tracking pass as a FluentScheduler job for one canonical model of one
 * Empresa and Revenda. A static LockProvider, keyed by model, Empresa and Revenda, makes a tick
 * return at once while another pass for the same key is running. When full loading is on for the
 * model, the pass becomes an unstarted task in a static list. The whole set for that Empresa and
 * Revenda starts together once enough tasks are queued. Otherwise the pass runs inline and the job
 * waits for it. Failures arrive as AggregateException: ArgumentExceptions are logged and dropped,
 * and the rest are rethrown.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Engine.Http;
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
    /// Each resolution creates a new instance, but the task list, name list, lockObject and
    /// LockProvider are static, so all ChangeTracking objects in the process share them.
    /// </summary>
    public class ChangeTracking : IJob
    {
        private readonly ISDKLogger Logger;

        static List<Sequencia> lstSequenciaUp = new();
        private static object lockObject = new object();


        /// <summary>
        /// engine and Scheduler must be set before Execute, since every lock key, settings query
        /// and log line reads them.
        /// </summary>
        public Engine engine { get; set; }
        public MelbeVio.ServiceBus.Data.Model.Configuration.Schedulers Scheduler { get; set; }
        public MelbeVioHelper MelbeVioHelper { get; private set; }
        public List<MelbeVioHelper> lstMelbeVioHelper { get; private set; }
        public IBusinessService Middleware { get; private set; }
        public SchedulerController SchedulerController { get; private set; }
        
        public ClientConfiguration clientConfiguration { get; set; }
        public Uri BaseUri { get; private set; }


        /// <summary>
        /// Stores the injected collaborators; of these, Execute uses only the logger and
        /// Middleware, which runs the actual pass.
        /// </summary>
        public ChangeTracking(List<MelbeVioHelper> melbeVioHelper, ISDKLogger logger, IBusinessService business, SchedulerController schedulerController)
        {
            lstMelbeVioHelper = melbeVioHelper;
            Logger = logger;
            Middleware = business;
            SchedulerController = schedulerController;
        }

        /// <summary>
        /// Throws ApplicationException when the client API base URL is null or empty, so a missing
        /// setting stops start-up here; a malformed URL makes the Uri constructor throw instead.
        /// </summary>
        public void Init(ClientConfiguration clientConfig)
        {
            var erpApiSection = clientConfig;
            if (string.IsNullOrEmpty(erpApiSection.Api.BaseUrl)) throw new ApplicationException("ErpApi.BaseUrl não configurada.");
            BaseUri = new Uri(erpApiSection.Api.BaseUrl);
        }

        /// <summary>
        /// Holds one entry per model, Empresa and Revenda whose full-loading pass is queued or
        /// running; the code below reads or changes it only while holding lockObject.
        /// </summary>
        static List<taskSequence> lstTasks = new();
        static List<string> lstSchedulerName = new();

        /// <summary>
        /// Static, so two ticks for the same key see each other even when they come from different
        /// ChangeTracking instances.
        /// </summary>
        static LockProviderV2<string> LockProvider = new LockProviderV2<string>();

        public void Execute()
        {

            // The key has the form MessageUp_Entity_<model in lower
            // case>_Empresa_<empresa>_Revenda_<revenda>. If it is present, a pass for that triple
            // is still running, so this tick returns before the try and never reaches the finally
            // that would release the other pass's key.
            if (LockProvider.Contains(MessageOperation.MessageUp.ToString() + "_Entity_" + Scheduler.CanonicalModel.ToString().ToLower() + "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString()))
            {
                Console.WriteLine(string.Format("Execute ChangeTracking - SchedulerController.Contains --> Já Existe SchedulerController --> {0} - Empresa: {1} - Revenda: {2}", Scheduler.CanonicalModel.ToString(), (int)engine.Empresa, (int)engine.Revenda));
                return;
            }               

            try
            {
                // Taken inside the try, so the finally releases it on every exit, including
                // exceptions.
                LockProvider.Wait(MessageOperation.MessageUp.ToString() + "_Entity_" + Scheduler.CanonicalModel.ToString().ToLower() + "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString());                
                Logger.LogInformation(Scheduler.CanonicalModel.ToString() + string.Format(" : ChangeTracking - Empresa: {0} , Revenda: {1}", (int)engine.Empresa, (int)engine.Revenda));
                Logger.LogInformation(Scheduler.CanonicalModel.ToString() + string.Format(" : ENTROU NO CHANGETRACKING - Empresa: {0} , Revenda: {1}", (int)engine.Empresa, (int)engine.Revenda));
                // Resolved from the engine as it was before the refresh below; only the
                // non-full-loading path passes this type to BeginProcess.
                Type entity = ExternalServices.Api.Services.Apollo.Factories.EntityFactory.Get(Scheduler.CanonicalModel, engine);

                int numberOfThreads = Scheduler.Threads > 0 ? Scheduler.Threads : 1;
                // Filled by the task bodies below, each of which rethrows what it collected as an
                // AggregateException.
                ConcurrentQueue<Exception> exceptions = new();

                // Settings are reloaded on every tick, and the entry with the same Empresa and
                // Revenda replaces engine; the old engine is kept if none matches. Because the
                // match is on those two fields, the key rebuilt in the finally equals the one
                // taken above.
                Program.LoadingSettings();

                 engine = Program.AppSettings
                   .Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).FirstOrDefault() ?? engine;

                // Example: if this model has an active FullLoading scheduler and
                // EnabledFullLoading is true, this branch runs. If EnabledFullLoading is true but
                // this model has no such scheduler, the else branch does nothing, because it acts
                // only when full loading is disabled.
                if (engine.Plugin.Schedulers.Where(x => x.Active == true && x.FullLoading == true && x.CanonicalModel == Scheduler.CanonicalModel).Count() > 0 && engine.EnabledFullLoading == true)
                {

                    // At most one pending task per model/company/branch is kept. It is created
                    // unstarted (new Task), so it only runs once all siblings are queued. Every
                    // use of the shared list holds lockObject, as models run on their own threads.
                    lock (lockObject)
                    if (lstTasks != null &&  lstTasks.Where(x => x.Name.Equals(Scheduler.CanonicalModel.ToString()) && x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).Count() == 0)
                    {
                        // The lambda captures this instance's Scheduler, engine and exceptions, so
                        // the task keeps using them after Execute has returned and released its
                        // key.
                        lstTasks.Add(new taskSequence
                        {
                            Name = Scheduler.CanonicalModel.ToString(),
                            Empresa = (int)engine.Empresa,
                            Revenda = (int)engine.Revenda,
                            task = new Task(() =>
                            {

                                try
                                {
                                    Console.WriteLine(string.Format("Task ChangeTracking - start working.--> {0} - Empresa: {1} - Revenda: {2}", Scheduler.CanonicalModel.ToString(), (int)engine.Empresa, (int)engine.Revenda));

                                    // Waited on here, so the task runs until the work ends and its
                                    // failure stays in the task.
                                    Middleware.BeginProcess<object>(MessageOperation.MessageUp, Scheduler, Scheduler.CanonicalModel, engine, Program.AppSettings).GetAwaiter().GetResult();

                                    Console.WriteLine(string.Format("Task ChangeTracking - finished working.--> {0} - Empresa: {1} - Revenda: {2}", Scheduler.CanonicalModel.ToString(), (int)engine.Empresa, (int)engine.Revenda));
                                }
                                catch (Exception ex)
                                {
                                    exceptions.Enqueue(ex);
                                }
                                finally
                                {
                                    // The task removes its own entry when it ends, failed or not, which
                                    // lets a later tick queue a fresh task for the same model.
                                    lock (lockObject)
                                    if (lstTasks.Count() > 0)
                                    {
                                        taskSequence taskRemove = lstTasks.Where(x => x.Name.Equals(Scheduler.CanonicalModel.ToString()) && x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).FirstOrDefault();
                                        if (taskRemove != null)
                                            lstTasks.Remove(taskRemove);
                                    }
                                }


                                if (exceptions.Count > 0) throw new AggregateException(exceptions);




                            })
                        });
                    }
                    
                    try
                    {
                        // The set starts only when this Empresa and Revenda has as many queued
                        // tasks as there are active full-loading schedulers in total. Example:
                        // with three such schedulers, the first two ticks only queue, and the tick
                        // that adds the third starts all three. Execute then returns without
                        // waiting for them.
                        lock (lockObject)
                        if (lstTasks.Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).Count() == (engine.Plugin.Schedulers.Where(x => x.Active == true && x.FullLoading == true)).Count())
                        {
                            // OrderBy is stable, so tasks with equal Id keep the order in which
                            // they were added.
                            lstTasks = lstTasks.OrderBy(x => x.Id).ToList();
                            List<Task> tasks = lstTasks.Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).Select(x => x.task).ToList();
                            for (int i = 0; i < tasks.Count(); i++)
                            {
                                // Starts only tasks not started yet: Start throws on a task that
                                // has run. Tasks that are running or waiting are left alone.
                                if (tasks[i].Status == TaskStatus.Created)
                                    tasks[i].Start();
                            }
                        }
                    }
                    finally
                    {

                    }

                }
                else
                {
                    if (engine.EnabledFullLoading == false)
                    {
                        // Wait blocks the job until the pass ends. A failure reaches the catch
                        // below as an AggregateException wrapping the one thrown inside, and
                        // Flatten unwraps it.
                        Task.Run(async () =>
                        {

                            try
                            {
                                Console.WriteLine(string.Format("Task ChangeTracking - start working.--> {0} - Empresa: {1} - Revenda: {2}", Scheduler.CanonicalModel.ToString(), (int)engine.Empresa, (int)engine.Revenda));

                                // Unlike the full-loading path, this passes the entity type from
                                // the factory rather than the canonical model.
                                await Middleware.BeginProcess<object>(MessageOperation.MessageUp, Scheduler, entity, engine, Program.AppSettings);

                                Console.WriteLine(string.Format("Task ChangeTracking - finished working.--> {0} - Empresa: {1} - Revenda: {2}", Scheduler.CanonicalModel.ToString(), (int)engine.Empresa, (int)engine.Revenda));
                            }
                            catch (Exception ex)
                            {
                                exceptions.Enqueue(ex);
                            }

                            if (exceptions.Count > 0) throw new AggregateException(exceptions);

                        }).Wait();
                    }

                }

            }
            catch (AggregateException exc)
            {
                // ArgumentExceptions are only logged. If every inner exception is one, Execute
                // ends normally after the key is released.
                List<Exception> serviceBusErrors = new List<Exception>();
                foreach (Exception inner in exc.Flatten().InnerExceptions)
                {
                    if (inner is ArgumentException)
                    {
                        Logger.LogError(inner, "REQUEST SERVICE EXCEPTION");
                    }
                    else
                    {
                        serviceBusErrors.Add(inner);
                    }
                }

                if (serviceBusErrors.Count > 0)
                {
                    // It is thrown from a catch clause, so the general catch below neither logs
                    // nor rethrows it.
                    throw new AggregateException(serviceBusErrors);
                }

            }
            catch (Exception e)
            {
                // Any other exception is logged and then passed back up to the scheduler.
                Logger.LogError(e, "CHANGE TRACKING SERVICE EXCEPTION \r\n");
                throw e;
            }
            finally
            {
                LockProvider.Release(MessageOperation.MessageUp.ToString() + "_Entity_" + Scheduler.CanonicalModel.ToString().ToLower() + "_Empresa_" + engine.Empresa.ToString() + "_Revenda_" + engine.Revenda.ToString());                
            }

        }
    }

    /// <summary>
    /// Plain holder of an id, a name and a full-loading flag; the static lstSequenciaUp list is
    /// typed with it.
    /// </summary>
    public class Sequencia
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool FullLoading { get; set; }

        
    }



    /// <summary>
    /// An entry in lstTasks. Name, Empresa and Revenda form the key that is matched both when a
    /// task is added and when it is removed, and task holds the pass, created unstarted.
    /// </summary>
    public class taskSequence
    {
        public int Id { get; set; }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string Name { get; set; }
        public Task task { get; set; }
        public bool Run { get; set; }
    }
}
