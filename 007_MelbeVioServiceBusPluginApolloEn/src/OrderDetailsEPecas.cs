/*
 * Wraps the marketplace block, which Json.NET requires present and non-null in both directions.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
	public class OrderDetailsEPecas
	{
		[JsonProperty("marketplace", Required = Required.Always)]
		public OrderMarketplaceEPecas Marketplace { get; set; }
	}
}
