using System.Collections.Generic;
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// The fulfillment-status canonical model for e-pecas, as the bus carries it.
    /// </summary>
    public class FulfillmentsStatusEPecasMessage : ICanonicalModel
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();

        [JsonProperty("locationId", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationId { get; set; }
    }
}
