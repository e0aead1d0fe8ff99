/*
 * Same nfe shape as OrderNfeAleph, with identical keys, types and requirements, plus an optional
 * "number" key. Newtonsoft enforces only eletronicKey and serialNumber; every other member is
 * dropped from the output when null.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderNfeAlephRQ
    {
        [JsonProperty("authorizationProtocol",NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationProtocol { get; set; }

        [JsonProperty("cfop", NullValueHandling = NullValueHandling.Ignore)]
        public string cfop { get; set; }

        /// <summary>
        /// Newtonsoft throws if this key is missing or null, and [Required] also flags it during
        /// validation.
        /// </summary>
        [Required]
        [JsonProperty("eletronicKey", Required = Required.Always)]
        public string EletronicKey { get; set; }

        /// <summary>
        /// Read into System.Uri, so the payload text must be convertible to a URI.
        /// </summary>
        [JsonProperty("invoicePdf", NullValueHandling = NullValueHandling.Ignore)]
        public System.Uri InvoicePdf { get; set; }

        [JsonProperty("invoiceXml", NullValueHandling = NullValueHandling.Ignore)]
        public System.Uri InvoiceXml { get; set; }

        [JsonProperty("observation", NullValueHandling = NullValueHandling.Ignore)]
        public string Observation { get; set; }

        [JsonProperty("operation", NullValueHandling = NullValueHandling.Ignore)]
        public string Operation { get; set; }

        /// <summary>
        /// Like eletronicKey, this is checked both by Newtonsoft and by DataAnnotations validation.
        /// </summary>
        [Required]
        [JsonProperty("serialNumber", Required = Required.Always)]
        public string SerialNumber { get; set; }

        [JsonProperty("invoiceXmlContent", NullValueHandling = NullValueHandling.Ignore)]
        public System.Uri InvoiceXmlContent { get; set; }

        [JsonProperty("taxPdf", NullValueHandling = NullValueHandling.Ignore)]
        public string TaxPdf { get; set; }

        /// <summary>
        /// The one key this type adds over OrderNfeAleph; it is optional and omitted when null.
        /// </summary>
        [JsonProperty("number", NullValueHandling = NullValueHandling.Ignore)]
        public string Number { get; set; }
    }

}
