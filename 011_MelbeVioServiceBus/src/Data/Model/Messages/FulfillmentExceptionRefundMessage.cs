/*
 * Describes the money returned for a fulfillment exception: optional totals for the whole refund,
 * freight and items, a refund type stored as an enum and exposed as a string, and two free-form
 * object fields. It is nested as Refund inside the cancelation and return messages. Validate and
 * IsValid impose no rules, returning an empty list and true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentExceptionRefundMessage : IValidatableObject, ICanonicalModel
    {
        /// <summary>
        /// Nullable amounts let a sender omit any total; nothing here checks that freight and items
        /// add up to RefundValue.
        /// </summary>
        public decimal? RefundValue { get; set; }
        public decimal? FreightRefund { get; set; }
        public decimal? ItemsRefund { get; set; }
        [JsonIgnore]
        private RefundType refundType;
        public string RefundType
        {
            get
            {
                return Enum.GetName(typeof(RefundType), refundType);
            }

            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    // Do nothing.
                }
                else if (Enum.TryParse(value, true, out RefundType refundTypeReason))
                {
                    refundType = refundTypeReason;
                }
                else
                {
                    throw new FormatException($"RefundType value is invalid: '{value}'. Valid values are: {string.Join(", ", Enum.GetNames(typeof(RefundType)))}");
                }
            }
        }
        public object RefundItemStatus { get; set; }
        /// <summary>
        /// Customer extra
        /// </summary>
        public object RefundAttributes { get; set; }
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
