// Stand-in for the FluentScheduler package: the job interface and the registry of schedules.
using System;
using System.Collections.Generic;

namespace FluentScheduler
{
    public interface IJob
    {
        void Execute();
    }

    /// <summary>
    /// Schedules collected here are handed to the JobManager by JobManager.Initialize.
    /// </summary>
    public class Registry
    {
        internal readonly List<Schedule> Schedules = new List<Schedule>();
        internal bool NonReentrant;

        public Schedule Schedule(Action job)
        {
            var schedule = new Schedule(job);
            Schedules.Add(schedule);
            return schedule;
        }

        /// <summary>
        /// No job of this registry, nor any added later to the JobManager, starts while its previous run is still executing.
        /// </summary>
        public void NonReentrantAsDefault()
        {
            NonReentrant = true;
        }
    }
}
