/*
 * Maps a shipment delivery address to and from JSON. Only addressLine1, city, number, state and
 * zipCode must be present as keys; every other member is optional and is dropped from output when
 * null. The DataAnnotations [Required] marks cover a different set of members: Json.NET ignores
 * them, and only a validator reads them.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class ShipmentAddressEPecas
	{
		[JsonProperty("addressId", NullValueHandling = NullValueHandling.Ignore)]
		public string AddressId { get; set; }

		/// <summary>
		/// This [Required] applies only to validators: the JSON may leave contactName out, and a
		/// null value is omitted on output.
		/// </summary>
		[Required]
		[JsonProperty("contactName", NullValueHandling = NullValueHandling.Ignore)]
		public string ContactName { get; set; }

		[JsonProperty("contactPhone", NullValueHandling = NullValueHandling.Ignore)]
		public string ContactPhone { get; set; }

		[Required]
		[JsonProperty("addressLine1", Required = Required.AllowNull)]
		public string AddressLine1 { get; set; }

		[JsonProperty("addressLine2", NullValueHandling = NullValueHandling.Ignore)]
		public string AddressLine2 { get; set; }

		[Required]
		[JsonProperty("city", Required = Required.AllowNull)]
		public string City { get; set; }

		[JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
		public string Country { get; set; }

		[JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
		public string Description { get; set; }

		[JsonProperty("firstName", NullValueHandling = NullValueHandling.Ignore)]
		public string FirstName { get; set; }

		[JsonProperty("lastName", NullValueHandling = NullValueHandling.Ignore)]
		public string LastName { get; set; }

		/// <summary>
		/// The key must appear in the JSON, yet Number has no [Required], so a validator accepts it
		/// as null.
		/// </summary>
		[JsonProperty("number", Required = Required.AllowNull)]
		public string Number { get; set; }

		[JsonProperty("neighbourhood", NullValueHandling = NullValueHandling.Ignore)]
		public string Neighbourhood { get; set; }

		[JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
		public string Notes { get; set; }

		[Required]
		[JsonProperty("state", Required = Required.AllowNull)]
		public string State { get; set; }

		[JsonProperty("telephone", NullValueHandling = NullValueHandling.Ignore)]
		public ShipmentTelephoneEPecas Telephone { get; set; }

		[Required]
		[JsonProperty("zipCode", Required = Required.AllowNull)]
		public string ZipCode { get; set; }

		[JsonProperty("addressName", NullValueHandling = NullValueHandling.Ignore)]
		public string AddressName { get; set; }

		/// <summary>
		/// Default is a bool, so NullValueHandling.Ignore never omits it; it is always written, as
		/// false when unset.
		/// </summary>
		[JsonProperty("default", NullValueHandling = NullValueHandling.Ignore)]
		public bool Default { get; set; }

		/// <summary>
		/// Decimal, as in PickupAddress, so fractional coordinates bind here.
		/// </summary>
		[JsonProperty("latitude", NullValueHandling = NullValueHandling.Ignore)]
		public decimal Latitude { get; set; }

		/// <summary>
		/// Like Latitude, Longitude is always written, as 0 when unset.
		/// </summary>
		[JsonProperty("longitude", NullValueHandling = NullValueHandling.Ignore)]
		public decimal Longitude { get; set; }
	}
}
