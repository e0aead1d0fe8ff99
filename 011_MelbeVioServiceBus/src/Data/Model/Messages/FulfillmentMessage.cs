/*
 * Carries one order fulfillment as a JSON message using Newtonsoft attributes. Keys marked
 * Required.Always must be present and non-null when reading, and a null value there makes writing
 * throw. Optional keys are left out of the output whenever their value is null. Status and type
 * are kept in private enum fields and exchanged as member names through string properties, and
 * ToJson writes the whole object as indented JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelbeVio.AWS.ServiceBus.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentMessage : IValidatableObject, ICanonicalModel, IDisposable
    {
        /// <summary>
        /// Backing value for Type; it holds the enum's zero value until Type is set.
        /// </summary>
        [JsonIgnore]
        private TypesOfFulFillment TypesOfFulFillment;

        [JsonIgnore]
        private StatusFullfillment Status;

        [JsonProperty("cancelReason", NullValueHandling = NullValueHandling.Ignore)]
        public string CancelReason { get; set; }
        
        /// <summary>
        /// The format string is passed to the converter's constructor; ScheduledDeliveryDate below
        /// uses the same one.
        /// </summary>
        [JsonProperty("deliveredAt", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? DeliveredAt { get; set; }

        [Required]
        [JsonProperty("fulfillmentId", Required = Required.Always)]
        public string FulfillmentId { get; set; }
        
        [JsonProperty("giftMessage", NullValueHandling = NullValueHandling.Ignore)]
        public GiftMessage GiftMessage { get; set; }

        [JsonProperty("invoices", NullValueHandling = NullValueHandling.Ignore)]
        public OrderInvoiceMessage[] Invoices { get; set; }

        [Required]
        [JsonProperty("items", Required = Required.Always)]
        public List<FulfillmentItemMessage> Items { get; set; }
        
        [Required]
        [JsonProperty("locationId", Required = Required.Always)]
        public string LocationId { get; set; }
        
        [JsonProperty("pickup", NullValueHandling = NullValueHandling.Ignore)]
        public Pickup Pickup { get; set; }
        
        [JsonProperty("scheduledDeliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? ScheduledDeliveryDate { get; set; }
        
        [JsonProperty("scheduledDeliveryHours", NullValueHandling = NullValueHandling.Ignore)]
        public ScheduledDeliveryHours ScheduledDeliveryHours { get; set; }
        
        [JsonProperty("scheduledDeliveryPeriod", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduledDeliveryPeriod { get; set; }
        
        [JsonProperty("sellerBroker", NullValueHandling = NullValueHandling.Ignore)]
        public SellerBroker sellerBroker { get; set; }
        
        [JsonProperty("shipment", NullValueHandling = NullValueHandling.Ignore)]
        public Shipment Shipment { get; set; }
        
        [Required]
        [JsonProperty("status", Required = Required.Always)]
        public string StatusDescription
        {
            // Enum.GetName returns null when the stored value has no named member, and with
            // Required.Always a null here makes serialization throw.
            get => Enum.GetName(typeof(StatusFullfillment), Status);
            // This Enum.Parse overload is case-sensitive and throws on null or unknown names, but
            // a numeric string is accepted as the underlying value even when no member has it.
            set => Status = (StatusFullfillment)Enum.Parse(typeof(StatusFullfillment), value);
        }

        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type
        {
            get => Enum.GetName(typeof(TypesOfFulFillment), TypesOfFulFillment);
            // Same parsing as StatusDescription: an exact member name or a number is accepted, and
            // any other text throws.
            set => TypesOfFulFillment = (TypesOfFulFillment)Enum.Parse(typeof(TypesOfFulFillment), value);
        }

        [JsonProperty("freightCosts", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? FreightCosts { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();

            return results;
        }

        public bool IsValid()
        {
            return true;
        }

        public string ToJson()
        {
            // Properties marked NullValueHandling.Ignore that are null are dropped from the
            // indented output, and the private enum fields appear only through the type and status
            // strings.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
