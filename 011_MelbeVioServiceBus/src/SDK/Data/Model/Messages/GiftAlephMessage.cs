using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Gift message for a fulfilment; both the format and the value must be present in the JSON.
    /// </summary>
    public class GiftAlephMessage
    {
        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        [JsonProperty("Format", Required = Required.Always)]
        public string Format { get; set; }
        
        /// <summary>
        /// Value present with gift reason
        /// </summary>
        [Required]
        [JsonProperty("value", Required = Required.Always)]
        public string Value { get; set; }
    }
}
