/*
 * Describes, in JSON form, one company/branch pair's message stages: In, Out, Feedback,
 * DeliveringIn and DeliveringOut. Each stage is a Process entry. The JsonProperty names fix the
 * wire names, so FeedBack is read and written as "Feedback" and Name as "name".
 */
using Newtonsoft.Json;
using System;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service.models
{
    public class MessageModel
    {
        [JsonProperty("Empresa")]
        public int Empresa { get; set; }
        [JsonProperty("Revenda")]
        public int Revenda { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("In")]
        public Process In { get; set; }
        [JsonProperty("Out")]
        public Process Out { get; set; }
        [JsonProperty("Feedback")]
        public Process FeedBack { get; set; }
        [JsonProperty("DeliveringIn")]
        public Process DeliveringIn { get; set; }
        [JsonProperty("DeliveringOut")]
        public Process DeliveringOut { get; set; }
    }

    /// <summary>
    /// Holds the timing state of one stage. Nothing here derives Next from Last and Interval.
    /// </summary>
    public class Process
    {
        public bool Active { get; set; }
        public int Interval { get; set; }
        public DateTime Last { get; set; }
        public DateTime Next { get; set; }
    }
}
