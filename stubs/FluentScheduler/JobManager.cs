// Stand-in for the FluentScheduler package: runs the schedules on timers and reports each run.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace FluentScheduler
{
    public static class JobManager
    {
        private static readonly object sync = new object();
        private static readonly List<Schedule> schedules = new List<Schedule>();
        private static bool running = true;
        private static bool nonReentrant;

        public static event Action<JobStartInfo> JobStart;
        public static event Action<JobEndInfo> JobEnd;
        public static event Action<JobExceptionInfo> JobException;

        public static IEnumerable<Schedule> AllSchedules
        {
            get { lock (sync) return schedules.ToList(); }
        }

        public static void Initialize(Registry registry)
        {
            lock (sync)
                nonReentrant = registry.NonReentrant;
            foreach (var schedule in registry.Schedules)
                Add(schedule);
            Start();
        }

        public static void AddJob(IJob job, Action<Schedule> schedule)
        {
            AddJob(job.Execute, schedule);
        }

        public static void AddJob(Action job, Action<Schedule> schedule)
        {
            var item = new Schedule(job);
            schedule(item);
            Add(item);
        }

        public static void RemoveJob(string name)
        {
            lock (sync)
                foreach (var schedule in schedules.Where(s => s.Name == name).ToList())
                    Remove(schedule);
        }

        public static void RemoveAllJobs()
        {
            lock (sync)
                foreach (var schedule in schedules.ToList())
                    Remove(schedule);
        }

        /// <summary>
        /// Resumes every schedule; a run missed while stopped starts at once.
        /// </summary>
        public static void Start()
        {
            lock (sync)
            {
                running = true;
                schedules.ForEach(Arm);
            }
        }

        public static void Stop()
        {
            lock (sync)
            {
                running = false;
                schedules.ForEach(s => s.Timer.Change(Timeout.Infinite, Timeout.Infinite));
            }
        }

        private static void Add(Schedule schedule)
        {
            lock (sync)
            {
                if (schedule.RunNow)
                    schedule.NextRun = DateTime.Now;
                else if (schedule.Interval.HasValue)
                    schedule.NextRun = DateTime.Now + schedule.Interval.Value;
                else
                    return;
                schedule.NonReentrant |= nonReentrant;
                schedule.Timer = new Timer(_ => Run(schedule));
                schedules.Add(schedule);
                if (running)
                    Arm(schedule);
            }
        }

        private static void Remove(Schedule schedule)
        {
            schedules.Remove(schedule);
            schedule.Timer.Dispose();
        }

        private static void Arm(Schedule schedule)
        {
            var due = schedule.NextRun - DateTime.Now;
            schedule.Timer.Change(due < TimeSpan.Zero ? TimeSpan.Zero : due, Timeout.InfiniteTimeSpan);
        }

        private static void Run(Schedule schedule)
        {
            lock (sync)
            {
                if (!running || !schedules.Contains(schedule))
                    return;
                if (schedule.Interval.HasValue)
                {
                    var next = schedule.NextRun + schedule.Interval.Value;
                    schedule.NextRun = next > DateTime.Now ? next : DateTime.Now + schedule.Interval.Value;
                    Arm(schedule);
                }
                else
                    Remove(schedule);
                if (schedule.NonReentrant && schedule.Running)
                    return;
                schedule.Running = true;
            }

            var startTime = DateTime.Now;
            var watch = Stopwatch.StartNew();
            try { JobStart?.Invoke(new JobStartInfo { Name = schedule.Name, StartTime = startTime }); } catch { }
            try
            {
                schedule.Job();
            }
            catch (Exception ex)
            {
                try { JobException?.Invoke(new JobExceptionInfo { Name = schedule.Name, Exception = ex }); } catch { }
            }
            finally
            {
                DateTime? nextRun;
                lock (sync)
                {
                    schedule.Running = false;
                    nextRun = schedules.Contains(schedule) ? schedule.NextRun : null;
                }
                try { JobEnd?.Invoke(new JobEndInfo { Name = schedule.Name, StartTime = startTime, Duration = watch.Elapsed, NextRun = nextRun }); } catch { }
            }
        }
    }

    public class JobStartInfo
    {
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
    }

    public class JobEndInfo
    {
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public TimeSpan Duration { get; set; }
        public DateTime? NextRun { get; set; }
    }

    public class JobExceptionInfo
    {
        public string Name { get; set; }
        public Exception Exception { get; set; }
    }
}
