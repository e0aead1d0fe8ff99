using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;


namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	/// <summary>
	/// Fulfilment view of a shipment; only address and amount are mandatory in the JSON, everything
	/// else may be left out.
	/// </summary>
	public class ShipmentFulfillment
	{
		/// <summary>
		/// Customer shipping address.
		/// </summary>
		[Required]
		[JsonProperty( "address", Required = Required.Always)]
		public ShipmentAddress Address {get; set;} 

		/// <summary>
		/// Shipping method selected by customer
		/// </summary>
		[JsonProperty( "method", NullValueHandling = NullValueHandling.Ignore)]
		public string Method { get; set; }

		/// <summary>
		/// Shipping discount amount in buyer's currency.
		/// </summary>
		[JsonProperty( "discount", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Discount {get; set;} 
		
		/// <summary>
		/// Shipping amount in buyer's currency.
		/// </summary>
		[Required]
		[JsonProperty( "amount", Required = Required.Always)]
		public decimal Amount {get; set;} 
		
		/// <summary>
		/// Shipping cost in buyer's currency.
		/// </summary>
		[JsonProperty( "cost", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Cost {get; set;} 
		
		/// <summary>
		/// Number of days that take delivery
		/// </summary>
		[JsonProperty( "daysToDelivery", NullValueHandling = NullValueHandling.Ignore)]
		public long? DaysToDelivery {get; set;} 
		
		[JsonProperty( "carrier", NullValueHandling = NullValueHandling.Ignore)]
		public string Carrier {get; set;} 
		
		/// <summary>
		/// Tracking code
		/// </summary>
		[JsonProperty( "trackingCode", NullValueHandling = NullValueHandling.Ignore)]
		public string TrackingCode {get; set;} 
		
		/// <summary>
		/// URL to track the order
		/// </summary>
		[JsonProperty( "trackingUrl", NullValueHandling = NullValueHandling.Ignore)]
		public string TrackingURL {get; set;} 
		
		[JsonProperty( "deliveryDate", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter( typeof( DateFormatConverter ), "yyyy-MM-ddTHH:mm:ss.fffZ" )]
		public DateTime? DeliveryDate { get; set; }

		/// <summary>
		/// Kept out of the JSON; the wire form is the name string in TypeDesc.
		/// </summary>
		[JsonIgnore]
		public TypesofShipment Type { get; set; }

		/// <summary>
		/// Required applies to annotation validation only; the JSON may omit "type", leaving Type
		/// at its default.
		/// </summary>
		[Required]
		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string TypeDesc
		{
			// Gives null if Type holds a number that has no named member.
			get { return Enum.GetName(typeof(TypesofShipment), Type); }
			// Parse is case sensitive and throws on null or on an unknown name, so an unexpected
			// type string makes deserialization fail.
			set { Type = (TypesofShipment)Enum.Parse(typeof(TypesofShipment), value); }
		}

		/// <summary>
		/// List of package volumes with their measures.
		/// </summary>
		[JsonProperty( "volumes", NullValueHandling = NullValueHandling.Ignore)]
		public List<VolumesMessage> Volumes {get; set;}
    }
}
