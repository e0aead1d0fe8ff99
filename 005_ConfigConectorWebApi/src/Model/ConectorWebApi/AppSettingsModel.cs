/*
 * Newtonsoft.Json shapes for the web API's own settings and for per-client monitor settings.
 * AppSettingsModel covers the top-level sections. ClientSettingsModel leads through Plugin to a
 * list of SchedulerModel entries, each with its own run intervals, database settings and weekly
 * start and stop times. The types only carry data; the JsonProperty strings fix the keys that are
 * read and written.
 */
using ConfigConectorWebApi.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ConfigConectorWebApi.Model.ConectorWebApi
{ 
    /// <summary>
    /// Top-level sections. MongoDbSettingsModel is also used inside each SchedulerModel, so a
    /// change to its keys affects both places.
    /// </summary>
    public class AppSettingsModel
    {
        [JsonProperty("Logging")]
        public LoggingModel Logging { get; set; }
        [JsonProperty("AllowedHosts")]
        public string AllowedHosts { get; set; }
        [JsonProperty("MongoDbSettings")]
        public MongoDbSettingsModel MongoDbSettings { get; set; }
        [JsonProperty("TokenClients")]
        public TokenClientsModel TokenClients { get; set; }
    }

    /// <summary>
    /// One weekday entry. DayOfTheWeek, Start and Stop are kept as strings, so nothing here checks
    /// their format.
    /// </summary>
    public class MonitorServicesConectorWeek
    {
        [JsonProperty("DayOfTheWeek")]
        public string DayOfTheWeek { get; set; }
        [JsonProperty("Start")]
        public string Start { get; set; }
        [JsonProperty("Stop")]
        public string Stop { get; set; }
    }

    public class ClientSettingsModel
    {
        [JsonProperty("Plugin")]
        public PluginModel Plugin { get; set; }
    }

    /// <summary>
    /// Has the same name as the scheduler interval type in ConfigConectorWebApi.Model.Conector but
    /// different fields; code importing both namespaces must say which one it means.
    /// </summary>
    public class IntervalToRunModel
    {
        [JsonProperty("TimeInterval")]
        public int TimeInterval { get; set; }
        [JsonProperty("TimeIntervalMonitorMongoDB")]
        public int TimeIntervalMonitorMongoDB { get; set; }
        [JsonProperty("TimeIntervalMonitorService")]
        public int TimeIntervalMonitorService { get; set; }
    }

    public class LoggingModel
    {
        [JsonProperty("LogLevel")]
        public LogLevelModel LogLevel { get; set; }
        [JsonProperty("NameFileLogMonitor")]
        public string NameFileLogMonitor { get; set; }
        [JsonProperty("EnabledLog")]
        public bool EnabledLog { get; set; }
    }

    public class LogLevelModel
    {
        [JsonProperty("Default")]
        public string Default { get; set; }
        [JsonProperty("Microsoft")]
        public string Microsoft { get; set; }
        /// <summary>
        /// The JSON key contains dots, which a C# identifier cannot, so the attribute maps the key
        /// to MicrosoftHostingLifetime.
        /// </summary>
        [JsonProperty("Microsoft.Hosting.Lifetime")]
        public string MicrosoftHostingLifetime { get; set; }
    }

    public class MongoDbSettingsModel
    {
        [JsonProperty("ConnectionString")]
        public string ConnectionString { get; set; }
        [JsonProperty("DatabaseName")]
        public string DatabaseName { get; set; }
    }

    public class PluginModel
    {
        [JsonProperty("ApplicationName")]
        public string ApplicationName { get; set; }
        [JsonProperty("Schedulers")]
        public List<SchedulerModel> Schedulers { get; set; }
    } 

    /// <summary>
    /// One monitored connector per Empresa and Revenda pair. The three ActiveMonitor flags are
    /// plain bools, so a missing key reads as false.
    /// </summary>
    public class SchedulerModel
    {
        [JsonProperty("ConectorApolloName")]
        public string ConectorApolloName { get; set; }
        [JsonProperty("ConectorApolloPath")]
        public string ConectorApolloPath { get; set; }
        [JsonProperty("Empresa")]
        public int Empresa { get; set; }
        [JsonProperty("Revenda")]
        public int Revenda { get; set; }
        [JsonProperty("Active")]
        public bool Active { get; set; }
        [JsonProperty("ActiveMonitorService")]
        public bool ActiveMonitorService { get; set; }
        [JsonProperty("ActiveMonitorMongo")]
        public bool ActiveMonitorMongo { get; set; }
        [JsonProperty("ActiveMonitorServiceConector")]
        public bool ActiveMonitorServiceConector { get; set; }
        [JsonProperty("IntervalToRun")]
        public IntervalToRunModel IntervalToRun { get; set; }
        [JsonProperty("StartAt")]
        public string StartAt { get; set; }
        [JsonProperty("EndAt")]
        public string EndAt { get; set; }
        [JsonProperty("Runner")]
        public string Runner { get; set; }
        [JsonProperty("MongoDbSettings")]
        public MongoDbSettingsModel MongoDbSettings { get; set; }
        [JsonProperty("MonitorServicesConectorWeek")]
        public List<MonitorServicesConectorWeek> MonitorServicesConectorWeek { get; set; }
    }
}
