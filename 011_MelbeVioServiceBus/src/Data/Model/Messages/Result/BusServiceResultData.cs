using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Data.Model.Messages.Result
{
    /// <summary>
    /// The bus reply to a consume (the messages taken from the queue) or to an ack (its message).
    /// The bus writes "messages" as an array when it holds messages and as an object otherwise
    /// (the empty consume reply and the ack reply), which reads as no messages.
    /// </summary>
    public class BusServiceResultData
    {
        [JsonIgnore]
        public List<Messages> Messages { get; set; }
        public string Message { get; set; }

        [JsonProperty("messages")]
        private JToken MessagesToken
        {
            set { Messages = value is JArray array ? array.ToObject<List<Messages>>() : new List<Messages>(); }
        }
    }
}
