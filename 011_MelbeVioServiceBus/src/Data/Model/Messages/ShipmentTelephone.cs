/*
 * Holds a phone number split into country code, number and type; none is required and each is
 * omitted from JSON when null.
 */
using System;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class ShipmentTelephone
	{
		[JsonProperty( "countryCode", NullValueHandling = NullValueHandling.Ignore)]
		public string CountryCode {get; set;} 

		[JsonProperty( "number", NullValueHandling = NullValueHandling.Ignore)]
		public string Number {get; set;} 

		[JsonProperty( "type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type {get; set;} 
	}
}
