/*
 * Shape that MelbeVioHelper.GetQueueKeyBus deserializes: queues and allowed topics as lists, with
 * no explicit JSON names.
 */
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SDK.Engine.Entity
{
    public class Queues
    {
        public List<Queue> queues
        {
            get; set;
        }
        public List<AllowedTopic> allowedTopics
        {
            get; set;
        }
    }
}
