/*
 * Pairs a SKU id with the quantity of it in a volume, and both values must appear in the JSON.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class VolumesItemsAleph
    {
        [Required]
        [JsonProperty("quantity", Required = Required.Always)]
        public int Quantity { get; set; }

        [Required]
        [JsonProperty("skuId", Required = Required.Always)]
        public string SkuId { get; set; }
    }
}
