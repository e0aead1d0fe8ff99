/*
 * Maps one inventory record of a JSON stock feed and turns a whole response into engine entities.
 * ToObject deserializes the payload into a ListInventoryEPecas, can drop records with fractional
 * quantities, and copies each record's UpdatedAt into UpdateAtCopy before returning the array.
 * GetMaxChangeVersion reads only UpdateAtCopy, so it gives useful results only for records that
 * came through ToObject. GetRecordId, GetChangeVersion and GetTotalRegistroResponse expose the
 * record's key, a fixed version and the response's page counts.
 */
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// Each instance is one deserialized inventory record and also carries the registros and
    /// paginas counts read from the same JSON object.
    /// </summary>
    public class StockEPecas : IDisposable, IEntityApi<StockEPecas>, IEntity
    {
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Include)]
        public string Sku { get; set; }

        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Include)]
        public string SkuId { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset UpdatedAt { get; set; }

        /// <summary>
        /// JsonIgnore keeps this out of the payload in both directions, so only ToObject fills it;
        /// until then it holds DateTimeOffset's default value.
        /// </summary>
        [JsonIgnore]
        public DateTimeOffset UpdateAtCopy { get; set; }

        [JsonProperty("locationId", NullValueHandling = NullValueHandling.Include)]
        public string LocationId { get; set; }

        [JsonProperty("barcode", NullValueHandling = NullValueHandling.Include)]
        public string[] Barcode { get; set; }

        /// <summary>
        /// Quantities stay strings so ToObject can spot a decimal point in the raw text.
        /// </summary>
        [JsonProperty("totalQuantity", NullValueHandling = NullValueHandling.Include)]
        public string Quantity { get; set; }

        [Required]
        [JsonProperty("enabled", NullValueHandling = NullValueHandling.Include)]
        public bool Enabled { get; set; }

        [JsonProperty("UpdateDate", NullValueHandling = NullValueHandling.Include)]
        public string? UpdateDate { get; set; }

        [JsonProperty("daysToDelivery", NullValueHandling = NullValueHandling.Include)]
        public int? DaysToDelivery { get; set; }

        [JsonProperty("stockType", NullValueHandling = NullValueHandling.Include)]
        public string StockType { get; set; }

        [JsonProperty("stockThresholdOrigin", NullValueHandling = NullValueHandling.Include)]
        public string StockThresholdOrigin { get; set; }

        [JsonProperty("availableQuantity", NullValueHandling = NullValueHandling.Include)]
        public string AvailableQuantity { get; set; }

        [JsonProperty("billingStartsAt", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? BillingStartsAt { get; set; }

        [JsonProperty("deliveryDate", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DeliveryDate { get; set; }

        [JsonProperty("disableReason", NullValueHandling = NullValueHandling.Include)]
        public string DisableReason { get; set; }

        [JsonProperty("appliedSreservedQuantitytockThreshold", NullValueHandling = NullValueHandling.Include)]
        public int? ReservedQuantity { get; set; }

        [JsonProperty("salesEndsAt", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? SalesEndsAt { get; set; }

        [JsonProperty("salesStartsAt", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? SalesStartsAt { get; set; }

        /// <summary>
        /// registros and paginas come from the JSON on each record; ToObject tests the first
        /// record's registros before it filters.
        /// </summary>
        [JsonProperty("registros", NullValueHandling = NullValueHandling.Include)]
        public int registros { get; set; }

        [JsonProperty("paginas", NullValueHandling = NullValueHandling.Include)]
        public int paginas { get; set; }

        [JsonProperty("additionalHandlingDays", NullValueHandling = NullValueHandling.Include)]
        public int additionalHandlingDays { get; set; }
        
        [JsonProperty("dateLastSale", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DateLastSale { get; set; }

        [JsonProperty("dateLastPurchase", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTimeOffset? DateLastPurchase { get; set; }

        public string ToJson()
        {
            // NullValueHandling.Include on the properties writes unset fields as explicit nulls
            // instead of leaving them out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public string GetRecordId()
        {
            // SkuId is the record key, so two records with the same SkuId but different LocationId
            // share one id.
            return this.SkuId;
        }

        public long GetChangeVersion()
        {
            // Every record reports version 0; change tracking goes through GetMaxChangeVersion
            // instead.
            return 0;
        }


        /// <summary>
        /// Returns the largest UpdateAtCopy in ticks among non-null records stamped no later than
        /// midnight UTC today, or 0 if none qualify. At 15:00 UTC, a record stamped 09:00 the same
        /// day is left out and one stamped 23:00 the day before is kept. Ticks counts each record's
        /// own clock time, so its offset is not applied.
        /// </summary>
        public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
        {
            // Cast throws InvalidCastException if any element is a non-null object of another
            // type.
            var auxEn = (from s in entities.Cast<StockEPecas>()
                         where s != null && s.UpdateAtCopy <= DateTime.UtcNow.Date
                         select s);

            if(auxEn.Count() > 0)
                return  (from s in entities.Cast<StockEPecas>()
                        where s != null && s.UpdateAtCopy <= DateTime.UtcNow.Date
                        select s.UpdateAtCopy.Ticks).Max();
            else
                return 0;
        }

        public IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine)
        {
            // This direct cast throws InvalidCastException if the configuration is of another
            // type, and it runs before the try block.
            ClientConfiguration? s = (ClientConfiguration)clientConfig;
            try
            {
                var responseObject = JsonConvert.DeserializeObject<ListInventoryEPecas>(json);

                if (responseObject != null && responseObject.Inventaries != null && responseObject.Inventaries.Count > 0 && responseObject.Inventaries[0].registros == 0)
                {
                    if (responseObject.Inventaries[0].AvailableQuantity != null)
                    {
                        // Fractional quantities are dropped: any record whose AvailableQuantity
                        // contains a '.' is removed, then any whose Quantity does. This filter
                        // only runs when the first record has registros of zero and a non-null
                        // AvailableQuantity; records missing either string are kept.
                        responseObject.Inventaries = responseObject.Inventaries.Where(x => x.AvailableQuantity == null || x.AvailableQuantity.IndexOf('.') == -1).ToList();
                        responseObject.Inventaries = responseObject.Inventaries.Where(x => x.Quantity == null || x.Quantity.IndexOf('.') == -1).ToList();
                    }
                }

                //Converter entity list para array

                if (responseObject != null && responseObject.Inventaries != null)
                {
                    foreach (StockEPecas item in responseObject.Inventaries)
                    {
                        // This copy is what gives GetMaxChangeVersion something to read; skipping
                        // it leaves every record at ticks 0 from the default value.
                        item.UpdateAtCopy = item.UpdatedAt;
                    }

                    return responseObject.Inventaries.ToArray();
                }
                else
                {
                    // The result is an empty array, never null, when the payload deserializes to
                    // null or has no Inventaries list.
                    return new StockEPecas[] { };
                }
            }
            catch (Exception e)
            {
                // Deserialization errors go back to the caller, and no partial array is returned.
                throw e;
            }
          
        }

        /// <summary>
        /// Copies this record's own counts, so call it on the record that carries the response's
        /// paging figures.
        /// </summary>
        public CanonicalTotalRegistroResponse GetTotalRegistroResponse()
        {

            return new CanonicalTotalRegistroResponse
            {
                registros = this.registros,
                paginas = this.paginas
            };
        }

        /// <summary>
        /// No resources are held; Dispose only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
