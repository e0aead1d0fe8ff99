using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Card details for a custom card payment; every member is optional and omitted from JSON when
    /// null.
    /// </summary>
    public class CustomCardAleph
    {
        /// <summary>
        /// Gets or sets the expiration date.
        /// </summary>
        /// <value>The expiration date.</value>
        [JsonProperty("expirationDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public string ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the InstallmentAmount  amount.
        /// </summary>
        /// <value>The InstallmentAmount amount.</value>
        [JsonProperty("installmentAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? InstallmentAmount { get; set; }

        /// <summary>
        /// Gets or sets the installments.
        /// </summary>
        /// <value>The installments.</value>
        [JsonProperty("installments", NullValueHandling = NullValueHandling.Ignore)]
        public int Installments { get; set; }

        /// <summary>
        /// Gets or sets the interest rate.
        /// </summary>
        /// <value>The interest rate.</value>
        [JsonProperty("interestRate", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? InterestRate { get; set; }

        /// <summary>
        /// Gets Interest total.
        /// </summary>
        [JsonProperty("interestTotal", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? InterestTotal { get; set; }
    }
}
