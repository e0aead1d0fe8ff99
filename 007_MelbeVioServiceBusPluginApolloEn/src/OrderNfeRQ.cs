/*
 * Same fields, JSON names and rules as OrderNfe, used by OrderInvoiceRQ so request-side invoice
 * data has its own type. eletronicKey and serialNumber are the only required fields. They are
 * enforced on read and write by Required.Always, and by DataAnnotations when a validator runs. The
 * Uri properties parse their JSON strings on read.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System;

    public class OrderNfeRQ
    {

        [JsonProperty("authorizationProtocol", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorizationProtocol { get; set; }

        [JsonProperty("cfop", NullValueHandling = NullValueHandling.Ignore)]
        public string Cfop { get; set; }

        [Required]
        [JsonProperty("eletronicKey", Required = Required.Always)]
        public string EletronicKey { get; set; }

        /// <summary>
        /// Null links are left out of written JSON, so each of the three Uri fields may be absent
        /// independently of the others.
        /// </summary>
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
