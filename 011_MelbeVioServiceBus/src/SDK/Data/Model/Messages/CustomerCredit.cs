/*
 * Uses public fields, which Json.NET serializes like properties; billingPlan here is one nullable
 * decimal rather than an array.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CustomerCredit
    {
        [JsonProperty("billingPlan", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? BillingPlan;

        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code;
    }
}
