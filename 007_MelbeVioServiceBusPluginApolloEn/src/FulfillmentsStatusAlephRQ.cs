/*
 * Counterpart of FulfillmentsStatusAleph with no entity-interface methods, only JSON mapping. It
 * uses request types for invoices, shipment and gift message, adds scheduledDeliveryHours, and has
 * no deliveredAt, type or locationId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class FulfillmentsStatusAlephRQ
    {
        /// <summary>
        /// fulfillmentId, status, orderId and updatedAt have no Ignore setting, so they are written
        /// as null when unset and must be present when deserializing; all other members are omitted
        /// when null.
        /// </summary>
        [JsonProperty("fulfillmentId", Required = Required.AllowNull)]
        public string FulfillmentId { get; set; }

        [JsonProperty("status", Required = Required.AllowNull)]
        public string Status { get; set; }

        /// <summary>
        /// Motivo do cancelamento quando especificado o status CANCELED
        /// </summary>
        [JsonProperty("cancelReason", NullValueHandling = NullValueHandling.Ignore)]
        public string CancelReason { get; set; }

        [JsonProperty("invoices", NullValueHandling = NullValueHandling.Ignore)]
        public OrderInvoiceAlephRQ[] Invoices { get; set; }

        [JsonProperty("shipment", NullValueHandling = NullValueHandling.Ignore)]
        public ShipmentFulfillment Shipment { get; set; }
        
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsAleph[] attributes { get; set; }

        [JsonProperty("freightCosts", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? FreightCosts { get; set; }

        [Required]
        [JsonProperty("orderId", Required = Required.AllowNull)]
        public string OrderId { get; set; }
        
        [JsonProperty("updatedAt", Required = Required.AllowNull)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? UpdatedAt { get; set; }

        
        [JsonProperty("scheduledDeliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? ScheduledDeliveryDate { get; set; }

        [JsonProperty("scheduledDeliveryPeriod", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduledDeliveryPeriod { get; set; }

        [JsonProperty("pickup", NullValueHandling = NullValueHandling.Ignore)]
        public PickupAleph Pickup { get; set; }

        /// <summary>
        /// giftMessage is typed GiftMessage here but GiftAlephMessage in FulfillmentsStatusAleph,
        /// so one cannot be assigned directly to the other when copying between the two classes.
        /// </summary>
        [JsonProperty("giftMessage", NullValueHandling = NullValueHandling.Ignore)]
        public GiftMessage GiftMessage { get; set; }

        [JsonProperty("scheduledDeliveryHours", NullValueHandling = NullValueHandling.Ignore)]
        public ScheduledDeliveryHoursAleph ScheduledDeliveryHours { get; set; }
    }
}
