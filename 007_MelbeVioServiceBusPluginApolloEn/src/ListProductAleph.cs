/*
 * Maps a JSON object whose "product" array holds ProductAleph entries; a null list is omitted on
 * output.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ListProductAleph
    {
        [JsonProperty("product", NullValueHandling = NullValueHandling.Ignore)]
        public List<ProductAleph> Products { get; set; }
    }
}
