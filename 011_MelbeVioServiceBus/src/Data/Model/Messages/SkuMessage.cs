/*
 * Carries one SKU as a JSON message for Newtonsoft.Json, with the fields of ProductSku apart from
 * barcodes and the separate options list, plus an optional productId. ToString serializes the
 * object to JSON and equality is built on that text, so two messages are equal when their
 * serialized forms match.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	[DataContract]
	public class SkuMessage : ICanonicalModel, IDisposable
	{

		[JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
		public AttributeMessage[] Attributes { get; set; }

		[Required]
		[JsonProperty("enabled", Required = Required.Always)]
		public bool Enabled { get; set; }

		[Required]
		[JsonProperty("height", Required = Required.Always)]
		public Unit Height { get; set; }

		[JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
		public IdentifierMessage Identifiers { get; set; }

		[Required]
		[JsonProperty("length", Required = Required.Always)]
		public Unit Length { get; set; }

		[JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
		public string productId { get; set; }


		[JsonProperty("publishedAt", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime PublishedAt { get; set; }

		[JsonProperty("publishedUntil", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? PublishedUntil { get; set; }

		[Required]
		[JsonProperty("requiresShipping", Required = Required.Always)]
		public bool RequiresShipping { get; set; }

		[Required]
		[JsonProperty("sku", Required = Required.Always)]
		public string Sku { get; set; }

		[Required]
		[JsonProperty("skuId", Required = Required.Always)]
		public string SkuId { get; set; }

		[Required]
		[JsonProperty("title", Required = Required.Always)]
		public string Title { get; set; }

		[Required]
		[JsonProperty("updatedAt", Required = Required.Always)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime UpdatedAt { get; set; }

		[JsonProperty( "variationOptions", NullValueHandling = NullValueHandling.Ignore )]
		public VariationOptions[] VariationOptions { get; set; }

		[Required]
		[JsonProperty("weight", Required = Required.Always)]
		public Unit Weight { get; set; }

		[Required]
		[JsonProperty("width", Required = Required.Always)]
		public Unit Width { get; set; }

		/// <summary>
		/// Serializes with default settings; because Sku, SkuId, Title and the four Unit properties
		/// are Required.Always, Json.NET throws when any of them is null, and Equals inherits that.
		/// </summary>
		public override string ToString()
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(this);
		}
		/// <summary>
		/// Null gives false and the same reference gives true; otherwise the runtime types must
		/// match exactly, so a derived-type instance never equals a plain SkuMessage.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			return obj.GetType() == GetType() && Equals((SkuMessage)obj);
		}

		/// <summary>
		/// Compares serialized text, so a null Attributes (omitted) and an empty array (written as
		/// []) make two messages unequal, as do the same array elements in another order.
		/// </summary>
		protected bool Equals(SkuMessage other)
		{
			return ToString() == other.ToString();
		}

		public bool IsValid()
		{
			return true;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
