/*
 * Wraps a queued payload with its sender, data name, optional header data and event type, mapped
 * to the same names in BSON and JSON. StatusCode and BodyMessage hold JSON object text, which
 * JStringSerializer stores in MongoDB as embedded documents and reads back as text.
 */
using MongoDB.Bson.Serialization.Attributes;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    // mongodb conventional packaging. message queues envelope
    public class MessageData
    {
        [BsonElement("sender")]
        [JsonProperty("sender", NullValueHandling = NullValueHandling.Ignore)]
        public string Sender { get; set; }

        [BsonElement("dataName")]
        [JsonProperty("dataName", NullValueHandling = NullValueHandling.Ignore)]
        public string DataName { get; set; }
        
        [BsonElement("data")]
        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public object Data { get; set; }

        [BsonElement("headerData")]
        [JsonProperty("headerData", NullValueHandling = NullValueHandling.Ignore)]
        public object HeaderData { get; set; }

        /// <summary>
        /// A char is never null, so NullValueHandling never drops it, and the default '\0' is
        /// written when it is unset.
        /// </summary>
        [BsonElement("eventType")]
        [JsonProperty("eventType", NullValueHandling = NullValueHandling.Ignore)]
        public char EventType { get; set; }

        /// <summary>
        /// Starts as an empty string, which JStringSerializer writes as an empty document; any
        /// non-empty text must be a JSON object, or Parse throws on save.
        /// </summary>
        [BsonSerializer(typeof(JStringSerializer))]
        [BsonElement("statusCode")]
        [JsonProperty("statusCode", NullValueHandling = NullValueHandling.Ignore)]
        public string StatusCode { get; set; } = "";

        [BsonSerializer(typeof(JStringSerializer))]
        [BsonElement("bodyMessage")]
        [JsonProperty("bodyMessage", NullValueHandling = NullValueHandling.Ignore)]
        public string BodyMessage { get; set; } = "";

        public MessageData()
        {

        }

        public MessageData(string sender, string dataName, object data)
        {
            this.Sender = sender;
            this.DataName = dataName;
            this.Data = data;
        }
        /// <summary>
        /// Only this overload sets HeaderData; the others leave it null, so the JSON output omits
        /// it.
        /// </summary>
        public MessageData(string sender, string dataName, object data, object headerData)
        {
            this.Sender = sender;
            this.DataName = dataName;
            this.Data = data;
            this.HeaderData = headerData;
        }
    }
}
