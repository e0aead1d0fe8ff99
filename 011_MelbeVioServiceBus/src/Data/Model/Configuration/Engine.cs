/*
 * Holds the per-engine settings read with Newtonsoft.Json from a settings file, where
 * EnginesConfig maps the file's top level and its Engines list holds one Engine per entry, and
 * builds each engine's connection string. Properties marked JsonIgnore, such as CriptoKey and
 * RegisterNumberDelivery, are skipped when reading and writing. After deserialization they stay at
 * their defaults until code assigns them. GetConnectionString is the only behaviour here; every
 * other member is plain data.
 */
using Newtonsoft.Json;
using System;

namespace MelbeVio.ServiceBus.Data.Model.Configuration
{
    public class Engine
    {
        public Engine() { }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public bool Active { get; set; }
        public string ApplicationName { get; set; }
        public string ConnectorName { get; set; }
        public bool RunServices { get; set; }
        public string ServerType { get; set; }
        public string Server { get; set; }
        public int ServerPort { get; set; }
        public string Database { get; set; }
        public int TtlIndexesExpirationHours { get; set; }
        public int MinConnectionPoolSize { get; set; }
        public int MaxConnectionPoolSize { get; set; }
        public int WaitQueueSize { get; set; }
        public int WaitQueueTimeout { get; set; }
        public int MaxConnectionIdleTime { get; set; }
        public bool TrustedConnection { get; set; }
        public string DatabaseUser { get; set; }
        public string DatabasePassword { get; set; }

        public int ConnectionTimeout { get; set; }
        public int CommandTimeout { get; set; }
        /// <summary>
        /// Nullable, so a key missing from the file reads as null rather than 0, and callers can
        /// tell "not set" from zero.
        /// </summary>
        public int? HttpRequestTimeOut { get; set; }

        public int VisibilityTimeout { get; set; }

        public string ApplicationId { get; set; }
        public string SourceApplicationId { get; set; }

        public string PathAPI { get; set; }
        public string UserAPI { get; set; }
        public string PasswordAPI { get; set; }

        public Plugin Plugin { get; set; }

        public string IntegrationType { get; set; }

        public int StartConectorReapeterTime { get; set; }
        public int VerifyJobTime { get; set; }
        public int VerifyCheckListJobTime { get; set; }

        /// <summary>
        /// As with the other bool? flags here, null means the key was absent, which is distinct
        /// from an explicit false.
        /// </summary>
        public bool? ActiveProcessLog { get; set; }

        public bool? ActiveBeltaroIntegrationLogErro { get; set; }
        /// <summary>
        /// Never read from or written to the file, yet it is the key passed with DatabasePassword
        /// to Cryptography.DecryptString, so it has to be assigned in code before
        /// GetConnectionString takes the non-trusted branch.
        /// </summary>
        [JsonIgnore]
        public string CriptoKey { get; set; }
        public bool EnabledFullLoading { get; set; }

        /// <summary>
        /// Set at run time from the scheduler's TotalRecordsToDelivery; not kept in the settings file.
        /// </summary>
        [JsonIgnore]
        public int RegisterNumberDelivery { get; set; }

        public bool? ActiveDeleteFileLogging { get; set; }

        public int DayNotDeleteFileLogging { get; set; }

        public string PathDeleteFileLogging { get; set; }

        /// <summary>
        /// Chooses one of two formats from TrustedConnection. Trusted: Server "srv" and Database
        /// "db" give "Server=srv;Database=db;Trusted_Connection=True;", ignoring DatabaseUser,
        /// DatabasePassword and ConnectionTimeout. Otherwise DatabasePassword goes through
        /// Cryptography.DecryptString with CriptoKey, giving e.g. "Server=srv;Database=db;User
        /// Id=u;Password=&lt;decrypted&gt;;Connection Timeout=30", with no trailing semicolon.
        /// </summary>
        public string GetConnectionString()
        {
            // Returning here skips the decryption call, so a trusted connection needs neither
            // CriptoKey nor DatabasePassword.
            if (TrustedConnection)
                return "Server=" + Server + ";Database=" + Database + ";Trusted_Connection=True;";

           return string.Format("Server={0};Database={1};User Id={2};Password={3};Connection Timeout={4}", Server, Database, DatabaseUser, Cryptography.DecryptString(DatabasePassword, CriptoKey), ConnectionTimeout);
           
        }

    }

    public class EnginesConfig
    {
        public EnginesConfig()
        {
            // Starts as an empty list so that a file with no Engines key still yields a list that
            // can be iterated without a null check.
            Engines = new System.Collections.Generic.List<Engine>();
        }
        public System.Collections.Generic.List<Engine> Engines { get; set; }

        /// <summary>
        /// The file's other top-level sections, such as "Application", read with it and written
        /// back when it is saved.
        /// </summary>
        [JsonExtensionData]
        private System.Collections.Generic.IDictionary<string, Newtonsoft.Json.Linq.JToken> sections;
    }

    public class IntervalToRun
    {
        public int In { get; set; }
        public int Out { get; set; }
        public int Delivery { get; set; }
    }
}
