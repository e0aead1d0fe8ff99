/*
 * Feedback payload whose Description travels under JSON key "0". Id never reaches JSON, and a null
 * Description is left out.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class CodeFeedbackMessage
    {

        [JsonIgnore]
        public string Id { get; set; }


        [JsonProperty("0", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }
    }
}
