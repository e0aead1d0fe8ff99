/*
 * Holds one promotion code with its description and discount, each dropped when null; discount is
 * text, so it is written as a JSON string.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
	public class OrderPromotionsEPecas
	{
		public OrderPromotionsEPecas() { }

		[JsonProperty("code", NullValueHandling = NullValueHandling.Ignore)]
		public string code { get; set; }
		[JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
		public string description { get; set; }
		[JsonProperty("discount", NullValueHandling = NullValueHandling.Ignore)]
		public string discount { get; set; }

	}

}
