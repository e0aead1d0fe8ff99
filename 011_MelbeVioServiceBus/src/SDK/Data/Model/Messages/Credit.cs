/*
 * Optional credit payment details; billingPlan travels as a JSON array of integers and, like code,
 * is omitted when null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Credit
    {
        [JsonProperty("billingPlan", NullValueHandling = NullValueHandling.Ignore)]
        public int[] BillingPlan { get; set; }

        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }
    }
}
