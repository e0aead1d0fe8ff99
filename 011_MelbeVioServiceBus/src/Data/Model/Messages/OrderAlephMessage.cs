using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// The order canonical model for Aleph, as the bus carries it.
    /// </summary>
    public class OrderAlephMessage : ICanonicalModel
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();

        [JsonProperty("fulfillments", NullValueHandling = NullValueHandling.Ignore)]
        public FulfillmentLocationMessage[] Fulfillments { get; set; }
    }
}
