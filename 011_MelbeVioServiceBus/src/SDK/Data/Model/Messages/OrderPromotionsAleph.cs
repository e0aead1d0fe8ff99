using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Promotion applied to the whole order; code, description and discount are optional strings,
    /// and the discount stays text rather than a number.
    /// </summary>
    public class OrderPromotionsAleph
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
    }
}
