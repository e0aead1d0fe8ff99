using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages.Canonical
{
    /// <summary>
    /// The feedback canonical model, as the bus carries it: which message it answers and for which entity.
    /// </summary>
    public class FeedbackMessage : RecordMessage
    {
        [JsonProperty("referenceMessageId", NullValueHandling = NullValueHandling.Ignore)]
        public string ReferenceMessageId { get; set; }

        [JsonProperty("entityId", NullValueHandling = NullValueHandling.Ignore)]
        public string EntityId { get; set; }

        [JsonProperty("topicIdDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string topicIdDescription { get; set; }
    }
}
