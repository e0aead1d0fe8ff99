/*
 * Pairs an identifier with a short name as an ICanonicalModel, writing either field to JSON only
 * when it is not null.
 */
using Newtonsoft.Json;


namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class SimpleObjectMessage : ICanonicalModel
	{
		[JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
		public string Id { get; set; }

		/// <summary>
		/// Short description
		/// </summary>
		[JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }
	}
}
