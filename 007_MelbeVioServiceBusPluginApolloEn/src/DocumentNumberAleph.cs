/*
 * Holds an entity's document numbers under the JSON keys rg, cpf, cnpj and ie; each number left
 * null is dropped on serialization, so only filled ones appear.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class DocumentNumberAleph
    {
        [JsonProperty("rg", NullValueHandling = NullValueHandling.Ignore)]
        public string Rg { get; set; }

        [JsonProperty("cpf", NullValueHandling = NullValueHandling.Ignore)]
        public string Cpf { get; set; }

        [JsonProperty("cnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string Cnpj { get; set; }

        [JsonProperty("ie", NullValueHandling = NullValueHandling.Ignore)]
        public string Ie { get; set; }
    }
}
