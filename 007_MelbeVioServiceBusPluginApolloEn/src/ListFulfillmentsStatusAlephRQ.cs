/*
 * Wraps FulfillmentsStatusAlephRQ entries under the JSON key OrdersStatus, the same envelope shape
 * as ListFulfillmentsStatusAleph.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ListFulfillmentsStatusAlephRQ
    {
        [JsonProperty("OrdersStatus", NullValueHandling = NullValueHandling.Ignore)]
        public List<FulfillmentsStatusAlephRQ> Fulfillments { get; set; }
    }
}
