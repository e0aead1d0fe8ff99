/*
 * Describes one installment as an amount plus an identifier; Newtonsoft requires both keys to be
 * present when deserializing, though the identifier may be null.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class DueAleph
    {
        /// <summary>
        /// Valor do parcela.
        /// </summary>
        [Required]
        [JsonProperty("amount", Required = Required.AllowNull)]
        public decimal Amount { get; set; }
        
        /// <summary>
        /// ID da Parcela.
        /// </summary>
        [Required]
        [JsonProperty("applicationId", Required = Required.AllowNull)]
        public string applicationId { get; set; }
    }
}
