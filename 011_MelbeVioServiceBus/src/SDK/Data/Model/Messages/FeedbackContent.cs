/*
 * Feedback payload. The message must be present and non-null in the JSON and non-empty for
 * validators, while additionalInfo is optional.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class FeedbackContent
    {
        [Required]
        [JsonProperty("message", Required = Required.Always)]
        public string Message { get; set; }

        [JsonProperty("additionalInfo", NullValueHandling = NullValueHandling.Ignore)]
        public AdditionalInfoFeedbackMessage AdditionalInfo { get; set; }
    }
}
