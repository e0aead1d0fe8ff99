/*
 * Represents the status of one fulfillment and plugs it into the engine's entity interfaces.
 * ToObject unwraps a JSON list held under OrdersStatus into an array of these entities.
 * GetChangeVersion and GetMaxChangeVersion derive versions from UpdatedAt ticks, GetRecordId keys
 * records by FulfillmentId, and Bind passes entities through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    public class FulfillmentsStatusAleph : IEntityApi<FulfillmentsStatusAleph>, IEntity
    {
        [JsonProperty("fulfillmentId", NullValueHandling = NullValueHandling.Ignore)]
        public string FulfillmentId { get; set; }

        [JsonProperty("giftMessage", NullValueHandling = NullValueHandling.Ignore)]
        public GiftAlephMessage GiftMessage { get; set; }

        /// <summary>
        /// status, orderId and updatedAt must appear as keys when deserializing, even if their
        /// values are null, and they are written as null rather than omitted.
        /// </summary>
        [JsonProperty("status", Required = Required.AllowNull)]
        public string Status { get; set; }

        /// <summary>
        /// Motivo do cancelamento quando especificado o status CANCELED
        /// </summary>
        [JsonProperty("cancelReason", NullValueHandling = NullValueHandling.Ignore)]
        public string CancelReason { get; set; }

        [JsonProperty("deliveredAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? DeliveredAt { get; set; }

        [JsonProperty("invoices", NullValueHandling = NullValueHandling.Ignore)]
        public OrderInvoiceAleph[] Invoices { get; set; }

        [JsonProperty("shipment", NullValueHandling = NullValueHandling.Ignore)]
        public ShipmentAleph Shipment { get; set; }

        [JsonProperty("pickup", NullValueHandling = NullValueHandling.Ignore)]
        public PickupAleph Pickup { get; set; }
        
        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
        public VariationOptionsAleph[] attributes { get; set; }

        [JsonProperty("freightCosts", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? FreightCosts { get; set; }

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

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string type { get; set; }
        
        [JsonProperty("locationId", NullValueHandling = NullValueHandling.Ignore)]
        public string LocationId { get; set; }

        #region Interface: IDisposable

        /// <summary>
        /// Frees nothing; it only suppresses finalization.
        /// </summary>
        public void Dispose() => GC.SuppressFinalize(this);

        #endregion

        #region IEntity Methods

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Uses UpdatedAt's tick count as the version, one tick being 100 nanoseconds, so a later
        /// update gives a larger number; a missing UpdatedAt yields 0, below any timestamped
        /// record.
        /// </summary>
        public long GetChangeVersion()
        {
            if (UpdatedAt != null)
            {
                return UpdatedAt.Value.Ticks;
            }
            return 0;
        }

        /// <summary>
        /// Returns the largest version among the entities, counting a null UpdatedAt as 0. For
        /// UpdatedAt values of null, 500 ticks and 300 ticks it returns 500, and for an empty
        /// sequence it returns 0. Every element must be a FulfillmentsStatusAleph, or Cast throws
        /// InvalidCastException when enumerated.
        /// </summary>
        public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
        {
            var entitiesFormatted = entities.Cast<FulfillmentsStatusAleph>();

            // The Count check is needed because Max over an empty sequence of longs throws
            // InvalidOperationException; Count and Max each enumerate the sequence.
            if (entitiesFormatted.Count() > 0)
                return entitiesFormatted.Max(s => s.UpdatedAt != null ? s.UpdatedAt.Value.Ticks : 0);

            return 0;
        }

        /// <summary>
        /// FulfillmentId serves as the record key and may be null.
        /// </summary>
        public string GetRecordId()
        {
            return FulfillmentId;
        }
        
        /// <summary>
        /// Returns the entries of the OrdersStatus list, or an empty array when the JSON is the
        /// literal null or the list is missing or empty. It is also empty when the first entry has
        /// no fulfillmentId, and only that entry is checked: ids null and "F2" return nothing,
        /// while "F1" and null return both. A missing status, orderId or updatedAt key in any entry
        /// makes deserialization throw.
        /// </summary>
        public IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine)
        {
            var ret = JsonConvert.DeserializeObject<ListFulfillmentsStatusAleph>(json);

            return ret != null && ret.Fulfillments != null && ret.Fulfillments.Count > 0 && ret.Fulfillments[0].FulfillmentId != null ? ret.Fulfillments.ToArray() : new FulfillmentsStatusAleph[0];
        }

        /// <summary>
        /// Returns the given entity as is; no enum translation is applied to fulfillment statuses.
        /// </summary>
        public IEntity Bind(IEntity entity, EnumTranslations EnumTranslations)
        {
            return entity;
        }


        #endregion

        #region Implements: IEntityApi

        /// <summary>
        /// Each call returns a fresh default response object.
        /// </summary>
        public SDK.Data.Model.Others.CanonicalTotalRegistroResponse GetTotalRegistroResponse()
        {
            return new SDK.Data.Model.Others.CanonicalTotalRegistroResponse();
        }

        #endregion
    }
}
