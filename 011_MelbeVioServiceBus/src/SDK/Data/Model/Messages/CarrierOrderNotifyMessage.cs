/*
 * Notification about a carrier order. It ties together brand, channel type, customer, fulfillment
 * id, invoices, location, order id, shipment and update time. Every field except brandId is
 * required, so deserialization fails if any of them is missing or null.
 */
using MelbeVio.AWS.ServiceBus.Data.Model.Messages;
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CarrierOrderNotifyMessage : ICanonicalModel
    {
        [JsonProperty("brandId", NullValueHandling = NullValueHandling.Ignore)]
        public string BrandId { get; set; }

        [Required]
        [JsonProperty("channelType", Required = Required.Always)]
        public string ChannelType { get; set; }

        [Required]
        [JsonProperty("customer", Required = Required.Always)]
        public CustomerMessage Customer { get; set; }

        [Required]
        [JsonProperty("fulfillmentId", Required = Required.Always)]
        public string FulfillmentId { get; set; }

        /// <summary>
        /// An empty array still satisfies Required.Always; only a missing or null key fails.
        /// </summary>
        [Required]
        [JsonProperty("invoices", Required = Required.Always)]
        public OrderInvoiceMessage[] Invoices { get; set; }

        [Required]
        [JsonProperty("location", Required = Required.Always)]
        public CarrierOrderNotifyLocation Location { get; set; }

        [Required]
        [JsonProperty("orderId", Required = Required.Always)]
        new public string OrderId { get; set; }

        [Required]
        [JsonProperty("shipment", Required = Required.Always)]
        public CarrierOrderNotifyShipment Shipment { get; set; }

        /// <summary>
        /// updatedAt is a plain string with no date conversion.
        /// </summary>
        [Required]
        [JsonProperty("updatedAt", Required = Required.Always)]
        public string UpdatedAt { get; set; }
    }
}
