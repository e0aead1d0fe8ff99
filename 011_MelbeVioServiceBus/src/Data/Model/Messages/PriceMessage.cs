/*
 * Carries one price for a SKU, identified by SkuId, and renders itself as indented JSON for both
 * ToString and ToJson. Because the class has [DataContract], Json.NET serializes it opt-in: only
 * members carrying JsonProperty or DataMember reach the JSON. A property added without one of
 * these would silently drop out of the message.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    [DataContract]
    public class PriceMessage : ICanonicalModel,IDisposable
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
		[JsonProperty("listPrice", Required = Required.AllowNull)]
		public decimal ListPrice { get; set; }

		[JsonProperty("salesPrice", NullValueHandling = NullValueHandling.Ignore)]
		public decimal? SalesPrice { get; set; }

		[JsonProperty("salesPriceFrom", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? SalesPriceFrom { get; set; }

		[JsonProperty("salesPriceTo", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime? SalesPriceTo { get; set; }

		/// <summary>
		/// DefaultValueHandling.Populate makes Json.NET fill in the DefaultValue, an empty string,
		/// when deserializing JSON that supplies no value for it. Serialization still writes the
		/// key.
		/// </summary>
		[Required]
		[DefaultValue("")]
		[JsonProperty("priceListId", Required = Required.AllowNull, DefaultValueHandling = DefaultValueHandling.Populate)]
		public string PriceListId { get; set; }

		/// <summary>
		/// DefaultValueHandling.Ignore drops updatedAt from output while the property still holds
		/// default(DateTime), which is DateTime.MinValue. So an instance whose UpdatedAt was never
		/// set serializes without the key.
		/// </summary>
		[Required]
		[JsonProperty("updatedAt", Required = Required.AllowNull, DefaultValueHandling = DefaultValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTime UpdatedAt { get; set; }

        public override string ToString()
		{
			return this.ToJson();
		}

		public string ToJson()
		{
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}

		/// <summary>
		/// base.Equals is object's reference comparison, so two separate instances with identical
		/// fields compare unequal. GetHashCode stays reference-based to match.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			return obj.GetType() == this.GetType() && base.Equals(obj);
		}
		
		/// <summary>
		/// Accepts every instance; none of the [Required] marks are checked here.
		/// </summary>
		public bool IsValid()
		{
			return true;
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public string GetRecordId()
		{
			return this.SkuId;
		}

		public long GetChangeVersion()
		{
			return 0L;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
