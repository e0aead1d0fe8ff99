using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// Standard is rewritten by OrderAleph's card-brand translation when a matching value is
    /// configured.
    /// </summary>
    public class IssuerAleph
    {
    	/// <summary>
		/// CardSchema detectado (ver tabela de CardSchemes)
		/// </summary>
		[JsonProperty("standard", NullValueHandling = NullValueHandling.Ignore)]
		public string Standard { get; set; }

		/// <summary>
		/// Nome customizado da bandeira
		/// </summary>
		[JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
		public string custom { get; set; }
    }
}
