/*
 * Pairs a topic id with the id of the application that produces to it.
 */
namespace MelbeVio.ServiceBus.SDK.Engine.Entity
{
    public class AllowedTopic
    {
        public string topicId
        {
            get; set;
        }
        public string producerApplicationId
        {
            get; set;
        }
    }
}
