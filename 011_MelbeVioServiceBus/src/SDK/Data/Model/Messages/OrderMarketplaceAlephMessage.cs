using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Identifies the order on its marketplace; group, name and the marketplace order id must all
    /// be present in the JSON, or deserialization throws.
    /// </summary>
    public class OrderMarketplaceAlephMessage
    {
        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        /// <value>The group.</value>
        [JsonProperty("group", Required = Required.Always)]
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the referenceOrderId.
        /// </summary>
        /// <value>The referenceOrderId.</value>
        [JsonProperty("referenceOrderId", Required = Required.Always)]
        public string ReferenceOrderId { get; set; }
    }
}
