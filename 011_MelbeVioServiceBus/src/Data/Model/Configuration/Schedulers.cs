/*
 * Holds one scheduled job's settings as read from JSON: the canonical model and version it
 * handles, record and thread counts, run window and interval, delivery limits and retries, and
 * application id lists. Tracking and Program carry JsonIgnore, so they are never read from or
 * written to JSON and must be set in code after the object is loaded.
 */
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Data.Model.Configuration
{
    public class Schedulers
    {
        /// <summary>
        /// StringEnumConverter writes the model as its member name, such as "stock", instead of its
        /// number, so renaming a member changes the JSON.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public Enumerator.CanonicalModel CanonicalModel { get; set; }

        public string CanonicalModelVersion { get; set; }
        public int RequestRecords { get; set; }
        public int TotalRecordsToDelivery { get; set; }
        public int Threads { get; set; }
        public string Runner { get; set; }
        public string StartAt { get; set; }
        public string EndAt { get; set; }
        public IntervalToRun IntervalToRun { get; set; }
        public bool Active { get; set; }

        public string KeyJson { get; set; }
        public Services Services { get; set; }
        [JsonIgnore]
        public Tracking Tracking { get; set; }

        [JsonIgnore]
        public object Program { get; set; }
        public bool FullLoading { get; set; }
        public int ExecutionSequence { get; set; }
        public int LimitRegisterSend { get; set; }
        public int DeliveryRepeatTime { get; set; }
        public int DeliveryAttempts { get; set; }
        public List<ApplicationIds> ApplicationIds { get; set; }
        public List<SourceApplicationIds> SourceApplicationIds { get; set; }

    }
}
