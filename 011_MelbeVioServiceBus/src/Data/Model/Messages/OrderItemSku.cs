/*
 * JSON model for one order item's SKU, read and written with Newtonsoft: dimensions and weight as
 * Unit values, optional identifiers, and two SKU strings, with Required.Always making
 * deserialization fail when those keys are absent. SkuId keeps the raw value and trims it on every
 * read via RemoveSKU.
 */
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class OrderItemSku
    {
        [JsonProperty("height", Required = Required.Always)]
        [Required]
        public Unit Height { get; set; }

        [CanBeNull]
        [JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
        public IdentifierMessage Identifiers { get; set; }

        [JsonProperty("length", Required = Required.Always)]
        [Required]
        public Unit Length { get; set; }

        [JsonProperty("sku", Required = Required.Always)]
        [Required]
        public string Sku { get; set; }

        [JsonProperty("skuId", Required = Required.Always)]
        [Required]
        public string SkuId
        {
            // Serializing also goes through this getter, so output carries the trimmed form.
            get => RemoveSKU(skuId);
            set => skuId = value;
        }

        [JsonProperty("weight", Required = Required.Always)]
        [Required]
        public Unit Weight { get; set; }

        [JsonProperty("width", Required = Required.Always)]
        [Required]
        public Unit Width { get; set; }

        private string skuId = string.Empty;

        public string RemoveSKU(string value)
        {
            // With a colon, the text after the first hyphen is kept: "a-b:c" gives "b:c".
            if (!string.IsNullOrWhiteSpace(value) && value.Contains('-') && value.Contains(':'))
            {
                return value.Split('-')[1];
            }
            if (!string.IsNullOrWhiteSpace(value) && value.Contains('-') && !value.Contains(':'))
            {
                // Without a colon, the text before the first hyphen is kept: "a-b" gives "a";
                // null, blank or hyphen-free input is returned unchanged.
                return value.Split('-')[0];
            }
            return value;
        }
    }
}
