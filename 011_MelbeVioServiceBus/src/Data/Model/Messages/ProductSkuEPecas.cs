/*
 * Describes one SKU for JSON exchange: its codes, title, the four physical measures, a shipping
 * flag, identifiers, attributes and variation options, plus an update time. [DataContract] makes
 * Json.NET serialize it opt-in, so each property needs its JsonProperty to reach the JSON.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
	{
		[DataContract]
			public class ProductSkuEPecas
			{
				[Required]
				[JsonProperty("skuId", Required = Required.AllowNull)]
				public string SkuId { get; set; }

				[Required]
				[JsonProperty("sku", Required = Required.AllowNull)]
				public string Sku { get; set; }

				[JsonProperty("barcode", NullValueHandling = NullValueHandling.Ignore)]
				public string[] Barcode { get; set; }

				[Required]
				[JsonProperty("title", Required = Required.AllowNull)]
				public string Title { get; set; }

				/// <summary>
				/// Weight and the three dimensions are typed as Unit, not UnitEPecas.
				/// </summary>
				[Required]
				[JsonProperty("weight", Required = Required.AllowNull)]
				public Unit Weight { get; set; }

				[Required]
				[JsonProperty("width", Required = Required.AllowNull)]
				public Unit Width { get; set; }

				[Required]
				[JsonProperty("height", Required = Required.AllowNull)]
				public Unit Height { get; set; }

				[Required]
				[JsonProperty("length", Required = Required.AllowNull)]
				public Unit Length { get; set; }

				[JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
				public IdentifierEPecasMessage Identifiers { get; set; }

				[JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
				public AttributeEPecasMessage[] Attributes { get; set; }

				[Required]
				[JsonProperty("requiresShipping", Required = Required.AllowNull)]
				public bool RequiresShipping { get; set; }

				/// <summary>
				/// options and VariationOptions share one type but bind two separate keys,
				/// "options" and "variationOptions". Each is dropped from output when null.
				/// </summary>
				[JsonProperty("options", NullValueHandling = NullValueHandling.Ignore)]
				public MelbeVio.ServiceBus.SDK.Data.Model.Messages.VariationOptionsEPecas[] options { get; set; }

				[JsonProperty("variationOptions", NullValueHandling = NullValueHandling.Ignore)]
				public MelbeVio.ServiceBus.SDK.Data.Model.Messages.VariationOptionsEPecas[] VariationOptions { get; set; }

				/// <summary>
				/// A non-nullable DateTime whose key must be present. The format string, with
				/// milliseconds, is handed to DateFormatConverter.
				/// </summary>
				[Required]
				[JsonProperty("updatedAt", Required = Required.AllowNull)]
				[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
				public DateTime UpdatedAt { get; set; }
    }
}
