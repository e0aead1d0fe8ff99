using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// A record of the Apollo API kept as the API gives it: every field it carries goes back out
    /// unchanged. A read reply is {"Wrapper":[record,…]}, read as records of the instance's own
    /// class; the record's key is the IdName field and its change time the "updatedAt" field. The totals call puts registros and paginas on each
    /// record.
    /// </summary>
    public abstract class ApiRecord<T> : IEntityApi<T> where T : ApiRecord<T>
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();

        [JsonProperty("registros", NullValueHandling = NullValueHandling.Ignore)]
        public int? registros { get; set; }

        [JsonProperty("paginas", NullValueHandling = NullValueHandling.Ignore)]
        public int? paginas { get; set; }

        protected abstract string Wrapper { get; }

        protected abstract string IdName { get; }

        /// <summary>
        /// When true, records changed after today's UTC midnight don't move the version on, so
        /// they are read again on the next day's first run (as the price, stock and product
        /// entities do).
        /// </summary>
        protected virtual bool WholeDays => true;

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public string GetRecordId()
        {
            return Fields.TryGetValue(IdName, out JToken id) && id.Type != JTokenType.Null ? id.ToString() : null;
        }

        public long GetChangeVersion()
        {
            return UpdatedAt()?.Ticks ?? 0;
        }

        public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
        {
            var dates = entities.Cast<T>().Where(s => s != null).Select(s => s.UpdatedAt()).Where(d => d.HasValue && (!WholeDays || d.Value <= DateTime.UtcNow.Date));
            return dates.Any() ? dates.Max(d => d.Value.Ticks) : 0;
        }

        public IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine = null)
        {
            JToken list = JObject.Parse(json)[Wrapper];
            return list != null && list.Type == JTokenType.Array ? (IEntity[])list.ToObject(GetType().MakeArrayType()) : new T[0];
        }

        public CanonicalTotalRegistroResponse GetTotalRegistroResponse()
        {
            return new CanonicalTotalRegistroResponse { registros = registros ?? 0, paginas = paginas ?? 0 };
        }

        private DateTime? UpdatedAt()
        {
            if (!Fields.TryGetValue("updatedAt", out JToken date) || date.Type == JTokenType.Null)
                return null;
            return date.Type == JTokenType.Date ? date.Value<DateTime>().ToUniversalTime() : DateTime.Parse(date.ToString(), null, System.Globalization.DateTimeStyles.AdjustToUniversal);
        }
    }
}
