/*
 * Maps the JSON key OrdersStatus to Fulfillments; FulfillmentsStatusAleph.ToObject deserializes
 * payloads through this wrapper.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ListFulfillmentsStatusAleph
    {
        [JsonProperty("OrdersStatus", NullValueHandling = NullValueHandling.Ignore)]
        public List<FulfillmentsStatusAleph> Fulfillments { get; set; }
    }
}
