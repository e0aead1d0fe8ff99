/*
 * Describes a shipping volume. Height, length, weight and width are required UnitAleph values,
 * while the SKU item list, total quantity and overall volume are optional.
 */
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class VolumesAlephMessage
    {
        [Required]
        [JsonProperty("height", Required = Required.Always)]
        public UnitAleph Height { get; set; }

        [Required]
        [JsonProperty("length", Required = Required.Always)]
        public UnitAleph Length { get; set; }

        [Required]
        [JsonProperty("weight", Required = Required.Always)]
        public UnitAleph Weight { get; set; }

        [Required]
        [JsonProperty("width", Required = Required.Always)]
        public UnitAleph Width { get; set; }

        /// <summary>
        /// Each entry pairs a SKU with its quantity, and a null list is omitted from output.
        /// </summary>
        [JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
        public List<VolumesItemsAleph> Items { get; set; }

        /// <summary>
        /// A non-nullable int is never null, so NullValueHandling never omits it, and a missing key
        /// deserializes as 0.
        /// </summary>
        [JsonProperty("totalQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public int totalQuantity { get; set; }

        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
        /// <value>The volume.</value>
        [JsonProperty("volume", NullValueHandling = NullValueHandling.Ignore)]
        public UnitAleph volume { get; set; }
    }
}
