/*
 * Builds and tracks the recurring FluentScheduler jobs for each engine's schedulers, and keeps an
 * in-memory list of message operations in progress. Init first clears earlier jobs. It then
 * creates one job per direction through the injected factory, fills in that job's engine and
 * scheduler, and registers it with JobManager under a composed name; Stop later uses that name to
 * remove it. Separately, callers mark an operation as running with Add, test for it with Contains
 * and clear it with Remove. Entries are matched on operation, canonical model, Empresa and
 * Revenda, and each of these three calls retries up to three times when the list operation throws,
 * then rethrows.
 */
using FluentScheduler;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Conector.Middleware
{
    public sealed class SchedulerController
    {
        private List<Message> messagesRunnig;
        public List<Message> MessagesRunnig
        {
            get
            {
                // Created on first access, so callers of the property never see null.
                return this.messagesRunnig ?? (this.messagesRunnig = new List<Message>());
            }
        }

        /// <summary>
        /// Given a direction, returns the job instance that AddJob configures and registers.
        /// </summary>
        private readonly Func<MessageDirection, IJob> JobFactory;
        private readonly List<Engine> Engines;
        /// <summary>
        /// Holds the names of the jobs registered by AddJob and also serves as the lock object
        /// shared by Init and Stop.
        /// </summary>
        private readonly List<string> JobNames = new List<string>();

        public SchedulerController(Func<MessageDirection, IJob> jobFactory, List<Engine> engines)
        {
            this.JobFactory = jobFactory;
            this.Engines = engines;
        }

        /// <summary>
        /// Schedules the jobs of every active scheduler of every engine under the names the health
        /// check looks up: change tracking (IntervalToRun.Out) and outbound delivery when the
        /// scheduler sends (Services.Outbound), request (IntervalToRun.In) and inbound delivery when
        /// it receives (Services.Inbound); both deliveries run every IntervalToRun.Delivery seconds.
        /// The jobs it scheduled before are removed first, so two restarts at once leave one set.
        /// </summary>
        public void Init()
        {
            lock (JobNames)
            {
                // Stop takes the same lock; C# locks are reentrant on the same thread, so calling
                // it here does not block.
                Stop();
                foreach (var engine in Engines)
                    foreach (var scheduler in engine.Plugin.Schedulers.Where(s => s != null && s.Active))
                    {
                        if (scheduler.Services.Outbound)
                        {
                            AddJob("changetracking", MessageDirection.ChangeTracking, engine, scheduler, scheduler.IntervalToRun.Out);
                            AddJob("outboundmessage", MessageDirection.Outbound, engine, scheduler, scheduler.IntervalToRun.Delivery);
                        }
                        if (scheduler.Services.Inbound)
                        {
                            AddJob("requestmessage", MessageDirection.Request, engine, scheduler, scheduler.IntervalToRun.In);
                            AddJob("inboundmessage", MessageDirection.Inbound, engine, scheduler, scheduler.IntervalToRun.Delivery);
                        }
                    }
            }
        }

        private void AddJob(string job, MessageDirection direction, Engine engine, Schedulers scheduler, int interval)
        {
            // For example, job "changetracking" with Empresa 1, Revenda 2 and canonical model
            // Order gives "changetracking_1_2 - Order".
            var name = $"{job}_{engine.Empresa}_{engine.Revenda} - {scheduler.CanonicalModel}";
            // dynamic binds the two assignments at run time, so the job returned must expose
            // members named engine and Scheduler, or a RuntimeBinderException is thrown.
            dynamic instance = JobFactory(direction);
            instance.engine = engine;
            instance.Scheduler = scheduler;
            // The cast back to IJob keeps this call statically bound, which a lambda argument
            // requires; the interval is counted in seconds.
            JobManager.AddJob((IJob)instance, s => s.WithName(name).ToRunEvery(interval).Seconds());
            // Recorded so that Stop can remove exactly the jobs added here.
            JobNames.Add(name);
        }

        /// <summary>
        /// Removes the jobs that Init scheduled.
        /// </summary>
        public void Stop()
        {
            lock (JobNames)
            {
                JobNames.ForEach(JobManager.RemoveJob);
                // Cleared so that a later Init or Stop does not try to remove the same names
                // again.
                JobNames.Clear();
            }
        }

        public void Add(MessageOperation operation, CanonicalModel model, int empresa, int revenda)
        {
            // Starts at attempt 1 of at most 3.
            this.Add((operation), model, empresa, revenda, 1);
        }


        private void Add(MessageOperation operation, CanonicalModel model, int empresa, int revenda, int attempt)
        {
            try
            {
                // Does not check for an existing entry, so the same key can be added twice;
                // StartAt records the UTC time of adding.
                if (this.MessagesRunnig != null)
                    this.MessagesRunnig.Add(new Message { Operation = operation, Model = model, Empresa = empresa, Revenda = revenda, StartAt = DateTime.UtcNow });
            }
            catch (Exception ex)
            {
                // attempt is compared before it is incremented: calls made with attempt 1 and 2
                // retry, and the call with attempt 3 rethrows, giving three tries in total.
                if (attempt++ < 3)
                    this.Add(operation, model, empresa, revenda, attempt);
                else
                    throw ex;
            }
        }

        public bool Contains(MessageOperation operation, CanonicalModel model, int empresa, int revenda)
        {
            return this.Contains(operation, model, empresa, revenda, 1);
        }
        private bool Contains(MessageOperation operation, CanonicalModel model, int empresa, int revenda, int attempt)
        {
            try
            {
                // StartAt is not part of the match, and null entries are skipped.
                return this.MessagesRunnig != null && this.MessagesRunnig.Any(s => s != null && s.Operation == operation && s.Model == model && s.Empresa == empresa && s.Revenda == revenda);
            }
            catch (Exception ex)
            {
                if (attempt++ < 3)
                    return this.Contains(operation, model, empresa, revenda, attempt);
                else
                    throw ex;
            }
        }

        public void Remove(MessageOperation operation, CanonicalModel model, int empresa, int revenda)
        {
            this.Remove(operation, model, empresa, revenda, 1);
        }
        private void Remove(MessageOperation operation, CanonicalModel model, int empresa, int revenda, int attempt)
        {
            try
            {
                // Removes every matching entry, so one call clears all duplicates that Add may
                // have left.
                if (this.MessagesRunnig != null)
                    this.MessagesRunnig.RemoveAll(s => s != null && s.Operation == operation && s.Model == model && s.Empresa == empresa && s.Revenda == revenda);
            }
            catch (Exception ex)
            {
                if (attempt++ < 3)
                    this.Remove(operation, model, empresa, revenda, attempt);
                else
                    throw ex;
            }
        }
    }


    /// <summary>
    /// Describes one running message operation, identified by Empresa, Revenda, Operation and
    /// Model, with the UTC start time set by SchedulerController.Add.
    /// </summary>
    public class Message
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public MessageOperation Operation { get; set; }
        public CanonicalModel Model { get; set; }
        public DateTime StartAt { get; set; }
    }
}
