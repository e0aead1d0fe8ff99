using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages {
	/// <summary>
	/// Address and contact details for delivery; addressLine1, city, number, state and zipCode must
	/// be present when deserializing.
	/// </summary>
	public class ShipmentAddress
	{ 
		[JsonProperty( "addressId", NullValueHandling = NullValueHandling.Ignore)]
		public string AddressId {get; set;} 

		/// <summary>
		/// Name of person to contact
		/// </summary>
		[Required]
		[JsonProperty( "contactName", NullValueHandling = NullValueHandling.Ignore)]
		public string ContactName {get; set;} 

		[JsonProperty( "contactPhone", NullValueHandling = NullValueHandling.Ignore)]
		public string ContactPhone {get; set;} 
		
		/// <summary>
		/// Street name (to be formalized)
		/// </summary>
		[Required]
		[JsonProperty( "addressLine1", Required = Required.Always)]
		public string AddressLine1 {get; set;} 

		[JsonProperty( "addressLine2", NullValueHandling = NullValueHandling.Ignore)]
		public string AddressLine2 {get; set;} 

		/// <summary>
		/// City that determines the zip code
		/// </summary>
		[Required]
		[JsonProperty( "city", Required = Required.Always)]
		public string City {get; set;} 

		/// <summary>
		/// Country
		/// </summary>
		[JsonProperty( "country", NullValueHandling = NullValueHandling.Ignore)]
		public string Country {get; set;} 

		/// <summary>
		/// Additional information or delivery instructions
		/// </summary>
		[JsonProperty( "description", NullValueHandling = NullValueHandling.Ignore)]
		public string Description {get; set;} 

		/// <summary>
		/// Customer first name
		/// </summary>
		[JsonProperty( "firstName", NullValueHandling = NullValueHandling.Ignore)]
		public string FirstName {get; set;} 

		/// <summary>
		/// Customer last name
		/// </summary>
		[JsonProperty( "lastName", NullValueHandling = NullValueHandling.Ignore)]
		public string LastName {get; set;} 

		/// <summary>
		/// Required by the JSON reader even though it has no annotation, so a payload without
		/// "number" is rejected.
		/// </summary>
		[JsonProperty( "number", Required = Required.Always)]
		public string Number {get; set;} 

		/// <summary>
		/// Support for cities that use neighborhoods
		/// </summary>
		[JsonProperty( "neighbourhood", NullValueHandling = NullValueHandling.Ignore)]
		public string Neighbourhood {get; set;} 

		[JsonProperty( "notes", NullValueHandling = NullValueHandling.Ignore)]
		public string Notes {get; set;} 

		[Required]
		[JsonProperty( "state", Required = Required.Always)]
		public string State {get; set;} 

		/// <summary>
		/// Structured phone, held beside the plain contactPhone string; both may be set or absent.
		/// </summary>
		[JsonProperty( "telephone", NullValueHandling = NullValueHandling.Ignore)]
		public ShipmentTelephone Telephone {get; set;} 

		/// <summary>
		/// Must be represented without hyphens
		/// </summary>
		[Required]
		[JsonProperty( "zipCode", Required = Required.Always)]
		public string ZipCode {get; set;} 

		[JsonProperty( "addressName", NullValueHandling = NullValueHandling.Ignore)]
		public string AddressName {get; set;} 
		
		/// <summary>
		/// Value types are never null, so this is always written, as false when unset.
		/// </summary>
		[JsonProperty( "default", NullValueHandling = NullValueHandling.Ignore)]
		public bool Default {get; set;} 
		
		/// <summary>
		/// Coordinates are decimal, so their fractional part is kept.
		/// </summary>
		[JsonProperty( "latitude", NullValueHandling = NullValueHandling.Ignore)]
		public decimal Latitude {get; set;} 
		
		[JsonProperty( "longitude", NullValueHandling = NullValueHandling.Ignore)]
		public decimal Longitude {get; set;} 
	}
}
