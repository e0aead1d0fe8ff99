using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Promotion applied to a single item, linked by sku; all fields are optional strings.
    /// </summary>
    public class ItemPromotionsAleph
    {
        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        /// <value>The Code.</value>
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string code { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }

        /// <summary>
        /// Gets or sets the Discount.
        /// </summary>
        /// <value>The Discount.</value>
        [JsonProperty("discount", NullValueHandling = NullValueHandling.Ignore)]
        public string discount { get; set; }

        /// <summary>
        /// Gets or sets the Sku.
        /// </summary>
        /// <value>The Sku.</value>
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public string sku { get; set; }
    }
}
