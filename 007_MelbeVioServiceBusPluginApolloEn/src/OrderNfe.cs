/*
 * Carries the invoice document data nested in OrderInvoice; only eletronicKey and serialNumber are
 * required, by both JSON and DataAnnotations. The three document links are typed as Uri, so their
 * JSON strings become Uri objects on read and are written back as strings. The other fields are
 * optional strings, omitted when null.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System;

    public class OrderNfe
    {

        [JsonProperty("authorizationProtocol", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationProtocol { get; set; }

        [JsonProperty("cfop", NullValueHandling = NullValueHandling.Ignore)]
        public string Cfop { get; set; }

        /// <summary>
        /// The JSON name is spelled eletronicKey and must match the payload exactly, so the
        /// property keeps the same spelling.
        /// </summary>
        [Required]
        [JsonProperty("eletronicKey", Required = Required.Always)]
        public string EletronicKey { get; set; }

        [JsonProperty("invoicePdf", NullValueHandling = NullValueHandling.Ignore)]
        public Uri InvoicePdf { get; set; }

        [JsonProperty("invoiceXml", NullValueHandling = NullValueHandling.Ignore)]
        public Uri InvoiceXml { get; set; }

        [JsonProperty("invoiceXmlContent", NullValueHandling = NullValueHandling.Ignore)]
        public Uri InvoiceXmlContent { get; set; }

        [JsonProperty("observation", NullValueHandling = NullValueHandling.Ignore)]
        public string Observation { get; set; }

        [JsonProperty("operation", NullValueHandling = NullValueHandling.Ignore)]
        public string Operation { get; set; }

        [Required]
        [JsonProperty("serialNumber", Required = Required.Always)]
        public string SerialNumber { get; set; }
    }

}
