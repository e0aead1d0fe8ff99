/*
 * Describes a video with its timestamps, size, URL and the SKU ids it belongs to. Every key is
 * optional and omitted when null.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class VideoEPecasMessage : ICanonicalModel
	{


		[JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
		public long? Id { get; set; }

		/// <summary>
		/// These keys use snake_case, and the dates carry no DateFormatConverter, so Json.NET's own
		/// date handling applies.
		/// </summary>
		[JsonProperty("created_at", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? CreatedAt { get; set; }

		[JsonProperty("updated_at", NullValueHandling = NullValueHandling.Ignore)]
		public DateTime? UpdatedAt { get; set; }

		[JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Width { get; set; }

		[JsonProperty("height", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? Height { get; set; }

		[JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
		public string URL { get; set; }

		[JsonProperty("sku_ids", NullValueHandling = NullValueHandling.Ignore)]
		public string[] SkuIds { get; set; }

	}
}
