using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Serializers;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Maps a string holding a JSON object to an embedded BSON document and back.
    /// </summary>
    public class JStringSerializer : SerializerBase<string>
    {
        public override string Deserialize(BsonDeserializationContext context, BsonDeserializationArgs args)
        {
            var document = BsonDocumentSerializer.Instance.Deserialize(context);

            // Reading gives the document's JSON text.
            return document == null ? string.Empty : document.ToString();
        }

        public override void Serialize(BsonSerializationContext context, BsonSerializationArgs args, string value)
        {
            // Parse throws on text that is not a JSON object, so an empty or null string
            // is written as an empty document.
            var document = string.IsNullOrEmpty(value) ? new BsonDocument() : BsonDocument.Parse(value);
            BsonDocumentSerializer.Instance.Serialize(context, document);
        }
    }
}
