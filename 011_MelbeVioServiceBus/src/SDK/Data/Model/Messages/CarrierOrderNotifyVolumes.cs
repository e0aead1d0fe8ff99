/*
 * Describes one shipped volume. Height, length, weight, width and type must be present in the
 * JSON, while the volume Measure and the item list are left out when null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CarrierOrderNotifyVolumes
    {
        [JsonProperty("height", Required = Required.Always)]
        public Measure Height { get; set; }

        [JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
        public List<Item> Items { get; set; }

        [JsonProperty("length", Required = Required.Always)]
        public Measure Length { get; set; }

        /// <summary>
        /// TotalQuantity is a non-nullable int, so the null-ignore setting never drops it; with
        /// default settings it is written as 0 when unset.
        /// </summary>
        [JsonProperty("totalQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public int TotalQuantity { get; set; }

        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }

        [JsonProperty("volume", NullValueHandling = NullValueHandling.Ignore)]
        public Measure Volume { get; set; }

        [JsonProperty("weight", Required = Required.Always)]
        public Measure Weight { get; set; }

        [JsonProperty("width", Required = Required.Always)]
        public Measure Width { get; set; }
    }
}
