/*
 * Describes the electronic fiscal note attached to an invoice: key, protocol, operation and links
 * to PDF and XML files. Both Json.NET and DataAnnotations require eletronicKey and serialNumber,
 * and every other field is omitted when null.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderNfeEPecas
    {
        [JsonProperty("authorizationProtocol", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationProtocol { get; set; }

        [JsonProperty("cfop", NullValueHandling = NullValueHandling.Ignore)]
        public string cfop { get; set; }

        /// <summary>
        /// The wire key is spelled eletronicKey, so payloads must use that exact key.
        /// </summary>
        [Required]
        [JsonProperty("eletronicKey", Required = Required.Always)]
        public string EletronicKey { get; set; }

        /// <summary>
        /// The link fields are typed Uri, so Json.NET converts them from JSON strings on read;
        /// TaxPdf, by contrast, stays a plain string.
        /// </summary>
        [JsonProperty("invoicePdf", NullValueHandling = NullValueHandling.Ignore)]
        public Uri InvoicePdf { get; set; }

        [JsonProperty("invoiceXml", NullValueHandling = NullValueHandling.Ignore)]
        public Uri InvoiceXml { get; set; }

        [JsonProperty("observation", NullValueHandling = NullValueHandling.Ignore)]
        public string Observation { get; set; }

        [JsonProperty("operation", NullValueHandling = NullValueHandling.Ignore)]
        public string Operation { get; set; }

        [Required]
        [JsonProperty("serialNumber", Required = Required.Always)]
        public string SerialNumber { get; set; }

        [JsonProperty("invoiceXmlContent", NullValueHandling = NullValueHandling.Ignore)]
        public Uri InvoiceXmlContent { get; set; }

        [JsonProperty("taxPdf", NullValueHandling = NullValueHandling.Ignore)]
        public string TaxPdf { get; set; }
    }

}
