/*
 * Parses a paged list of fulfillment exceptions returned under "ordersExceptions" and exposes each
 * one to the service bus engine through IEntityApi and IEntity. ToObject turns the raw JSON into
 * an array of OrderException, dropping entries without a fulfillment id. GetRecordId keys each
 * record by that id. GetMaxChangeVersion picks the latest UpdatedAt up to the current UTC midnight
 * as a tick count. GetTotalRegistroResponse copies the Registros and Paginas counters into a
 * CanonicalTotalRegistroResponse.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{


    #region Return

    /// <summary>
    /// Top-level response wrapper; the list may be missing or empty, which ToObject treats as no
    /// records.
    /// </summary>
    public class OrderExceptionResult
    {
        [JsonProperty(PropertyName = "ordersExceptions")]
        public List<OrderException> OrderException { get; set; }
    }

    public class OrderException : IEntityApi<OrderException>, IEntity
    {
        [JsonProperty("cancelReason", NullValueHandling = NullValueHandling.Ignore)]
        public string CancelReason { get; set; }

        [Required]
        [JsonProperty("createdAt", Required = Required.Always)]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("exceptionId", NullValueHandling = NullValueHandling.Ignore)]
        public string ExceptionId { get; set; }

        [Required]
        [JsonProperty("fulfillmentId", Required = Required.Always)]
        public string FulfillmentId { get; set; }

        [Required]
        [JsonProperty("hasTreatment", Required = Required.Always)]
        public bool HasTreatment { get; set; }

        [JsonProperty("invoice", NullValueHandling = NullValueHandling.Ignore)]
        public InvoiceMessage Invoice { get; set; }

        [JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
        public List<Item> Items { get; set; }

        [JsonProperty("orderId", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderId { get; set; }

        [JsonProperty("refund", NullValueHandling = NullValueHandling.Ignore)]
        public FulfillmentExceptionRefundMessage Refund { get; set; }

        /// <summary>
        /// A JSON null here is ignored and leaves false; since a bool is never null, the value is
        /// always written on output, and the same holds for ReturnProcessed.
        /// </summary>
        [JsonProperty("refundProcessed", NullValueHandling = NullValueHandling.Ignore)]
        public bool RefundProcessed { get; set; }

        [JsonProperty("returnProcessed", NullValueHandling = NullValueHandling.Ignore)]
        public bool ReturnProcessed { get; set; }

        [JsonProperty("treatmentId", NullValueHandling = NullValueHandling.Ignore)]
        public string TreatmentId { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// Registros and Paginas are read per entry and reach the engine only through
        /// GetTotalRegistroResponse.
        /// </summary>
        [JsonProperty("registros", NullValueHandling = NullValueHandling.Ignore)]
        public int Registros { get; set; }

        [JsonProperty("paginas", NullValueHandling = NullValueHandling.Ignore)]
        public int Paginas { get; set; }

        /// <summary>
        /// Returns a fixed 0 for every record, so per-record versions carry no information;
        /// GetMaxChangeVersion is where a real value is computed.
        /// </summary>
        public long GetChangeVersion()
        {
            return 0;
        }

        /// <summary>
        /// Cast throws InvalidCastException if any element is not an OrderException, while null
        /// elements pass the cast and are filtered out. The cutoff is midnight of the current UTC
        /// day, so a record updated earlier today is excluded. For example, with UpdatedAt values
        /// of yesterday at 10:00 and today at 08:00, the result is the ticks of yesterday at 10:00.
        /// With no qualifying record the result is 0.
        /// </summary>
        public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
        {
            var entitiesValids = entities.Cast<OrderException>().Where(s => s != null && s.UpdatedAt <= DateTime.UtcNow.Date);

            return entitiesValids.Count() > 0 ? entitiesValids.Max(s => s.UpdatedAt.Ticks) : 0;
        }

        /// <summary>
        /// The fulfillment id is the record key; ToObject keeps only entries where it is non-empty,
        /// so records built there never return null or an empty string here.
        /// </summary>
        public string GetRecordId()
        {
            return FulfillmentId;
        }

        public CanonicalTotalRegistroResponse GetTotalRegistroResponse()
        {
            var totalRegistroResponse = new CanonicalTotalRegistroResponse
            {
                paginas = this.Paginas,
                registros = this.Registros
            };

            return totalRegistroResponse;
        }

        public string ToJson()
        {
            // Indented output; properties marked Required.Always throw on serialization if they
            // are null.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// A failure to deserialize the whole payload propagates to the caller, while a failure on
        /// a single entry only drops that entry.
        /// </summary>
        public IEntity[] ToObject(string json, IClientConfiguration ClientConfig, Engine engine = null)
        {
            try
            {
                var entries = JsonConvert.DeserializeObject<OrderExceptionResult>(json);

                if (entries == null || entries.OrderException == null || !entries.OrderException.Any())
                {
                    return new OrderException[] { };
                }

                var entitys = new List<OrderException>();

                foreach (var item in entries.OrderException)
                {
                    try
                    {
                        // Each entry is serialized and deserialized again to produce a new
                        // instance; any exception in this round-trip is caught below and skips
                        // just that entry.
                        var jsonUnit = JsonConvert.SerializeObject(item);

                        // Entries with a null or empty fulfillment id are dropped because
                        // GetRecordId would have no key for them.
                        if (item.FulfillmentId != null && item.FulfillmentId != "")
                        {
                            entitys.Add(JsonConvert.DeserializeObject<OrderException>(jsonUnit));
                        }
                    }
                    catch
                    {

                    }
                }

                return entitys.ToArray();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
    #endregion
}
