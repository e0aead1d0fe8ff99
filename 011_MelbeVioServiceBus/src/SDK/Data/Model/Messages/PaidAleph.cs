using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Record of an amount paid; amount, application id and date are all required.
    /// </summary>
    public class PaidAleph
    {
        /// <summary>
        /// Required; the decimal has no null state, so it is always written.
        /// </summary>
        [Required]
        [JsonProperty("amount", Required = Required.Always)]
        public decimal amount { get; set; }
        /// <summary>
        /// Gets or sets the applicationId.
        /// </summary>
        [Required]
        [JsonProperty("applicationId", Required = Required.Always)]
        public string applicationId { get; set; }

        /// <summary>
        /// Gets or sets the dt.
        /// </summary>
        /// <value>The dt.</value>
        [Required]
        [JsonProperty("date", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime Date { get; set; }
    }
}
