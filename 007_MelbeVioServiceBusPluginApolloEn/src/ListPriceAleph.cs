/*
 * Maps a JSON object whose "price" array holds PriceAleph entries; a null list is omitted on
 * output.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ListPriceAleph
    {
        [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
        public List<PriceAleph> Prices { get; set; }
    }
}
