/*
 * Shapes of the settings of the watched connectors: an application name and a list of schedulers.
 * Each scheduler names a connector and its path, a company and a branch, and holds a main switch,
 * one switch per monitor job, the jobs' intervals, the connector's MongoDB settings and its weekly
 * run windows.
 */
using ConectorWebApi.Entity.Model.Conector;
using ConectorWebApi.Model.Interface;
using System.Collections.Generic;

namespace ConectorWebApi.Entity.Model
{
    /// <summary>
    /// The "Plugin" section of clientSettings.json: one scheduler per connector watched.
    /// </summary>
    public class PluginMonitor
    {
        public string ApplicationName { get; set; }
        public List<SchedulersMonitor> Schedulers { get; set; }
    }

    public class SchedulersMonitor
    {
        public string ConectorApolloName { get; set; }
        public string ConectorApolloPath { get; set; }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        /// <summary>
        /// Gates the whole entry, since Program.MainPricipal skips inactive schedulers before it
        /// reads any of the three flags below.
        /// </summary>
        public bool Active { get; set; }
        public bool ActiveMonitorService { get; set; }
        public bool ActiveMonitorMongo { get; set; }
        public bool ActiveMonitorServiceConector { get; set; }
        public IntervalToRun IntervalToRun { get; set; }
        public MongoDbSettings MongoDbSettings { get; set; }
        public List<MonitorServiceConector> MonitorServicesConectorWeek { get; set; }
    }

    /// <summary>
    /// Seconds between the monitor jobs' runs; TimeInterval is the connector's own interval.
    /// </summary>
    public class IntervalToRun
    {
        public int TimeInterval { get; set; }
        public int TimeIntervalMonitorMongoDB { get; set; }
        /// <summary>
        /// Program.MainPricipal uses this one value for both the service job and the
        /// service-connector job.
        /// </summary>
        public int TimeIntervalMonitorService { get; set; }
    }

    /// <summary>
    /// Handed to MongoContext, which opens a database only when settings are given.
    /// </summary>
    public class MongoDbSettings : IMongoDbSettingsModel
    {
        public string ConnectionString { get; set; }
        public string DatabaseName { get; set; }
    }
}
