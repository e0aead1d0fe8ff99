/*
 * Describes one stock-keeping unit as a JSON message for Newtonsoft.Json: identity, title,
 * barcodes, four measures, attributes, option lists, shipping and enabled flags, and publication
 * dates. Properties marked Required.Always must be present and non-null when a message is read, or
 * deserialization throws, while optional reference-type properties are left out of the output when
 * null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using MelbeVio.ServiceBus.SDK.Data.Model.Messages;


namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	/// <summary>
	/// With [DataContract] on the class, Json.NET serializes only members carrying [JsonProperty]
	/// or [DataMember]; every property here has [JsonProperty], so each one is included.
	/// </summary>
	[DataContract]
	public class ProductSku
	{ 
		/// <summary>
		/// [Required] is checked by DataAnnotations validators, while Required.Always is enforced
		/// separately by Json.NET when reading and writing JSON.
		/// </summary>
		[Required]
		[JsonProperty("skuId", Required = Required.Always)]
		public string SkuId { get; set; } 

		[Required]
		[JsonProperty("sku", Required = Required.Always)]
		public string Sku { get; set; } 

		[JsonProperty( "barcode", NullValueHandling = NullValueHandling.Ignore )]
		public string[] Barcode { get; set; }

		
		[Required]
		[JsonProperty("title", Required = Required.Always)]
		public string Title { get; set; }

		[Required]
		[JsonProperty("weight", Required = Required.Always)]
		public Unit Weight { get; set; }

		[Required]
		[JsonProperty("width", Required = Required.Always)]
		public Unit Width { get; set; }

		[Required]
		[JsonProperty("height", Required = Required.Always)]
		public Unit Height { get; set; }

		[Required]
		[JsonProperty("length", Required = Required.Always)]
		public Unit Length { get; set; }

		[JsonProperty( "identifiers", NullValueHandling = NullValueHandling.Ignore )]
		public IdentifierMessage Identifiers { get; set; }

		[JsonProperty( "attributes", NullValueHandling = NullValueHandling.Ignore )]
		public AttributeMessage[] Attributes { get; set; }

		[Required]
		[JsonProperty("requiresShipping", Required = Required.Always)]
		public bool RequiresShipping { get; set; }

		[JsonProperty("options", NullValueHandling = NullValueHandling.Ignore)]
		public VariationOptions[] options { get; set; }

		[JsonProperty("variationOptions", NullValueHandling = NullValueHandling.Ignore)]
		public VariationOptions[] VariationOptions { get; set; }

		[Required]
		[JsonProperty("updatedAt", Required = Required.Always)]
		[JsonConverter( typeof( DateFormatConverter ), "yyyy-MM-ddTHH:mm:ss.fffZ" )]
		public DateTime UpdatedAt { get; set; }

		[JsonProperty("enabled", Required = Required.Always )]
		public bool Enabled { get; set; }


		/// <summary>
		/// A DateTime cannot be null, so NullValueHandling.Ignore never omits this field, unlike
		/// the nullable PublishedUntil below.
		/// </summary>
		[JsonProperty( "publishedAt", NullValueHandling = NullValueHandling.Ignore )]
		[JsonConverter( typeof( DateFormatConverter ), "yyyy-MM-ddTHH:mm:ss.fffZ" )]
		public DateTime PublishedAt { get; set; }

		[JsonProperty("publishedUntil", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? PublishedUntil { get; set; }
	}
}
