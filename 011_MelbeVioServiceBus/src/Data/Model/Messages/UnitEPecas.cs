/*
 * Pairs a unit string with a decimal value. Both JSON keys must be present, though unit may be
 * null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class UnitEPecas
	{
		[Required]
		[JsonProperty("unit", Required = Required.AllowNull)]
		public string unit { get; set; }

		[Required]
		[JsonProperty("value", Required = Required.AllowNull)]
		public decimal value { get; set; }
	}
}
