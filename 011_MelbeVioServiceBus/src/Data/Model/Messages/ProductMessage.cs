/*
 * Describes a catalogue product for JSON exchange: its identity, texts, brand and category,
 * optional media, variation and SKU lists, and its creation and publication times. Each sub-object
 * is a nested message type, so one Json.NET pass serializes the whole tree, and ToJson returns it
 * indented. [DataContract] makes serialization opt-in, so a new property without JsonProperty or
 * DataMember would be left out of the JSON. Dispose only suppresses finalization and releases
 * nothing.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	[DataContract]
	public class ProductMessage : ICanonicalModel, IDisposable
	{
		[Required]
		[JsonProperty("productId", Required = Required.AllowNull)]
		public string ProductId { get; set; }

		[JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
		public string URL { get; set; }

		[Required]
		[JsonProperty("title", Required = Required.AllowNull)]
		public string Title { get; set; }

		/// <summary>
		/// The brand key must be present, and it binds to SimpleObjectMessage rather than the
		/// EPecas variant.
		/// </summary>
		[Required]
		[JsonProperty("brand", Required = Required.AllowNull)]
		public SimpleObjectMessage Brand { get; set; }

		/// <summary>
		/// Manufacturer uses the property name "Manufacturer" as
		/// the key and is optional.
		/// </summary>
		[JsonProperty("Manufacturer")]
		public SimpleObjectMessage Manufacturer { get; set; }

		[Required]
		[JsonProperty("description", Required = Required.AllowNull)]
		public string Description { get; set; }

		[JsonProperty("warranty", NullValueHandling = NullValueHandling.Ignore)]
		public string Warranty { get; set; }

		/// <summary>
		/// Category is one required key; any further categories go in the optional
		/// additionalCategories array, which is dropped from output when null.
		/// </summary>
		[Required]
		[JsonProperty("category", Required = Required.AllowNull)]
		public CategoryMessage Category { get; set; }

		[JsonProperty("additionalCategories", NullValueHandling = NullValueHandling.Ignore)]
		public CategoryMessage[] AdditionalCategories { get; set; }

		[JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
		public SimpleObjectMessage[] Tags { get; set; }

		[JsonProperty("flags", NullValueHandling = NullValueHandling.Ignore)]
		public SimpleObjectMessage[] Flags { get; set; }

		[JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
		public MelbeVio.ServiceBus.SDK.Data.Model.Messages.Attributes[] Attributes { get; set; }

		[JsonProperty("images", NullValueHandling = NullValueHandling.Ignore)]
		public ImageMessage[] Images { get; set; }

		[JsonProperty("videos", NullValueHandling = NullValueHandling.Ignore)]
		public VideoMessage[] Videos { get; set; }

		[JsonProperty("variations", NullValueHandling = NullValueHandling.Ignore)]
		public MelbeVio.ServiceBus.SDK.Data.Model.Messages.ProductVariations[] Variations { get; set; }

		[JsonProperty("skus", NullValueHandling = NullValueHandling.Ignore)]
		public ProductSku[] Skus { get; set; }

		/// <summary>
		/// CreatedAt is a non-nullable DateTime, while UpdatedAt and PublishedAt are DateTime?, so
		/// only those two can carry a JSON null. All three keys must be present when deserializing.
		/// </summary>
		[Required]
		[JsonProperty("createdAt", Required = Required.AllowNull)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime CreatedAt { get; set; }

		[Required]
		[JsonProperty("updatedAt", Required = Required.AllowNull)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? UpdatedAt { get; set; }

		[Required]
		[JsonProperty("publishedAt", Required = Required.AllowNull)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? PublishedAt { get; set; }

		[Required]
		[JsonProperty("publishedScope", Required = Required.AllowNull)]
		public string PublishedScope { get; set; }

		/// <summary>
		/// Enabled is a bool, so it is always written and reads as false until set.
		/// </summary>
		[Required]
		[JsonProperty("enabled", Required = Required.AllowNull)]
		public bool Enabled { get; set; }

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Uses Formatting.Indented and passes no serializer settings of its own.
		/// </summary>
		public string ToJson()
		{
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}
	}
}
