/*
 * Shape of an application's queue listing, which maps the JSON keys "queues" and "allowedTopics"
 * onto typed lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Engine.Entity
{
    public class AplicationQueues
    {
        [JsonProperty("queues")]
        public List<Queue> Queues { get; set; }
        [JsonProperty("allowedTopics")]
        public List<AllowedTopic> allowedTopics { get; set; }
    }
}
