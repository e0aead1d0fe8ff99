/*
 * Reports the status of one fulfillment of an order, with optional shipment, pickup, invoice, gift
 * and scheduling details. ToJson turns the instance into indented JSON text. For that call to
 * succeed, fulfillmentId, orderId, status and updatedAt must be non-null, and they must also be
 * present when text is read back. The other members are dropped when null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelbeVio.ServiceBus.Data.Model.Messages;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;
using MelbeVio.AWS.ServiceBus.Data.Model.Messages;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class FulfillmentsStatusMessage : ICanonicalModel
    {
        [Required]
        [JsonProperty("fulfillmentId", Required = Required.Always)]
        public string FulfillmentId { get; set; }

        [JsonProperty("giftMessage", NullValueHandling = NullValueHandling.Ignore)]
        public GiftMessage GiftMessage { get; set; }

        [JsonProperty("cancelReason", NullValueHandling = NullValueHandling.Ignore)]
        public string CancelReason { get; set; }

        [JsonProperty("deliveredAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? DeliveredAt { get; set; }

        /// <summary>
        /// This member is a single nullable decimal, not the FreightCosts class with its separate
        /// price and time fields.
        /// </summary>
        [JsonProperty("freightCosts", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? FreightCosts { get; set; }

        [JsonProperty("invoices", NullValueHandling = NullValueHandling.Ignore)]
        public OrderInvoiceMessage[] Invoices { get; set; }

        [JsonProperty("orderId", Required = Required.Always)]
        public string OrderId { get; set; }

        [JsonProperty("shipment", NullValueHandling = NullValueHandling.Ignore)]
        public Shipment Shipment { get; set; }

        [JsonProperty("pickup", NullValueHandling = NullValueHandling.Ignore)]
        public Pickup Pickup { get; set; }

        /// <summary>
        /// The lowercase C# names attributes and type do not change the wire format, because the
        /// JSON names come from the attributes.
        /// </summary>
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptions[] attributes { get; set; }

        [Required]
        [JsonProperty("status", Required = Required.Always)]
        public string Status { get; set; }

        /// <summary>
        /// Although it is nullable in C#, Required.Always makes a null UpdatedAt throw in ToJson
        /// and rejects a missing updatedAt on read.
        /// </summary>
        [JsonProperty("updatedAt", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? UpdatedAt { get; set; }

        [JsonProperty("scheduledDeliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? ScheduledDeliveryDate { get; set; }

        [JsonProperty("scheduledDeliveryPeriod", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduledDeliveryPeriod { get; set; }

        [JsonProperty("scheduledDeliveryHours", NullValueHandling = NullValueHandling.Ignore)]
        public ScheduledDeliveryHours ScheduledDeliveryHours { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string type { get; set; }

        [JsonProperty("locationId", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationId { get; set; }
        /// <summary>
        /// Uses JsonConvert's default settings, so the per-property attributes and converters
        /// decide the output; Indented only adds line breaks and spacing.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
