/*
 * Carries the error details of an acknowledgement as four strings: version, code, message and
 * technical description. Required.Always makes each key mandatory and non-null in the JSON, and
 * [Required] also flags each for DataAnnotations validation.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class AckErrorInformationApollo
    {
        [Required]
        [JsonProperty("version", Required = Required.Always)]
        public string Version { get; set; }
        [Required]
        [JsonProperty("errorCode", Required = Required.Always)]
        public string ErrorCode { get; set; }
        [Required]
        [JsonProperty("errorMessage", Required = Required.Always)]
        public string ErrorMessage { get; set; }
        [Required]
        [JsonProperty("technicalDescription", Required = Required.Always)]
        public string TechnicalDescription { get; set; }
    }
}
