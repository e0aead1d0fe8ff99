/*
 * Describes a shipment: its delivery address, amount, optional discount, cost, carrier, tracking
 * details and delivery date, plus its volumes. Only address and amount are required JSON keys.
 * Every other key may be missing and is left out of output when null.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class ShipmentEPecas
	{
		[Required]
		[JsonProperty("address", Required = Required.AllowNull)]
		public ShipmentAddressEPecas Address { get; set; }

		[JsonProperty("method", NullValueHandling = NullValueHandling.Ignore)]
		public string Method { get; set; }

		[JsonProperty("discount", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Discount { get; set; }

		[Required]
		[JsonProperty("amount", Required = Required.AllowNull)]
		public decimal Amount { get; set; }

		[JsonProperty("cost", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Cost { get; set; }

		[JsonProperty("daysToDelivery", NullValueHandling = NullValueHandling.Ignore)]
		public long? DaysToDelivery { get; set; }

		[JsonProperty("carrier", NullValueHandling = NullValueHandling.Ignore)]
		public string Carrier { get; set; }

		[JsonProperty("trackingCode", NullValueHandling = NullValueHandling.Ignore)]
		public string TrackingCode { get; set; }

		/// <summary>
		/// The property name is lowercase, but JsonProperty fixes the JSON key, so renaming the
		/// property would not change the key.
		/// </summary>
		[JsonProperty("trackingUrl", NullValueHandling = NullValueHandling.Ignore)]
		public string trackingUrl { get; set; }

		[JsonProperty("deliveryDate", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? DeliveryDate { get; set; }

		/// <summary>
		/// This [Required] applies only to validators; for Json.NET, type stays optional.
		/// </summary>
		[Required]
		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }
		[JsonProperty("volumes", NullValueHandling = NullValueHandling.Ignore)]
		public MelbeVio.ServiceBus.SDK.Data.Model.Messages.VolumesEPecasMessage[] Volumes { get; set; }
	}
}
