using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Shipment attached to an order; address, amount, carrier, days, date, method and type must be
    /// present in the JSON.
    /// </summary>
    public class Shipment
    {

		/// <summary>
		/// Customer shipping address
		/// </summary>
		[Required]
		[JsonProperty("address", Required = Required.Always)]
		public ShipmentAddress Address { get; set; }

		
		/// <summary>
		/// Shipping amount in buyer's currency
		/// </summary>
		[Required]
		[JsonProperty("amount", Required = Required.Always)]
		public decimal Amount { get; set; }

		/// <summary>
		/// Courrier company that will fulfil the order
		/// </summary>
		[Required]
		[JsonProperty("carrier", Required = Required.Always)]
		public string Carrier { get; set; }

		/// <summary>
		/// Shipping cost in buyer's currency
		/// </summary>
		[JsonProperty("cost", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Cost { get; set; }

		/// <summary>
		/// Number of days that take to delivery
		/// </summary>
		[Required]
		[JsonProperty("daysToDelivery", Required = Required.Always)]
		public long? DaysToDelivery { get; set; }

		/// <summary>
		/// The key must be present but its value may be null, because the property is nullable and
		/// Always only checks that the key exists.
		/// </summary>
		[Required]
		[JsonProperty("deliveryDate", Required = Required.Always)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? DeliveryDate { get; set; }

		/// <summary>
		/// Shipping discount amount in buyer's currency
		/// </summary>
		[JsonProperty("discount", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Discount { get; set; }
		/// <summary>
		/// Shipping method selected by customer
		/// </summary>
		[Required]
		[JsonProperty("method", Required = Required.Always)]
		public string Method { get; set; }
		/// <summary>
		/// Tracking code
		/// </summary>
		[JsonProperty("trackingCode", NullValueHandling = NullValueHandling.Ignore)]
		public string TrackingCode { get; set; }

		/// <summary>
		/// URL to track the order
		/// </summary>
		[JsonProperty("trackingUrl", NullValueHandling = NullValueHandling.Ignore)]
		public string trackingUrl { get; set; }

		/// <summary>
		/// Shipping type
		/// </summary>
		[Required]
		[JsonProperty("type", Required = Required.Always)]
		public string Type { get; set; }

		/// <summary>
		/// List of package volumes with their measures
		/// </summary>
		[JsonProperty("volumes", NullValueHandling = NullValueHandling.Ignore)]
		public VolumesMessage[] Volumes { get; set; }
    }
}
