/*
 * Carries a fulfillment cancelation: client, channel, order and fulfillment ids, the affected
 * items, an optional refund and a reason kept as an enum but exposed as a string. The reason
 * setter checks its text against the CancelationReason enum. Validate returns an empty list and
 * IsValid returns true, so only the [Required] attributes constrain the message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentExceptionCancelationMessage : IValidatableObject, ICanonicalModel
    {
        [Required]
        public string ClientId { get; set; }
        [Required]
        public string ChannelId { get; set; }
        [Required]
        public string OrderId { get; set; }
        [Required]
        public string FulfillmentId { get; set; }
        [Required]
        public DateTime PlacedAt { get; set; }
        public List<FulfillmentItemMessage> Items { get; set; }
        /// <summary>
        /// Backs the string property; it keeps the enum's default value until a non-blank reason is
        /// set, and JsonIgnore keeps it out of JSON.
        /// </summary>
        [JsonIgnore]
        private CancelationReason cancelationReasion;
        public string CancelationReason
        {
            get
            {
                return Enum.GetName(typeof(CancelationReason), cancelationReasion);
            }

            set
            {
                // Null or blank input leaves the previous reason unchanged instead of throwing.
                if (string.IsNullOrWhiteSpace(value))
                {
                    // Do nothing.
                }
                else if (Enum.TryParse(value, true, out CancelationReason cancelationReasionReason))
                {
                    cancelationReasion = cancelationReasionReason;
                }
                else
                {
                    // The message lists every valid name so the sender can see which values would
                    // be accepted.
                    throw new FormatException($"CancelationReason value is invalid: '{value}'. Valid values are: {string.Join(", ", Enum.GetNames(typeof(CancelationReason)))}");
                }
            }
        }
        public FulfillmentExceptionRefundMessage Refund { get; set; }
        public string ExceptionId { get; set; }
        public string LocationId { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Custom extra
        /// </summary>
        public object ExtensionAttributes { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> listResponse = new List<ValidationResult>();


            return listResponse;
        }

        public bool IsValid()
        {
            return true;
        }
    }
}
