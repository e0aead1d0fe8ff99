/*
 * Groups identity document strings under the JSON names cnpj, cpf, ie and rg. All four are
 * optional and omitted when null, so a message may carry any subset of them.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class DocumentInfo
    {
        [JsonProperty("cnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string Cnpj { get; set; }

        [JsonProperty("cpf", NullValueHandling = NullValueHandling.Ignore)]
        public string Cpf { get; set; }

        [JsonProperty("ie", NullValueHandling = NullValueHandling.Ignore)]
        public string Ie { get; set; }

        [JsonProperty("rg", NullValueHandling = NullValueHandling.Ignore)]
        public string Rg { get; set; }
    }
}
