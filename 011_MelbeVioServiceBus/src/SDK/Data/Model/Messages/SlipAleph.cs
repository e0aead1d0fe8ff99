/*
 * Holds bank slip payment data; both fields are optional and are omitted from JSON when null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class SlipAleph
    {
        /// <summary>
        /// The date is written as year, month and day only, so the time of day is dropped.
        /// </summary>
        [JsonProperty("expirationDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-dd")]
        public DateTime? ExpirationDate { get; set; }

        [JsonProperty("reconciliationNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string ReconciliationNumber { get; set; }
    }
}
