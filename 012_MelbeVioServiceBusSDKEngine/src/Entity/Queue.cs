/*
 * Describes one queue as the bus API reports it, with each JSON name set explicitly. It holds the
 * Empresa and Revenda numbers, the producer application, queue and topic ids, and an approximate
 * message count stored as a 64-bit integer.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Engine.Entity
{
    public class Queue
    {
        [JsonProperty("empresa")]
        public Int32 Empresa { get; set; }

        [JsonProperty("revenda")]
        public Int32 Revenda { get; set; }

        [JsonProperty("producerApplicationId")]
        public string ProducerApplicationId { get; set; }

        [JsonProperty("queueId")]
        public string QueueId { get; set; }

        [JsonProperty("topicId")]
        public string TopicId { get; set; }

        [JsonProperty("approximateNumberOfMessages")]
        public Int64 ApproximateNumberOfMessages { get; set; }    
    }
}
