using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Fraud check result attached to a payment; everything except the status is optional.
    /// </summary>
    public class FraudAleph
    {
        /// <summary>
        /// The status is kept as the enum and only its name is serialized.
        /// </summary>
        [JsonIgnore]
        private EstatusFraud Status;

        /// <summary>
        /// Written as the enum member name; a status never set is written as whatever name the enum
        /// has for its default value.
        /// </summary>
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public String StatusDescription { 
            // Returns null when the stored value matches no named member, and the key is then
            // omitted.
            get
            {
                return Enum.GetName(typeof(EstatusFraud), Status);
            }
            // Enum.Parse is case-sensitive by default, so a name outside EstatusFraud, or null,
            // throws and the message fails to deserialize.
            set
            {
                Status = (EstatusFraud)Enum.Parse(typeof(EstatusFraud), value);
            } }

        /// <summary>
        /// Gets or sets the score.
        /// </summary>
        /// <value>The score.</value>
        [JsonProperty("score", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Score { get; set; }

        /// <summary>
        /// Gets or sets the VendorStatus.
        /// </summary>
        /// <value>The VendorStatus.</value>
        [JsonProperty("vendorStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string VendorStatus { get; set; }

        /// <summary>
        /// Gets or sets the Vendor.
        /// </summary>
        /// <value>The Vendor.</value>
        [JsonProperty("vendor", NullValueHandling = NullValueHandling.Ignore)]
        public string Vendor { get; set; }

        /// <summary>
        /// Gets or sets the analysisDate.
        /// </summary>
        /// <value>The analysisDate.</value>
        [JsonProperty("analysisDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? AnalysisDate { get; set; }
    }
}
