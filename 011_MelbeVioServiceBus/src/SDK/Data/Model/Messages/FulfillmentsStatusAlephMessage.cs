using MelbeVio.AWS.ServiceBus.Data.Model.Messages;
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Model Intermediary Service Bus
    /// </summary>
    public class FulfillmentsStatusAlephMessage : ICanonicalModel
    {
        /// <summary>
        /// fulfillmentId
        /// </summary>
        [Required]
        [JsonProperty("fulfillmentId", Required = Required.Always)]
        public string FulfillmentId { get; set; }

        /// <summary>
        /// Gets or sets the Gift
        /// </summary>
        [JsonProperty("giftMessage", NullValueHandling = NullValueHandling.Ignore)]
        public GiftAlephMessage GiftMessage { get; set; }

        /// <summary>
        /// Optional; omitted from the JSON when null.
        /// </summary>
        [JsonProperty("cancelReason", NullValueHandling = NullValueHandling.Ignore)]
        public string CancelReason { get; set; }

        /// <summary>
        /// Gets or sets the deliveredAt.
        /// </summary>
        /// <value>The deliveredAt.</value>
        [JsonProperty("deliveredAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? DeliveredAt { get; set; }

        /// <summary>
        /// Gets or sets the freightCosts.
        /// </summary>
        /// <value>The freightCosts.</value>
        [JsonProperty("freightCosts", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? FreightCosts { get; set; }

        /// <summary>
        /// Gets or sets the invoices.
        /// </summary>
        /// <value>The invoices.</value>
        [JsonProperty("invoices", NullValueHandling = NullValueHandling.Ignore)]
        public OrderInvoiceAlephMessage[] Invoices { get; set; }

        /// <summary>
        /// A reference used to group fulfillment orders
        /// </summary>
        [JsonProperty("orderId", Required = Required.Always)]
        public string OrderId { get; set; }

        /// <summary>
        /// Gets or sets the shipment.
        /// </summary>
        /// <value>The shipment.</value>
        [JsonProperty("shipment", NullValueHandling = NullValueHandling.Ignore)]
        public ShipmentAleph Shipment { get; set; }

        /// <summary>
        /// Gets or sets the pickup.
        /// </summary>
        /// <value>The pickup.</value>
        [JsonProperty("pickup", NullValueHandling = NullValueHandling.Ignore)]
        public PickupAleph Pickup { get; set; }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        /// <value>The attributes.</value>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsAleph[] attributes { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        [Required]
        [JsonProperty("status", Required = Required.Always)]
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the updatedAt.
        /// </summary>
        /// <value>The updatedAt.</value>
        [JsonProperty("updatedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Gets or sets the scheduleddeliverydate.
        /// </summary>
        /// <value>The scheduleddeliverydate.</value>
        [JsonProperty("scheduledDeliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? ScheduledDeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets the scheduledDeliveryPeriod.
        /// </summary>
        /// <value>The scheduledDeliveryPeriod.</value>
        [JsonProperty("scheduledDeliveryPeriod", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduledDeliveryPeriod { get; set; }

        /// <summary>
        /// Optional delivery window; when present, both its ends are required.
        /// </summary>
        [JsonProperty("scheduledDeliveryHours", NullValueHandling = NullValueHandling.Ignore)]
        public ScheduledDeliveryHoursAleph ScheduledDeliveryHours { get; set; }

        /// <summary>
        /// Optional fulfilment type; omitted when null.
        /// </summary>
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string type { get; set; }

        /// <summary>
        /// Optional location id; omitted when null.
        /// </summary>
        [JsonProperty("locationId", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationId { get; set; }

        /// <summary>
        /// Serializes with the attribute rules above and indented output; Newtonsoft checks
        /// Required.Always on write too, so a null FulfillmentId, OrderId, Status or UpdatedAt
        /// makes this throw rather than produce partial JSON. Optional members left null are
        /// omitted, while DateTime values use the millisecond format with a literal Z, which
        /// Newtonsoft writes without converting the time to UTC.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
