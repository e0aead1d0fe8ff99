// Stand-in for the FluentScheduler package: one job with its name, first run and interval.
using System;
using System.Threading;

namespace FluentScheduler
{
    public class Schedule
    {
        internal readonly Action Job;
        internal TimeSpan? Interval;
        internal bool RunNow;
        internal bool NonReentrant;
        internal bool Running;
        internal Timer Timer;

        internal Schedule(Action job)
        {
            Job = job;
        }

        public string Name { get; private set; }

        public DateTime NextRun { get; internal set; }

        public Schedule WithName(string name)
        {
            Name = name;
            return this;
        }

        public Schedule ToRunNow()
        {
            RunNow = true;
            return this;
        }

        public TimeUnit ToRunEvery(int interval)
        {
            return new TimeUnit(this, interval);
        }

        public TimeUnit AndEvery(int interval)
        {
            return new TimeUnit(this, interval);
        }
    }

    public class TimeUnit
    {
        private readonly Schedule schedule;
        private readonly int interval;

        internal TimeUnit(Schedule schedule, int interval)
        {
            this.schedule = schedule;
            this.interval = interval;
        }

        /// <summary>
        /// Only Seconds exists in this stub, while FluentScheduler's TimeUnit also offers Minutes,
        /// Hours, Days, Weeks, Months and Years.
        /// </summary>
        public void Seconds() => schedule.Interval = TimeSpan.FromSeconds(interval);
    }
}
