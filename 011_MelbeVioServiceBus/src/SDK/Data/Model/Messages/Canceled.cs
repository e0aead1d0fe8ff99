/*
 * Records a cancellation with a required amount, application id and date. It also has an optional
 * reason, stored as a ReasonsOfCancelOrder value but exchanged as its name.
 */
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Canceled
    {
        [Required]
        [JsonProperty("amount", Required = Required.Always)]
        public decimal Amount { get; set; }
        [Required]
        [JsonProperty("applicationId", Required = Required.Always)]
        public string applicationId { get; set; }
        [Required]
        [JsonProperty("date", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Private backing enum for Reason; it starts at the enum's zero value.
        /// </summary>
        [JsonIgnore]
        private ReasonsOfCancelOrder ReasonCancel;
        [JsonProperty("reason", NullValueHandling = NullValueHandling.Ignore)]
        public string Reason
        {
            get => Enum.GetName(typeof(ReasonsOfCancelOrder), ReasonCancel);
            // Enum.Parse throws on a null or unknown name, so a bad "reason" in incoming JSON
            // fails deserialization.
            set => ReasonCancel = (ReasonsOfCancelOrder)Enum.Parse(typeof(ReasonsOfCancelOrder), value);
        }
    }
}
