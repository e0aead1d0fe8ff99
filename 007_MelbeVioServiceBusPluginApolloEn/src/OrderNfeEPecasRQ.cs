/*
 * Has the same fiscal-note shape as OrderNfeEPecas and is nested in OrderInvoiceEPecasRQ, with one
 * extra optional number field. eletronicKey and serialNumber stay required by both Json.NET and
 * DataAnnotations. Every other field, including the Uri links, is left out of the JSON when null.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderNfeEPecasRQ
    {
        [JsonProperty("authorizationProtocol", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationProtocol { get; set; }

        [JsonProperty("cfop", NullValueHandling = NullValueHandling.Ignore)]
        public string cfop { get; set; }

        [Required]
        [JsonProperty("eletronicKey", Required = Required.Always)]
        public string EletronicKey { get; set; }

        /// <summary>
        /// InvoicePdf, InvoiceXml and InvoiceXmlContent are Uri values, while TaxPdf is a string.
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

        /// <summary>
        /// This is the field OrderNfeEPecas lacks. It is optional, so a payload without a number
        /// still deserializes, and a null Number is not written.
        /// </summary>
        [JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }
    }
}
