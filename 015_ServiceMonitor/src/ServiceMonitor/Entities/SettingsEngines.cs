/*
 * Defines the shapes of a JSON settings file: Settings holds a single Engine, while
 * SettingsEngines holds a list under the Engines key. Each Engine groups database connection
 * values, the API path and credentials, timeouts, delivery attempts and application identifiers.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ServiceMonitor.Entities
{
    public class Settings
    {
        public Engine Engine { get; set; }
    }
    public class SettingsEngines
    {
        [JsonProperty("Engines")]
        public List<Engine> Engines { get; set; }
    }
    public class Engine
    {
        public string CriptoKey { get; set; }
        public bool RunServices { get; set; }
        public string ServerType { get; set; }
        public string Server { get; set; }
        public int ServerPort { get; set; }
        public string Database { get; set; }
        public bool TrustedConnection { get; set; }
        public string DatabaseUser { get; set; }
        public string DatabasePassword { get; set; }
        public int ConnectionTimeout { get; set; }
        public int CommandTimeout { get; set; }
        public int DeliveryAttempts { get; set; }
        public string ApplicationId { get; set; }
        public string PathAPI { get; set; }
        public string UserAPI { get; set; }
        public string PasswordAPI { get; set; }
        public string SourceApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public string ConnectorName { get; set; }
    }
}
