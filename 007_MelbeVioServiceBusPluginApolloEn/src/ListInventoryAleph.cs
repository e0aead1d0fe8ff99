/*
 * Maps a JSON object whose "stock" array holds StockAleph entries; a null list is left out when
 * serialized.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ListInventoryAleph
    {
        [JsonProperty("stock", NullValueHandling = NullValueHandling.Ignore)]
        public List<StockAleph> Inventaries { get; set; }
    }
}
