/*
 * Carries the identity document numbers of a payment party as optional JSON strings, and
 * Newtonsoft.Json drops each one from output when it is null.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class DocumentInfoAleph
    {
        /// <summary>
        /// Document number.
        /// </summary>
        [JsonProperty("cnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string Cnpj { get; set; }

        //Documento Numero FÍSICA CPF OU JURIDICA CNPJ
        [JsonProperty("cpf", NullValueHandling = NullValueHandling.Ignore)]
        public string Cpf { get; set; }

        [JsonProperty("ie", NullValueHandling = NullValueHandling.Ignore)]
        public string Ie { get; set; }

        /// <summary>
        /// Each number is kept as a string, so leading zeros survive a round trip.
        /// </summary>
        [JsonProperty("rg", NullValueHandling = NullValueHandling.Ignore)]
        public string Rg { get; set; }
    }
}
