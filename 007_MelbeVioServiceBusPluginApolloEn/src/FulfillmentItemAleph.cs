using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// Item quantity inside a fulfilment; name must be present as a key, even if null.
    /// </summary>
    public class FulfillmentItemAleph
    {
        /// <summary>
        /// Código do SKU. Usado para identificar unicamente o SKU que será faturado.
        /// </summary>
        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuId { get; set; }

        /// <summary>
        /// Nome ou descrição qualquer para ajudar a identificar o item
        /// </summary>
        [JsonProperty("name", Required = Required.AllowNull)]
        public string Name { get; set; }
        
        /// <summary>
        /// Quantidade a ser faturada.
        /// </summary>
        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public long Quantity { get; set; }

        /// <summary>
        /// Strips the segment before the first hyphen, then anything from the next hyphen onwards.
        /// Example: "A-B-C" gives "B", "A-B" gives "B", "A" stays "A". A null value throws.
        /// </summary>
        public string RemoveSKU(string value)
        {
            int startIndex = value.IndexOf('-');
            string sku = "";

            if (startIndex > -1)
                sku = value.Substring(0, startIndex + 1);
            else
                return value;
            
            // Replace removes every occurrence of the prefix, not only the leading one: "A-A-B"
            // becomes "B".
            value = value.Replace(sku, "");

            startIndex = value.IndexOf('-');
            if (startIndex > -1)
                return value.Substring(0, startIndex);

            return value;
        }
    }
}
