/*
 * Technical detail attached to feedback: a stack trace, descriptions, a feedback code and the
 * processing date. Null strings are left out of the JSON.
 */
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class AdditionalInfoFeedbackMessage
    {
        [JsonProperty("stacktrace", NullValueHandling =NullValueHandling.Ignore)]
        public string StackTrace { get; set; }
        [JsonProperty("technicalDescription", NullValueHandling =NullValueHandling.Ignore)]
        public string TechnicalDescription { get; set; }
        [JsonProperty("technicalMessage", NullValueHandling =NullValueHandling.Ignore)]
        public string TechnicalMessage { get; set; }
        /// <summary>
        /// DateTime is a value type and cannot be null, so NullValueHandling never drops it and it
        /// is always written, using the pattern passed to DateFormatConverter.
        /// </summary>
        [Required]
        [JsonProperty("processedDate", NullValueHandling =NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime ProcessedDate { get; set; }
        [JsonProperty("feedbackCode", NullValueHandling =NullValueHandling.Ignore)]
        public string FeedbackCode {get;set;}

    }
}
