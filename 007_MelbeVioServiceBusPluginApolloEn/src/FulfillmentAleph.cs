/*
 * Models one fulfillment of an order: its source location, status, the items it covers and
 * optional shipment and pickup details. Deserializing requires the keys fulfillmentId, type,
 * locationId and items to be present, though null values are allowed. Reference members left null
 * are omitted on serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class FulfillmentAleph : IDisposable
    {
        [Required]
        [JsonProperty("fulfillmentId", Required = Required.AllowNull)]
        public string FulfillmentId { get; set; }

        [Required]
        [JsonProperty("type", Required = Required.AllowNull)]
        public string Type { get; set; }

        [Required]
        [JsonProperty("locationId", Required = Required.AllowNull)]
        public string LocationId { get; set; }

        /// <summary>
        /// Unlike its neighbours, status has only the DataAnnotations Required; for Newtonsoft the
        /// key is optional, and a null status is left out.
        /// </summary>
        [Required]
        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public string Status { get; set; }

        /// <summary>
        /// shippingAmount is a non-nullable decimal and is never null, so the Ignore setting never
        /// drops it; 0 is written when it is unset.
        /// </summary>
        [JsonProperty("shippingAmount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal ShippingAmount { get; set; }

        [Required]
        [JsonProperty("items", Required = Required.AllowNull)]
        public List<FulfillmentItemAleph> Items { get; set; }

        [JsonProperty("shipment", NullValueHandling = NullValueHandling.Ignore)]
        public ShipmentAleph Shipment { get; set; }

        [JsonProperty("pickup", NullValueHandling = NullValueHandling.Ignore)]
        public PickupAleph Pickup { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public FulfillmentAttributesAleph[] ExtensionAttributes { get; set; }

        /// <summary>
        /// The same holds here: a non-nullable DateTime is always written, with the pattern handed
        /// to DateFormatConverter.
        /// </summary>
        [JsonProperty("scheduledDeliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime ScheduledDeliveryDate { get; set; }

        [JsonProperty("scheduledDeliveryPeriod", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduledDeliveryPeriod { get; set; }

        [JsonProperty("sellerBroker", NullValueHandling = NullValueHandling.Ignore)]
        public SellerBrokerAleph sellerBroker { get; set; }

        #region Interface: IDisposable

        /// <summary>
        /// Frees nothing; it only tells the GC to skip finalization.
        /// </summary>
        public void Dispose() => GC.SuppressFinalize(this);

        #endregion
    }
}
