using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// A canonical model as the bus carries it; written from its callers.
    /// </summary>
    public class OrderExceptionMessage : ICanonicalModel
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();
    }
}
