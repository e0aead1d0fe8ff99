/*
 * Carries a plugin's connection and service settings and builds its connection string the same two
 * ways Engine does, using User and Password in place of DatabaseUser and DatabasePassword. Only
 * Schedulers is read from or written to JSON; every other property is JsonIgnore and keeps its
 * default after deserialization until code fills it in.
 */
using Newtonsoft.Json;
using System;

namespace MelbeVio.ServiceBus.Data.Model.Configuration
{
    public class Plugin
    {
        [JsonIgnore]
        public string CriptoKey { get; set; }
        [JsonIgnore]
        public string Type { get; set; }
        [JsonIgnore]
        public string ServerType { get; set; }
        [JsonIgnore]
        public string Server { get; set; }
        [JsonIgnore]
        public string Database { get; set; }
        [JsonIgnore]
        public bool TrustedConnection { get; set; }
        [JsonIgnore]
        public string User { get; set; }
        [JsonIgnore]
        public string Password { get; set; }
        [JsonIgnore]
        public int ConnectionTimeout { get; set; }
        [JsonIgnore]
        public int CommandTimeout { get; set; }
        [JsonIgnore]
        public string ChangeTrakingContext { get; set; }
        [JsonIgnore]
        public string ChangeTrakingVersion { get; set; }
        [JsonIgnore]
        public string Token { get; set; }

        public Schedulers[] Schedulers { get; set; }
        [JsonIgnore]
        public string UriService { get; set; }

        /// <summary>
        /// Trusted connections give "Server=…;Database=…;Trusted_Connection=True;". Otherwise
        /// Password is passed through Cryptography.DecryptString with CriptoKey, and the string
        /// ends with Connection Timeout and no trailing semicolon. Server, Database and the
        /// credentials are all JsonIgnore, so they must be assigned before this call.
        /// </summary>
        public string GetConnectionString()
        {
            if (TrustedConnection)
                return "Server=" + Server + ";Database=" + Database + ";Trusted_Connection=True;";
            
            return string.Format("Server={0};Database={1};User Id={2};Password={3};Connection Timeout={4}", Server, Database, User, Cryptography.DecryptString(Password, CriptoKey), ConnectionTimeout);
            
        }
    }
}
