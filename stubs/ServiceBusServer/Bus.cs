// Stand-in for the service bus HTTP API: topics, queues and messages kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace ServiceBusServer
{
    /// <summary>
    /// A queue belongs to one application and receives what one producer publishes on one topic.
    /// </summary>
    internal sealed class BusQueue
    {
        public string Id;
        public string ApplicationId;
        public string TopicId;
        public string ProducerApplicationId;
        public readonly List<BusMessage> Messages = new List<BusMessage>();
    }

    internal sealed class BusMessage
    {
        public string Id;
        public JsonNode Body;
        public string ReceiptId;
        public DateTime VisibleAt;
    }

    internal sealed class Bus
    {
        private readonly object sync = new object();
        private readonly List<BusQueue> queues = new List<BusQueue>();
        private readonly ILookup<string, (string TopicId, string ProducerApplicationId)> grants;

        /// <summary>
        /// The grants: for each application, the topics and producers it may consume.
        /// </summary>
        public Bus(ILookup<string, (string TopicId, string ProducerApplicationId)> grants)
        {
            this.grants = grants;
        }

        /// <summary>
        /// Returns the application's queue for the topic and producer, created on first call.
        /// </summary>
        public BusQueue Subscribe(string topicId, string applicationId, string producerApplicationId)
        {
            lock (sync)
            {
                var queue = queues.FirstOrDefault(q => q.TopicId == topicId && q.ApplicationId == applicationId && q.ProducerApplicationId == producerApplicationId);
                if (queue == null)
                    queues.Add(queue = new BusQueue { Id = Guid.NewGuid().ToString("N"), ApplicationId = applicationId, TopicId = topicId, ProducerApplicationId = producerApplicationId });
                return queue;
            }
        }

        /// <summary>
        /// Puts the message into every queue on the topic that takes this producer (or any producer when the queue names none).
        /// </summary>
        public string Publish(string topicId, string producerApplicationId, JsonNode body)
        {
            var id = Guid.NewGuid().ToString();
            lock (sync)
            {
                foreach (var queue in queues.Where(q => q.TopicId == topicId && (string.IsNullOrEmpty(q.ProducerApplicationId) || q.ProducerApplicationId == producerApplicationId)))
                    queue.Messages.Add(new BusMessage { Id = id, Body = body.DeepClone(), VisibleAt = DateTime.MinValue });
            }
            return id;
        }

        public long Waiting(BusQueue queue)
        {
            lock (sync)
                return queue.Messages.Count(m => m.VisibleAt <= DateTime.UtcNow);
        }

        public List<BusQueue> QueuesOf(string applicationId)
        {
            lock (sync)
                return queues.Where(q => q.ApplicationId == applicationId).ToList();
        }

        /// <summary>
        /// The topics granted to the application and its own subscriptions.
        /// </summary>
        public List<(string TopicId, string ProducerApplicationId)> AllowedTopics(string applicationId)
        {
            lock (sync)
                return grants[applicationId].Concat(queues.Where(q => q.ApplicationId == applicationId).Select(q => (q.TopicId, q.ProducerApplicationId)))
                    .Distinct().ToList();
        }

        /// <summary>
        /// Hands out up to max visible messages, each under a new receipt, hidden for the visibility timeout. Null for an unknown queue.
        /// </summary>
        public List<BusMessage> Consume(string queueId, int visibilityTimeout, int max)
        {
            lock (sync)
            {
                var queue = queues.FirstOrDefault(q => q.Id == queueId);
                if (queue == null)
                    return null;
                var now = DateTime.UtcNow;
                var taken = queue.Messages.Where(m => m.VisibleAt <= now).Take(max).ToList();
                foreach (var message in taken)
                {
                    message.ReceiptId = Guid.NewGuid().ToString("N");
                    message.VisibleAt = now.AddSeconds(visibilityTimeout);
                }
                return taken.Select(m => new BusMessage { Id = m.Id, Body = m.Body.DeepClone(), ReceiptId = m.ReceiptId }).ToList();
            }
        }

        /// <summary>
        /// Removes the message last handed out under the receipt; returns why it could not, or null.
        /// </summary>
        public string Ack(string queueId, string receiptId)
        {
            lock (sync)
            {
                var queue = queues.FirstOrDefault(q => q.Id == queueId);
                if (queue == null)
                    return "Queue not found";
                var message = queue.Messages.FirstOrDefault(m => receiptId != null && m.ReceiptId == receiptId);
                if (message == null)
                    return "Receipt not found";
                queue.Messages.Remove(message);
                return null;
            }
        }
    }
}
