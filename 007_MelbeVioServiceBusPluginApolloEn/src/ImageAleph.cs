/*
 * Describes an image by id, URL, dimensions, update time and the SKU ids it belongs to.
 */
using System;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ImageAleph
    {
        /// <summary>
        /// height, width and updatedAt are value types, so Ignore never omits them: unset, they
        /// serialize as 0 and as the default DateTimeOffset. updatedAt has no custom converter and
        /// uses Newtonsoft's default date handling.
        /// </summary>
        [JsonProperty("height", NullValueHandling = NullValueHandling.Ignore)]
        public long Height { get; set; }
        
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
        
        [JsonProperty("skuIds", NullValueHandling = NullValueHandling.Ignore)]
        public string[] SkuIds { get; set; }
        
        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset UpdatedAt { get; set; }
        
        [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
        public Uri Url { get; set; }
        
        [JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)]
        public long Width { get; set; }
    }
}
