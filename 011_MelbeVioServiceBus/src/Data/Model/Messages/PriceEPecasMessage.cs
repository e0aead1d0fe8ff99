using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Bson = MongoDB.Bson;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Model to sending sku prices
    /// </summary>
    [DataContract]
    public class PriceEPecasMessage : ICanonicalModel, IDisposable
    {
        /// <summary>
        /// Sku unique identifier in the retailer system
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "skuId", Required = Required.Always)]
        public string SkuId { get; set; }

        /// <summary>
        /// Sku unique identifier in the seller system that is commonly known as SKU
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "sku", Required = Required.Always)]
        public string Sku { get; set; }

        /// <summary>
        /// Default sku barcode followed by other optional barcodes, if threr are any  
        /// </summary>
        [JsonProperty(PropertyName = "barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Barcode { get; set; }

        /// <summary>
        /// Sku's price before discounts
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "listPrice", Required = Required.Always)]
        public decimal ListPrice { get; set; }

        /// <summary>
        /// Sku's price with discounts
        /// </summary>
        [JsonProperty(PropertyName = "salesPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? SalesPrice { get; set; }

        /// <summary>
        /// Sku's price started at this date
        /// </summary>
        [JsonProperty(PropertyName = "salesPriceFrom", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? SalesPriceFrom { get; set; }

        /// <summary>
        /// Sku's price is valid until this date
        /// </summary>
        [JsonProperty(PropertyName = "salesPriceTo", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? SalesPriceTo { get; set; }

        /// <summary>
        /// Price list unique identifier
        /// </summary>
        [Required]
        [DefaultValue(typeof(string), "")]
        [JsonProperty(PropertyName = "priceListId", Required = Required.Always, DefaultValueHandling = DefaultValueHandling.Populate)]
        public string PriceListId { get; set; }

        /// <summary>
        /// Sku price last update date
        /// </summary>
        [Required]
        [JsonProperty(PropertyName = "updatedAt", Required = Required.Always, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Sku price Table
        /// </summary>
        [JsonProperty(PropertyName = "priceTable", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceTable { get; set; }

        /// <summary>
        /// Sku's default price before discounts
        /// </summary>
        [JsonProperty(PropertyName = "priceDesk", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceDesk { get; set; }

        /// <summary>
        /// Sku's increased Price before discounts
        /// </summary>
        [JsonProperty(PropertyName = "priceIncreased", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceIncreased { get; set; }

        /// <summary>
        /// Sku's average price
        /// </summary>
        [JsonProperty(PropertyName = "priceAverage", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceAverage { get; set; }

        /// <summary>
        /// Sku's alternative price return
        /// </summary>
        [JsonProperty(PropertyName = "priceAlternative", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? PriceAlternative { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public override string ToString()
        {
            // The text form is the same indented JSON that ToJson produces, so logging an instance
            // prints the full payload.
            return ToJson();
        }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Null optional prices and dates are omitted. The date fields are written in the
            // yyyy-MM-ddTHH:mm:ss.fffZ pattern through DateFormatConverter.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance.
            if (obj == null) return false;
            // The same reference is always equal.
            if (ReferenceEquals(this, obj)) return true;
            // Only the exact same runtime type can match.
            if (obj.GetType() != GetType()) return false;
            return Equals((PriceEPecasMessage)obj);
        }

        /// <summary>
        /// Indicates if all required properties are filled
        /// </summary>
        /// <returns>True if all required properties are filled, otherwise false</returns>
        public bool IsValid()
        {
            // Returns true for every instance. The required fields are enforced only by Json.NET's
            // Required.Always checks during deserialization.
            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        public override int GetHashCode()
        {
            // Hash code of the object reference, so two instances with identical fields usually
            // hash differently.
            return base.GetHashCode();
        }

        /// <summary>
        /// Return corresponding RecordId for the entity type
        /// </summary>
        /// <returns>RecordId as string</returns>
        public string GetRecordId()
        {
            // The record key is the retailer SKU id. Two price messages for the same SkuId share a
            // RecordId even when their PriceListId differs.
            return SkuId;
        }

        /// <summary>
        /// Return corresponding Changeversion for the entity type
        /// </summary>
        /// <returns>Change version as long</returns>
        public long GetChangeVersion()
        {
            // Always reports change version 0, so all messages of this type carry the same
            // version.
            return 0;
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            // There are no unmanaged resources here. This only tells the GC to skip finalization.
            GC.SuppressFinalize(this);
        }
    }
}
