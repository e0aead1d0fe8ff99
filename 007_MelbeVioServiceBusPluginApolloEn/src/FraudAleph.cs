using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// Fraud analysis result; Score and AnalysisDate are non-nullable, so they are always written,
    /// defaulting to 0 and DateTime.MinValue.
    /// </summary>
    public class FraudAleph
	{
		/// <summary>
		/// Status do pedido
		/// </summary>
		[JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
		public string StatusDescription { get; set; }

		/// <summary>
		/// Score levantado para validação do e-commerce
		/// </summary>
		[JsonProperty("score", NullValueHandling = NullValueHandling.Ignore)]
		public decimal Score { get; set; }

		/// <summary>
		/// Vendor Status
		/// </summary>
		[JsonProperty("vendorStatus", NullValueHandling = NullValueHandling.Ignore)]
		public string VendorStatus { get; set; }

		/// <summary>
		/// Vendor
		/// </summary>
		[JsonProperty("vendor", NullValueHandling = NullValueHandling.Ignore)]
		public string Vendor { get; set; }

		/// <summary>
		/// Data da análise
		/// </summary>
		[JsonProperty("analysisDate", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime AnalysisDate { get; set; }
    }
}
