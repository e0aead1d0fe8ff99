/*
 * Identifies who collects a pickup order. Document number, document type and name must each be
 * present and non-null in JSON, and each also carries [Required] for validation.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class PersonToPickupAleph
    {
        [Required]
        [JsonProperty("documentNumber", Required = Required.Always)]
        public string DocumentNumber { get; set; }

        [Required]
        [JsonProperty("documentType", Required = Required.Always)]
        public String DocumentTypeDesc { get; set; }

        [Required]
        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }
    }
}
