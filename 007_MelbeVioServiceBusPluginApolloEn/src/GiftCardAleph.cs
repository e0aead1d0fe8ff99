using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// Only the card code is exchanged.
    /// </summary>
    public class GiftCardAleph
    {
        /// <summary>
        /// Código do Gift Card
        /// </summary>
        [JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
        public string Code { get; set; }
    }
}
