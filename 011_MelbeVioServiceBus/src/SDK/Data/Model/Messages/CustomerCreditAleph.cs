/*
 * Holds customer-credit payment data as two public fields, and each is left out of the JSON when
 * null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CustomerCreditAleph
    {
        [JsonProperty("billingPlan",NullValueHandling = NullValueHandling.Ignore)]
        public decimal? BillingPlan;

        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code;
    }
}
