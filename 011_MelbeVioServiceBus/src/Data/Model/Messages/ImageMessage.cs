/*
 * Describes an image by id, update time, optional size, URL and the SKU ids it applies to; the id,
 * updatedAt, url and skuIds keys must appear in the JSON.
 */
using System;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class ImageMessage : ICanonicalModel
    {
        [JsonProperty("id", Required = Required.Always)]
        public string Id { get; set; }
    
        /// <summary>
        /// The type is nullable, but Required.Always still rejects a missing key or a null value.
        /// </summary>
        [JsonProperty("updatedAt", Required = Required.Always)]
        public DateTime? UpdatedAt { get; set; }
        
        [JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Width { get; set; }
        
        [JsonProperty("height", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Height { get; set; }
        
        [JsonProperty("url", Required = Required.Always)]
        public string URL { get; set; }
        
        [JsonProperty("skuIds", Required = Required.Always)]
        public string[] SkuIds { get; set; }
    }
}
