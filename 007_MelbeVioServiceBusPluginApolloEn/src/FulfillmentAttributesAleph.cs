using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// The name key is always serialized, as null when unset, because no null handling is set on
    /// it.
    /// </summary>
    public class FulfillmentAttributesAleph
    {
        /// <summary>
		/// Nome do atributo se for um valor canonico, caso contrario ID do atributo customizado
		/// </summary>
		[Required]
        [JsonProperty("id", Required = Required.AllowNull)]
		public string Id { get; set; }

		/// <summary>
		/// Nome do atributo (Opcional)
		/// </summary>
		[JsonProperty("name")]
		public string Name { get; set; }

		/// <summary>
		/// Valor do atributo canonico
		/// </summary>
		[Required]
        [JsonProperty("data", Required = Required.AllowNull)]
        public AttributeDataAlephMessage Data { get; set; }
    }
}
