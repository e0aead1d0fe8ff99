/*
 * Models a catalog product exchanged as JSON and converts a JSON page of products into engine
 * entities through IEntityApi. ToObject deserializes the ListProductEPecas wrapper and copies each
 * UpdatedAt into UpdateAtCopy. It also appends to every product an Empresa_Revenda attribute built
 * from the client configuration, so that configuration must be a ClientConfiguration with a
 * populated ClientConfig. GetMaxChangeVersion then picks the newest UpdateAtCopy tick not later
 * than the current UTC midnight, and GetRecordId keys records by ProductId. Title is kept
 * non-empty by a fallback value.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Helper;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class ProductEPecas : IEntityApi<ProductEPecas>, IDisposable
    {
        /// <summary>
        /// Backing field for Title; its initial value matches the setter's fallback, so Title is
        /// never null or empty even when the JSON has no title key.
        /// </summary>
        private string title = "teste";
        [JsonProperty("additionalCategories", NullValueHandling = NullValueHandling.Ignore)]
        public List<CategoryEPecasMessage> AdditionalCategories { get; set; }

    [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
    public List<AttributesEPecas> Attributes { get; set; }


    [JsonProperty("brand", NullValueHandling = NullValueHandling.Ignore)]
    public SimpleObjectEPecasMessage Brand { get; set; }

    [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
    public CategoryEPecasMessage Category { get; set; }

    [JsonProperty("createdAt", NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
    public DateTime CreatedAt { get; set; }

    [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
    public string Description { get; set; }
    [JsonProperty("flags", NullValueHandling = NullValueHandling.Ignore)]
    public List<SimpleObjectEPecasMessage> Flags { get; set; }

    [JsonProperty("images", NullValueHandling = NullValueHandling.Ignore)]
    public List<ImageEPecasMessage> Images { get; set; }

    [JsonProperty("manufacturer", NullValueHandling = NullValueHandling.Ignore)]
    public SimpleObjectEPecasMessage Manufacturer { get; set; }

    [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
    public string ProductId { get; set; }

    [JsonProperty("publishedAt", NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
    public DateTime PublishedAt { get; set; }

    [JsonProperty("publishedScope", NullValueHandling = NullValueHandling.Ignore)]
    public string PublishedScope { get; set; }

    [JsonProperty("skus", NullValueHandling = NullValueHandling.Ignore)]
    public List<ProductSkuEPecas> Skus { get; set; }

    [JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
    public List<SimpleObjectEPecasMessage> Tags { get; set; }

    /// <summary>
    /// Null or empty input is replaced by "teste", so a payload with "title": "" reads back as
    /// "teste". A JSON null is skipped by NullValueHandling.Ignore, so the setter is not called and
    /// the field keeps its initial value.
    /// </summary>
    [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
    public string Title
        {
            get => title;
            set => title = (!string.IsNullOrEmpty(value)) ? value : "teste";
        }

    [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
    public DateTime UpdatedAt { get; set; }

    /// <summary>
    /// Not serialized; ToObject sets it from UpdatedAt, and GetMaxChangeVersion uses only this
    /// copy.
    /// </summary>
    [JsonIgnore]
    public DateTime UpdateAtCopy { get; set; }

    [JsonProperty("url", NullValueHandling = NullValueHandling.Ignore)]
    public Uri Url { get; set; }

    [JsonProperty("variations", NullValueHandling = NullValueHandling.Ignore)]
    public List<ProductVariationsEPecas> Variations { get; set; }

    [JsonProperty("videos", NullValueHandling = NullValueHandling.Ignore)]
    public List<ImageEPecasMessage> Videos { get; set; }

    [JsonProperty("warranty", NullValueHandling = NullValueHandling.Ignore)]
    public string Warranty { get; set; }
    [JsonProperty("registros", NullValueHandling = NullValueHandling.Ignore)]
    public int registros { get; set; }
    [JsonProperty("paginas", NullValueHandling = NullValueHandling.Ignore)]
    public int paginas { get; set; }
    /// <summary>
    /// Fixed 0 per record; versions are derived only in GetMaxChangeVersion.
    /// </summary>
    public long GetChangeVersion()
        {
            return 0;
        }

        /// <summary>
        /// Casts every entity to ProductEPecas and keeps those whose UpdateAtCopy is at or before
        /// midnight UTC of today. It returns the largest Ticks among them, or 0 if none qualify. A
        /// product updated earlier today is therefore left out until the next UTC day begins.
        /// </summary>
        public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
        {
            IEnumerable<ProductEPecas> list = entities.Cast<ProductEPecas>();

            list = list.Where(s => s.UpdateAtCopy <= DateTime.UtcNow.Date);
            if (list.Count() > 0)
                return list.Max(s => s.UpdateAtCopy.Ticks);

            return 0;
        }

        public string GetRecordId()
        {
            return ProductId;
        }

        public string ToJson()
        {
            // Uses the shared Converter.Settings instead of plain indented formatting, so output
            // follows whatever options those settings define.
            return JsonConvert.SerializeObject(this, Converter.Settings);
        }
        public IEntity[] ToObject(string json, IClientConfiguration clientConfig, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                ClientConfiguration config = (ClientConfiguration)clientConfig;
                ListProductEPecas listProduct = Newtonsoft.Json.JsonConvert.DeserializeObject<ListProductEPecas>(json);

                // A missing Products list is normalized to an empty one, so the next branch
                // returns an empty array for such a payload; only a null wrapper reaches the else
                // branch.
                if (listProduct != null && listProduct.Products == null)
                    listProduct.Products = new List<ProductEPecas>();

                if (listProduct != null && listProduct.Products != null)
                {
                    foreach (ProductEPecas item in listProduct.Products)
                    {
                        item.UpdateAtCopy = item.UpdatedAt;
                        // Attributes may be absent in the JSON, so a list is created before the
                        // extra attribute is appended.
                        if (item.Attributes == null)
                            item.Attributes = new List<AttributesEPecas>();

                        // The added attribute's value joins the configured Empresa and Revenda
                        // with a colon; for example, Empresa 12 and Revenda 3 give "12:3". Each
                        // call deserializes new objects, so this attribute is appended once per
                        // call, after any attributes that came in the payload.
                        item.Attributes.Add(new AttributesEPecas()
                        {
                            Data = new DataEPecas()
                            {
                                Id = "1",
                                Type = "string",
                                Value = string.Format("{0}:{1}", config.ClientConfig.Empresa, config.ClientConfig.Revenda)
                            },
                            Id = "Empresa_Revenda",
                            Name = "Revenda",
                            Format = "TEXT",
                        });
                    }
                    return listProduct.Products.ToArray(); 
                }
                else 
                    return new ProductEPecas[] { };
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the registros and paginas counters from the payload on to the engine.
        /// </summary>
        public CanonicalTotalRegistroResponse GetTotalRegistroResponse()
        {
            return new CanonicalTotalRegistroResponse
            {
                registros = registros,
                paginas = paginas
            };
        }

        public void Dispose()
    {
        GC.SuppressFinalize(this);
    }
}
}
