using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Datos devidos.
    /// </summary>
    public class DueAleph
    {
        /// <summary>
        /// Gets or sets the Amount.
        /// </summary>
        /// <value>The Amount.</value>
        [Required]
        [JsonProperty("amount", Required = Required.Always)]
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the applicationId.
        /// </summary>
        [Required]
        [JsonProperty("applicationId", Required = Required.Always)]
        public string applicationId { get; set; }
    }
}
