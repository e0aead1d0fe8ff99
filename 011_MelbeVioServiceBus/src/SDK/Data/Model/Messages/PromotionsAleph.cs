using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Item-level and order-level promotions; each list is optional and left out when null.
    /// </summary>
    public class PromotionsAleph
    {
        /// <summary>
        /// Gets or sets the itemPromotions.
        /// </summary>
        /// <value>The itemPromotions.</value>
        [JsonProperty("itemPromotions", NullValueHandling = NullValueHandling.Ignore)]
        public List<ItemPromotionsAleph> itemPromotions { get; set; }

        /// <summary>
        /// Gets or sets the orderPromotions.
        /// </summary>
        /// <value>The orderPromotions.</value>
        [JsonProperty("orderPromotions", NullValueHandling = NullValueHandling.Ignore)]
        public List<OrderPromotionsAleph> orderPromotions { get; set; }
    }
}
