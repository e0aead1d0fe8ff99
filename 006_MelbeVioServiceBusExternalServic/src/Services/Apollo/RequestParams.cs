/*
 * Defines the JSON request body: a Parametros object carrying Empresa, Revenda, IntegrationType
 * and optional paging and date filters, plus a separate Inicial and Quantidade pair.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo
{
    public class RequestParams
    {
        [JsonProperty("Parametros")]
        public Params Parametros { get; set; }
    }
    
    public class Params
    {
        [JsonProperty("Empresa")]
        public long? Empresa { get; set; }
        [JsonProperty("Revenda")]
        public long? Revenda { get; set; }
        [JsonProperty("IntegrationType")]
        public string IntegrationType { get; set; }
        /// <summary>
        /// These three are left out of the JSON when null, unlike Empresa, Revenda and
        /// IntegrationType, which are written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "updatedAfter")]
        public System.DateTime? updatedAfter { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "pageNumber")]
        public int? PageNumber { get; set; } 
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, PropertyName = "pageSize")]
        public int? PageSize { get; set; } 
    }

    public class ParamsCodigos
    {
        /// <summary>
        /// Non-nullable, so both are always written, as 0 when unset.
        /// </summary>
        [JsonProperty("Inicial")]
        public long Inicial { get; set; }
        [JsonProperty("Quantidade")]
        public long Quantidade { get; set; } 
    }
}
