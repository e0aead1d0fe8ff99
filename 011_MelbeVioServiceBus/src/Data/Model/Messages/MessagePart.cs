using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// A part of a message kept as the bus carries it: every field it holds goes back out unchanged.
    /// </summary>
    public abstract class MessagePart
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();
    }
}
