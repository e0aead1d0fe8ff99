/*
 * Models one price record exchanged as JSON, and turns a JSON page of price records into entity
 * objects for the service bus engine through the IEntityApi contract. ToObject deserializes the
 * list wrapper, copies each UpdatedAt into UpdateAtCopy, and returns the records.
 * GetMaxChangeVersion later reads UpdateAtCopy to find the newest update tick among records dated
 * no later than the current UTC midnight. GetRecordId keys each record by SkuId, and
 * GetTotalRegistroResponse passes the registros and paginas counters on in a
 * CanonicalTotalRegistroResponse.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class PriceEPecas : IDisposable, IEntityApi<PriceEPecas>
    {
        [JsonProperty("barcode", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Barcode { get; set; }

        /// <summary>
        /// ListPrice is a non-nullable decimal, so NullValueHandling.Ignore never drops it: a
        /// record with no list price still serializes as 0.
        /// </summary>
        [JsonProperty("listPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal ListPrice { get; set; }

        [Required]
        [JsonProperty("priceListId", NullValueHandling = NullValueHandling.Ignore)]
        public string PriceListId { get; set; }

        /// <summary>
        /// Nullable price and date fields are left out of ToJson output when null; for example, a
        /// null SalesPrice yields no salesPrice key at all.
        /// </summary>
        [JsonProperty("salesPrice", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? SalesPrice { get; set; }

        [JsonProperty("salesPriceFrom", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? SalesPriceFrom { get; set; }

        [JsonProperty("salesPriceTo", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? SalesPriceTo { get; set; }

        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public string Sku { get; set; }

        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuId { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Excluded from JSON, so deserialization never sets it; ToObject fills it from UpdatedAt,
        /// and GetMaxChangeVersion reads only this copy.
        /// </summary>
        [JsonIgnore]
        public DateTime UpdateAtCopy { get; set; }
        [JsonProperty("registros", NullValueHandling = NullValueHandling.Ignore)]
        public int registros { get; set; }
        [JsonProperty("paginas", NullValueHandling = NullValueHandling.Ignore)]
        public int paginas { get; set; }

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
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public string GetRecordId()
        {
            return SkuId;
        }

        /// <summary>
        /// Each record reports a fixed 0; the only derived version comes from GetMaxChangeVersion.
        /// </summary>
        public long GetChangeVersion()
        {
            return 0;
        }
        /// <summary>
        /// Every entity must be a PriceEPecas or the Cast throws when enumerated. Null entries are
        /// skipped, and so is any record whose UpdateAtCopy is later than midnight UTC of the
        /// current day: a record updated at 09:00 UTC today is dropped, one updated at 23:00
        /// yesterday is kept. The result is the largest remaining Ticks value, or 0 when none
        /// remain.
        /// </summary>
        public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
        {
            IEnumerable<PriceEPecas> list = entities.Cast<PriceEPecas>();
            list = list.Where(s => s != null && s.UpdateAtCopy <= DateTime.UtcNow.Date);
            if (list.Count() > 0)
                return list.Max(s => s.UpdateAtCopy.Ticks);
            return 0;
        }

        public IEntity[] ToObject(string json, IClientConfiguration clientConfig, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                ClientConfiguration config = (ClientConfiguration)clientConfig;
                // The JSON is expected to be a wrapper object whose Prices list holds the records;
                // a null result or a missing list produces an empty array rather than null.
                ListPriceEPecas listPrice = Newtonsoft.Json.JsonConvert.DeserializeObject<ListPriceEPecas>(json);

            if (listPrice != null && listPrice.Prices != null)
                {
                    foreach (PriceEPecas item in listPrice.Prices)
                    {
                        // Needed because UpdateAtCopy is JsonIgnore and would otherwise keep the
                        // default DateTime.MinValue.
                        item.UpdateAtCopy = item.UpdatedAt;
                    }
                    return listPrice.Prices.ToArray();
                }
                else
                {
                    return new PriceEPecas[] { };
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// Copies the registros and paginas counters read from the payload into the engine's
        /// response type.
        /// </summary>
        public CanonicalTotalRegistroResponse GetTotalRegistroResponse()
        {
            return new CanonicalTotalRegistroResponse
            {
                registros = registros,
                paginas = paginas
            };
        }
    }
}
