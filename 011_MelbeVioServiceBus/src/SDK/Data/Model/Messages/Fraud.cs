/*
 * Holds a fraud analysis result. The status is stored in the private Status field as an
 * EstatusFraud value but travels in the JSON as the member name. StatusDescription converts both
 * ways: reading parses the name into Status, and writing looks the name up again. If Status holds
 * a value with no named member, GetName returns null, and Required.Always then makes writing
 * throw.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Fraud
    {
        [JsonIgnore]
        EstatusFraud Status;

        [JsonProperty("analysisDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? AnalysisDate { get; set; }

        [JsonProperty("score", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? Score { get; set; }

        [Required]
        [JsonProperty("status", Required = Required.Always)]
        public string StatusDescription
        {
            get => Enum.GetName(typeof(EstatusFraud), Status);
            // Enum.Parse is case-sensitive here and throws for null or an unknown name, so a bad
            // status fails the whole read.
            set => Status = (EstatusFraud)Enum.Parse(typeof(EstatusFraud), value);
        }

        [JsonProperty("vendor", NullValueHandling = NullValueHandling.Ignore)]
        public string Vendor { get; set; }

        [JsonProperty("vendorStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string VendorStatus { get; set; }
    }
}
