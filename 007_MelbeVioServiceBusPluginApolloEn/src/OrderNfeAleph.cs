/*
 * Carries the nfe block of an invoice: authorization protocol, fiscal codes, document links and
 * observation text. eletronicKey and serialNumber are the only keys Newtonsoft demands, and both
 * also carry DataAnnotations [Required]. invoicePdf, invoiceXml and invoiceXmlContent are typed
 * System.Uri, so their JSON text is read into Uri values.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class OrderNfeAleph
    {
        [JsonProperty("authorizationProtocol",NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationProtocol { get; set; }

        [JsonProperty("cfop", NullValueHandling = NullValueHandling.Ignore)]
        public string cfop { get; set; }

        /// <summary>
        /// Must be present and non-null for both reading and writing.
        /// </summary>
        [Required]
        [JsonProperty("eletronicKey", Required = Required.Always)]
        public string EletronicKey { get; set; }

        [JsonProperty("invoicePdf", NullValueHandling = NullValueHandling.Ignore)]
        public System.Uri InvoicePdf { get; set; }

        [JsonProperty("invoiceXml", NullValueHandling = NullValueHandling.Ignore)]
        public System.Uri InvoiceXml { get; set; }

        [JsonProperty("observation", NullValueHandling = NullValueHandling.Ignore)]
        public string Observation { get; set; }

        [JsonProperty("operation", NullValueHandling = NullValueHandling.Ignore)]
        public string Operation { get; set; }

        [Required]
        [JsonProperty("serialNumber", Required = Required.Always)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Typed as Uri like the other links, so this key holds link text and not inline XML.
        /// </summary>
        [JsonProperty("invoiceXmlContent", NullValueHandling = NullValueHandling.Ignore)]
        public System.Uri InvoiceXmlContent { get; set; }

        /// <summary>
        /// A plain string, unlike the Uri-typed invoicePdf, so no URI conversion is applied to it.
        /// </summary>
        [JsonProperty("taxPdf", NullValueHandling = NullValueHandling.Ignore)]
        public string TaxPdf { get; set; }
    }

}
