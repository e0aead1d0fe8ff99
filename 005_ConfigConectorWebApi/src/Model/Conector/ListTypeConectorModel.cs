/*
 * Newtonsoft.Json data shapes for a connector's configuration: API client credentials with their
 * company pairs, engine settings in a single form and a per-company list form, and scheduler
 * entries nested under an engine's plugin. The types hold no logic. Each JsonProperty string is
 * the exact key written on serialization, so renaming a C# property leaves the JSON unchanged,
 * while editing an attribute string changes the file format. The grid classes repeat nested shapes
 * as flat rows, and EngineModel repeats every EngineSimpleModel key, so a key change in one shape
 * usually has to be mirrored in its twin.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ConfigConectorWebApi.Model.Conector
{
    /// <summary>
    /// Connection data for one client API; the same five keys appear again, flattened, in
    /// SettingsClientsGridModel, so the two must stay in step. httpRequestTimeOut is a non-nullable
    /// int, so a file without that key reads as 0.
    /// </summary>
    public class ApiModel
    {
        [JsonProperty("baseURL")]
        public string baseURL { get; set; }
        [JsonProperty("user")]
        public string user { get; set; }
        [JsonProperty("pass")]
        public string pass { get; set; }
        [JsonProperty("secret")]
        public string secret { get; set; }
        [JsonProperty("httpRequestTimeOut")]
        public int httpRequestTimeOut { get; set; }
    }

    /// <summary>
    /// Wraps a single id so ApplicationIds serializes as an array of objects such as
    /// [{"ApplicationId": "a"}] rather than an array of strings; with no JsonProperty, the key is
    /// the property name.
    /// </summary>
    public class ApplicationIdsModel
    {
        public string ApplicationId { get; set; }
    }

    public class ClientConfigModel
    {
        [JsonProperty("empresa")]
        public int empresa { get; set; }
        [JsonProperty("revenda")]
        public int revenda { get; set; }
        /// <summary>
        /// With NullValueHandling.Ignore, a null integrationType is left out of the written JSON,
        /// and a JSON null is skipped when reading. FileUtil.WriteFileJson builds its patch with
        /// JObject.FromObject, so a null here keeps whatever value the file already holds.
        /// </summary>
        [JsonProperty("integrationType", NullValueHandling = NullValueHandling.Ignore)]
        public string integrationType { get; set; }
    }

    /// <summary>
    /// Has no JsonProperty, so the expected key is "Apis". FileUtil.ReadFileApisDefault fills it,
    /// and the wrapper that method returns for a missing or unreadable file still has Apis null.
    /// </summary>
    public class ListApisModel
    {
        public List<ApisModel> Apis { get; set; }
    }

    public class ApisModel
    {
        public string IntegrationType { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }

    /// <summary>
    /// Root shape read by FileUtil.ReadFileScheduleDefault under the key "Schedulers". The empty
    /// wrapper that method returns on failure leaves Schedulers null, so check it before iterating.
    /// </summary>
    public class ListSchedulerConectorModel
    {
        public List<SchedulerConectorModel> Schedulers { get; set; }
    }

    /// <summary>
    /// Flat row of a ClientsModel: clientConfig's empresa and revenda plus every api field, under
    /// the same JSON keys. integrationType has no column here.
    /// </summary>
    public class SettingsClientsGridModel
    {
        [JsonProperty("empresa")]
        public int empresa { get; set; }
        [JsonProperty("revenda")]
        public int revenda { get; set; }
        [JsonProperty("baseURL")]
        public string baseURL { get; set; }
        [JsonProperty("user")]
        public string user { get; set; }
        [JsonProperty("pass")]
        public string pass { get; set; }
        [JsonProperty("secret")]
        public string secret { get; set; }
        [JsonProperty("httpRequestTimeOut")]
        public int httpRequestTimeOut { get; set; }
    }

    /// <summary>
    /// Root of the client settings: the key "Clients" holds one ClientsModel per client, each
    /// pairing an api block with its clientConfig.
    /// </summary>
    public class SettingsClientsModel
    {
        [JsonProperty("Clients")]
        public List<ClientsModel> Clients { get; set; }
    }

    /// <summary>
    /// One engine's settings without a company pair. EngineModel carries every key here plus
    /// Empresa, Revenda, Active, IntegrationType and the nullable timing and logging options.
    /// Non-nullable ints and bools read as 0 and false when their key is absent.
    /// </summary>
    public class EngineSimpleModel : Interface.ITypeModel
    {
        [JsonProperty("ApplicationName")]
        public string ApplicationName { get; set; }
        [JsonProperty("ConnectorName")]
        public string ConnectorName { get; set; }
        [JsonProperty("RunServices")]
        public bool RunServices { get; set; }
        [JsonProperty("ServerType")]
        public string ServerType { get; set; }
        [JsonProperty("Server")]
        public string Server { get; set; }
        [JsonProperty("ServerPort")]
        public int ServerPort { get; set; }
        [JsonProperty("Database")]
        public string Database { get; set; }
        [JsonProperty("TtlIndexesExpirationHours")]
        public int TtlIndexesExpirationHours { get; set; }
        [JsonProperty("MaxConnectionPoolSize")]
        public int MaxConnectionPoolSize { get; set; }
        [JsonProperty("TrustedConnection")]
        public bool TrustedConnection { get; set; }
        [JsonProperty("DatabaseUser")]
        public string DatabaseUser { get; set; }
        [JsonProperty("DatabasePassword")]
        public string DatabasePassword { get; set; }
        [JsonProperty("ConnectionTimeout")]
        public int ConnectionTimeout { get; set; }
        [JsonProperty("CommandTimeout")]
        public int CommandTimeout { get; set; }
        [JsonProperty("HttpRequestTimeOut")]
        public int HttpRequestTimeOut { get; set; }
        [JsonProperty("DeliveryAttempts")]
        public int DeliveryAttempts { get; set; }
        [JsonProperty("VisibilityTimeout")]
        public int VisibilityTimeout { get; set; }
        [JsonProperty("ApplicationId")]
        public string ApplicationId { get; set; }
        [JsonProperty("SourceApplicationId")]
        public string SourceApplicationId { get; set; }
        [JsonProperty("PathAPI")]
        public string PathAPI { get; set; }
        [JsonProperty("UserAPI")]
        public string UserAPI { get; set; }
        [JsonProperty("PasswordAPI")]
        public string PasswordAPI { get; set; }
        [JsonProperty("Plugin")]
        public PluginConectorModel Plugin { get; set; }
        [JsonProperty("EnabledFullLoading")]
        public bool EnabledFullLoading { get; set; }
    }

    /// <summary>
    /// Wraps one EngineSimpleModel under the key "Engine", so the file has the form {"Engine":
    /// {...}}.
    /// </summary>
    public class EngineSimple : Interface.ITypeModel
    {
        [JsonProperty("Engine")]
        public EngineSimpleModel Engine { get; set; }
    }

    /// <summary>
    /// Wraps the per-company list under "Engines"; because the property is declared as IList,
    /// Newtonsoft fills it with a List when reading.
    /// </summary>
    public class EnginesModel : Interface.ITypeModel
    {
        [JsonProperty("Engines")]
        public IList<EngineModel> Engines { get; set; }
    }
    
    /// <summary>
    /// One engine entry per Empresa and Revenda pair. The options typed int? and bool? read as null
    /// when their key is missing, so code can tell an unset option from an explicit 0 or false; the
    /// non-nullable fields cannot make that distinction.
    /// </summary>
    public class EngineModel : Interface.ITypeModel
    {
        [JsonProperty("Empresa")]
        public int Empresa { get; set; }
        [JsonProperty("Revenda")]
        public int Revenda { get; set; }
        [JsonProperty("Active")]
        public bool Active { get; set; }
        [JsonProperty("ApplicationName")]
        public string ApplicationName { get; set; }
        [JsonProperty("ConnectorName")]
        public string ConnectorName { get; set; }
        [JsonProperty("RunServices")]
        public bool RunServices { get; set; }
        [JsonProperty("ServerType")]
        public string ServerType { get; set; }
        [JsonProperty("Server")]
        public string Server { get; set; }
        [JsonProperty("ServerPort")]
        public int ServerPort { get; set; }
        [JsonProperty("Database")]
        public string Database { get; set; }
        [JsonProperty("TtlIndexesExpirationHours")]
        public int TtlIndexesExpirationHours { get; set; }
        [JsonProperty("MaxConnectionPoolSize")]
        public int MaxConnectionPoolSize { get; set; }
        [JsonProperty("TrustedConnection")]
        public bool TrustedConnection { get; set; }
        [JsonProperty("DatabaseUser")]
        public string DatabaseUser { get; set; }
        [JsonProperty("DatabasePassword")]
        public string DatabasePassword { get; set; }
        [JsonProperty("ConnectionTimeout")]
        public int ConnectionTimeout { get; set; }
        [JsonProperty("CommandTimeout")]
        public int CommandTimeout { get; set; }
        [JsonProperty("HttpRequestTimeOut")]
        public int HttpRequestTimeOut { get; set; }
        [JsonProperty("DeliveryAttempts")]
        public int DeliveryAttempts { get; set; }
        [JsonProperty("VisibilityTimeout")]
        public int VisibilityTimeout { get; set; }
        [JsonProperty("ApplicationId")]
        public string ApplicationId { get; set; }
        [JsonProperty("SourceApplicationId")]
        public string SourceApplicationId { get; set; }
        [JsonProperty("PathAPI")]
        public string PathAPI { get; set; }
        [JsonProperty("UserAPI")]
        public string UserAPI { get; set; }
        [JsonProperty("PasswordAPI")]
        public string PasswordAPI { get; set; }
        [JsonProperty("Plugin")]
        public PluginConectorModel Plugin { get; set; }
        [JsonProperty("EnabledFullLoading")]
        public bool EnabledFullLoading { get; set; }
        [JsonProperty("IntegrationType")]
        public string IntegrationType { get; set; }
        [JsonProperty("VerifyJobTime")]
        public int? VerifyJobTime { get; set; }
        [JsonProperty("VerifyCheckListJobTime")]
        public int? VerifyCheckListJobTime { get; set; }
        [JsonProperty("StartConectorReapeterTime")]
        public int? StartConectorReapeterTime { get; set; }
        [JsonProperty("ActiveProcessLog")]
        public bool? ActiveProcessLog { get; set; }
        [JsonProperty("ActiveBeltaroIntegrationLogErro")]
        public bool? ActiveBeltaroIntegrationLogErro { get; set; }

        [JsonProperty("ActiveDeleteFileLogging")]
        public bool? ActiveDeleteFileLogging { get; set; }
        [JsonProperty("DayNotDeleteFileLogging")]
        public int? DayNotDeleteFileLogging { get; set; }
        [JsonProperty("PathDeleteFileLogging")]
        public string PathDeleteFileLogging { get; set; }
    }

    /// <summary>
    /// Nests schedulers under an engine, giving the path Engine.Plugin.Schedulers;
    /// ListSchedulerConectorModel uses the same SchedulerConectorModel type.
    /// </summary>
    public class PluginConectorModel
    {
        [JsonProperty("Schedulers")]
        public List<SchedulerConectorModel> Schedulers { get; set; }
    }

    /// <summary>
    /// One scheduled job. IntervalToRun and Services are nested objects. The last three ints are
    /// nullable, so a missing key gives null rather than 0. ApplicationIds and SourceApplicationIds
    /// are arrays of one-key objects.
    /// </summary>
    public class SchedulerConectorModel
    {
        [JsonProperty("CanonicalModel")]
        public string CanonicalModel { get; set; }
        [JsonProperty("CanonicalModelVersion")]
        public string CanonicalModelVersion { get; set; }
        [JsonProperty("RequestRecords")]
        public int RequestRecords { get; set; }
        [JsonProperty("TotalRecordsToDelivery")]
        public int TotalRecordsToDelivery { get; set; }
        [JsonProperty("Threads")]
        public int Threads { get; set; }
        [JsonProperty("Runner")]
        public string Runner { get; set; }
        [JsonProperty("StartAt")]
        public string StartAt { get; set; }
        [JsonProperty("EndAt")]
        public string EndAt { get; set; }
        [JsonProperty("IntervalToRun")]
        public IntervalToRunModel IntervalToRun { get; set; } 
        [JsonProperty("Active")]
        public bool Active { get; set; }
        [JsonProperty("KeyJson")]
        public string KeyJson { get; set; } 
        [JsonProperty("Services")]
        public ServicesModel Services { get; set; }
        [JsonProperty("FullLoading")]
        public bool FullLoading { get; set; }
        [JsonProperty("ExecutionSequence")]
        public int ExecutionSequence { get; set; }
        [JsonProperty("LimitRegisterSend")]
        public int? LimitRegisterSend { get; set; }
        [JsonProperty("DeliveryRepeatTime")]
        public int? DeliveryRepeatTime { get; set; }
        [JsonProperty("DeliveryAttempts")]
        public int? DeliveryAttempts { get; set; }
        [JsonProperty("ApplicationIds")]
        public List<ApplicationIdsModel> ApplicationIds{ get; set; }
        [JsonProperty("SourceApplicationIds")]
        public List<SourceApplicationIdsModel> SourceApplicationIds { get; set; }
    }

    /// <summary>
    /// Flattened row of a SchedulerConectorModel. IntervalToRun.In, Out and Delivery become
    /// IntervalToRunIn, IntervalToRunOut and IntervalToRunDelivery, and the four Services flags
    /// become the Services-prefixed bools. It has no JsonProperty, so its JSON keys are the
    /// property names, and it has no ApplicationIds or SourceApplicationIds columns.
    /// </summary>
    public class SchedulerSubGrid 
    {
        public string CanonicalModel { get; set; }
        public string CanonicalModelVersion { get; set; }
        public int RequestRecords { get; set; }
        public int TotalRecordsToDelivery { get; set; }
        public int Threads { get; set; }
        public string Runner { get; set; }
        public string StartAt { get; set; }
        public string EndAt { get; set; }
        public int IntervalToRunIn { get; set; }
        public int IntervalToRunOut { get; set; }
        public int IntervalToRunDelivery { get; set; }
        public bool Active { get; set; }
        public string KeyJson { get; set; }
        public bool ServicesFeedback { get; set; }
        public bool ServicesInbound { get; set; }
        public bool ServicesOutbound { get; set; }
        public bool ServicesTracking { get; set; }
        public bool FullLoading { get; set; }
        public int ExecutionSequence { get; set; }
        public int? LimitRegisterSend { get; set; }
        public int? DeliveryRepeatTime { get; set; }
        public int? DeliveryAttempts { get; set; }
    }

    /// <summary>
    /// The JSON keys differ in case: "feedback" and "tracking" are lowercase, while "Inbound" and
    /// "Outbound" are capitalized. Newtonsoft falls back to a case-insensitive match when reading,
    /// but written files use these exact spellings.
    /// </summary>
    public class ServicesModel
    {
        [JsonProperty("feedback")]
        public bool Feedback { get; set; }
        [JsonProperty("Inbound")]
        public bool Inbound { get; set; }
        [JsonProperty("Outbound")]
        public bool Outbound { get; set; }
        [JsonProperty("tracking")]
        public bool Tracking { get; set; }
    }

    /// <summary>
    /// Three run intervals read from the keys In, Out and Delivery; no unit is set here. A type
    /// with the same name but other fields exists in ConfigConectorWebApi.Model.ConectorWebApi, so
    /// a file importing both namespaces must qualify the name.
    /// </summary>
    public class IntervalToRunModel
    {
        [JsonProperty("In")]
        public int In { get; set; }
        [JsonProperty("Out")]
        public int Out { get; set; }
        [JsonProperty("Delivery")]
        public int Delivery { get; set; }
    }

    /// <summary>
    /// One entry of SettingsClientsModel.Clients: the lowercase keys "api" and "clientConfig" hold
    /// the nested objects, and a missing block reads as null.
    /// </summary>
    public class ClientsModel
    {
        [JsonProperty("api")]
        public ApiModel api { get; set; }
        [JsonProperty("clientConfig")]
        public ClientConfigModel clientConfig { get; set; }
    }

    /// <summary>
    /// Single-key wrapper, like ApplicationIdsModel, so SourceApplicationIds serializes as an array
    /// of objects.
    /// </summary>
    public class SourceApplicationIdsModel
    {
        public string SourceApplicationId { get; set;}
    }
}
