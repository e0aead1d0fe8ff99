/*
 * Holds a shipment contact phone as three optional strings: country code, number and type. Each is
 * left out of the JSON when null.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class ShipmentTelephoneEPecas
	{
		[JsonProperty("countryCode", NullValueHandling = NullValueHandling.Ignore)]
		public string CountryCode { get; set; }

		[JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
		public string Number { get; set; }

		[JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
		public string Type { get; set; }
	}
}
