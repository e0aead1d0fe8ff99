/*
 * Invoice record in which every member is optional and left out of the JSON when null. Dates are
 * kept as strings, so the text that arrives is stored and written back as is, with no parsing or
 * format check. The nfe member nests an NfeMessage.
 */
using System;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class InvoiceMessage
    {
        [JsonProperty("createdAt", NullValueHandling = NullValueHandling.Ignore)]
        public string CreatedAt { get; set; }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("issuedAt", NullValueHandling = NullValueHandling.Ignore)]
        public string IssuedAt { get; set; }

        [JsonProperty("nfe", NullValueHandling = NullValueHandling.Ignore)]
        public NfeMessage Nfe { get; set; }

        [JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }

        [JsonProperty("processedAt", NullValueHandling = NullValueHandling.Ignore)]
        public string ProcessedAt { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedAt { get; set; }

    }
}
