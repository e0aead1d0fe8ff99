/*
 * Maps a JSON object whose "sku" array holds SkuAleph entries; a null list is omitted on output.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ListSkuAleph
    {
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public List<SkuAleph> Skus { get; set; }
    }
}
