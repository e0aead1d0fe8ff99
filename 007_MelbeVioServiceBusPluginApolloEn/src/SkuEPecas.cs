/*
 * Models an SKU record exchanged as JSON, with dimensions, identifiers and variation options, and
 * converts a JSON page of SKUs into engine entities through IEntityApi. ToObject deserializes the
 * ListSkuEPecas wrapper and copies each UpdatedAt into UpdateAtCopy. GetMaxChangeVersion later
 * returns the newest such tick not later than the current UTC midnight. GetRecordId keys records
 * by SkuId, and GetTotalRegistroResponse hands on the registros and paginas counters.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class SkuEPecas : IDisposable, IEntityApi<SkuEPecas>
    {
        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuId { get; set; }
        /// <summary>
        /// The JSON key sku maps to SkuCompl, while the separate sku-code key maps to SkuCode; both
        /// mappings must stay distinct for the payload to bind correctly.
        /// </summary>
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuCompl { get; set; }

        [JsonProperty("sku-code", NullValueHandling = NullValueHandling.Ignore)]
        public string SkuCode { get; set; }
        [JsonProperty("height", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Height { get; set; }
        [JsonProperty("length", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Length { get; set; }
        [JsonProperty("width", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Width { get; set; }
        [JsonProperty("weight", NullValueHandling = NullValueHandling.Ignore)]
        public UnitEPecas Weight { get; set; }
        /// <summary>
        /// A non-nullable bool, so it is always serialized and reads false when the key is missing
        /// from the payload.
        /// </summary>
        [JsonProperty("requiresShipping", NullValueHandling = NullValueHandling.Ignore)]
        public bool RequiresShipping { get; set; }

        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public string productId { get; set; }
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public AttributeEPecasMessage[] Attributes { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Ignored by JSON; set from UpdatedAt in ToObject and read by GetMaxChangeVersion.
        /// </summary>
        [JsonIgnore]
        public DateTime UpdateAtCopy { get; set; }

        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }
        [JsonProperty("identifiers", NullValueHandling = NullValueHandling.Ignore)]
        public IdentifierEPecasMessage Identifiers { get; set; }
        /// <summary>
        /// options and VariationOptions share a type but bind to different keys, options and
        /// variationOptions, and are filled independently.
        /// </summary>
        [JsonProperty("options", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsEPecas[] options { get; set; }
        [JsonProperty("registros", NullValueHandling = NullValueHandling.Ignore)]
        public int registros { get; set; }
        [JsonProperty("paginas", NullValueHandling = NullValueHandling.Ignore)]
        public int paginas { get; set; }
        [JsonProperty("variationOptions", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsEPecas[] VariationOptions { get; set; }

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
        public IEntity[] ToObject(string json, IClientConfiguration clientConfig, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            // The cast requires a ClientConfiguration. There is no try block, so deserialization
            // exceptions reach the caller directly. A null result or a missing Skus list yields an
            // empty array.
            ClientConfiguration config = (ClientConfiguration)clientConfig;
            ListSkuEPecas listsku = Newtonsoft.Json.JsonConvert.DeserializeObject<ListSkuEPecas>(json);
            if (listsku != null && listsku.Skus != null)
            {
                foreach (var item in listsku.Skus)
                {
                    // Without this copy, UpdateAtCopy would stay DateTime.MinValue, and
                    // GetMaxChangeVersion would return 0 ticks for the page.
                    item.UpdateAtCopy = item.UpdatedAt;
                }
                return listsku.Skus.ToArray();
            }
            else
            {
                return new SkuEPecas[] { };
            }
        }

        /// <summary>
        /// Constant 0 per record; only GetMaxChangeVersion derives a value.
        /// </summary>
        public long GetChangeVersion()
        {
            return 0;
        }

        /// <summary>
        /// Keeps SKUs whose UpdateAtCopy is at or before today's UTC midnight and returns their
        /// largest Ticks, or 0 when none qualify. For example, of two SKUs updated yesterday and at
        /// 08:00 UTC today, only yesterday's tick counts.
        /// </summary>
        public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
        {
            IEnumerable<SkuEPecas> list = entities.Cast<SkuEPecas>();

            list = list.Where(s => s.UpdateAtCopy <= DateTime.UtcNow.Date);
            if (list.Count() > 0)
                return list.Max(s => s.UpdateAtCopy.Ticks);

            return 0;
        }
        /// <summary>
        /// Copies the paging counters from the payload into the engine's response type.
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
