/*
 * Pairs an application id with a topic id.
 */
namespace MelbeVio.ServiceBus.SDK.Engine.Entity
{
    public class Producer
    {
        public string applicationId { get; set; }
        public  string topicId { get; set; }
    }
}
