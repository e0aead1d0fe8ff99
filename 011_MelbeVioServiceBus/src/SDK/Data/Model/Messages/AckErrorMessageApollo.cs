/*
 * Wraps error details under a mandatory "errorInformation" key; deserialization fails if it is
 * absent or null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
   public class AckErrorMessageApollo
   {
        [Required]
        [JsonProperty("errorInformation", Required = Required.Always)]
        public AckErrorInformationApollo errorInformation { get; set; }
   }
}
