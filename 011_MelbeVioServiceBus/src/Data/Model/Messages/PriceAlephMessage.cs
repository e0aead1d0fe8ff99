using System;
using System.Runtime.Serialization;
using MelbeVio.ServiceBus.Data.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{

    /// <summary>
    /// Price.
    /// </summary>
    [DataContract]
    public class PriceAlephMessage : ICanonicalModel, IDisposable
    {
        /// <summary>
        /// Gets or sets the sku identifier.
        /// </summary>
        /// <value>The sku identifier.</value>
        [Required]
        [JsonProperty("skuId", Required = Required.Always)]
        public string SkuId { get; set; }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>The sku.</value>
        [Required]
        [JsonProperty("sku", Required = Required.Always)]
        public string Sku { get; set; }

        /// <summary>
        /// Gets or sets the barcode.
        /// </summary>
        /// <value>The barcode.</value>
        [JsonProperty("barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Barcode { get; set; }


        /// <summary>
        /// Gets or sets the list price.
        /// </summary>
        /// <value>The list price.</value>
        [Required]
        [JsonProperty("listPrice", Required = Required.Always)]
        public decimal ListPrice { get; set; }

        /// <summary>
        /// Gets or sets the sales price.
        /// </summary>
        /// <value>The sales price.</value>
        [JsonProperty("salesPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? SalesPrice { get; set; }

        /// <summary>
        /// Gets or sets the sales price from.
        /// </summary>
        /// <value>The sales price from.</value>
        [JsonProperty("salesPriceFrom", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? SalesPriceFrom { get; set; }

        /// <summary>
        /// Gets or sets the sales price to.
        /// </summary>
        /// <value>The sales price to.</value>
        [JsonProperty("salesPriceTo", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? SalesPriceTo { get; set; }

        /// <summary>
        /// Gets or sets the price list identifier.
        /// </summary>
        /// <value>The price list identifier.</value>
        [Required]
        [DefaultValue("")]
        [JsonProperty("priceListId", Required = Required.Always, DefaultValueHandling = DefaultValueHandling.Populate)]
        public string PriceListId { get; set; }

        /// <summary>
        /// Gets or sets the date when the price was last updated.
        /// </summary>
        /// <value>The date.</value>
        [Required]
        [JsonProperty("updatedAt", Required = Required.Always, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }
        /// <summary>
        /// This and the following price fields are optional and are omitted from the JSON when
        /// null.
        /// </summary>
        [JsonProperty("priceTable", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceTable { get; set; }
        [JsonProperty("priceDesk", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceDesk { get; set; }
        [JsonProperty("priceIncreased", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceIncreased { get; set; }
        [JsonProperty("priceAverage", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceAverage { get; set; }
        [JsonProperty("priceAlternative", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceAlternative { get; set; }

        /// <summary>
        /// The text form is the full indented JSON, so it is as costly as ToJson and can be large.
        /// </summary>
        public override string ToString()
        {
            return ToJson();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The indented JSON produced here is what Equals compares, so attribute or format
            // changes also change equality.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);

        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;

            // Two prices are equal only when their exact types match and their serialized JSON
            // text is identical, so differing decimal scale (5.0m versus 5.00m) makes them
            // unequal.
            return obj.GetType() == GetType() && ToJson() == ((PriceAlephMessage)obj).ToJson();
        }

        /// <summary>
        /// Always reports valid; the Required attributes are not checked here.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }
        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash is taken from the same JSON content that Equals compares, so equal prices
            // hash alike.
            return ToJson().GetHashCode();
        }

        /// <summary>
        /// The record is identified by SkuId alone, so prices for the same SKU on different price
        /// lists share one record id.
        /// </summary>
        public string GetRecordId()
        {
            return SkuId;
        }

        /// <summary>
        /// The change version is always zero, so it cannot be used to order updates.
        /// </summary>
        public long GetChangeVersion()
        {
            return 0;
        }

        /// <summary>
        /// There is nothing to release; this only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
