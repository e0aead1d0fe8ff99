using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Credit card details of an Aleph payment.
    /// </summary>
    public class CreditCardAleph
    {
        [JsonProperty("issuer", NullValueHandling = NullValueHandling.Ignore)]
        public IssuerAleph Issuer { get; set; }
    }
}
