/*
 * Carries a fulfillment return: order and fulfillment ids, a required nested refund, the returned
 * items and a return type backed by the ReturnType enum. The string property converts to and from
 * that enum on each access. Validate and IsValid add no rules, so only the [Required] attributes
 * constrain it when DataAnnotations validation runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentExceptionReturnMessage : IValidatableObject, ICanonicalModel
    {
        [Required]
        public string ClientId { get; set; }
        [Required]
        public string ChannelId { get; set; }
        [Required]
        public string OrderId { get; set; }
        [Required]
        public FulfillmentExceptionRefundMessage Refund { get; set; }
        [Required]
        public DateTime PlacedAt { get; set; }
        [Required]
        public string FulfillmentId { get; set; }

        /// <summary>
        /// This field has no JsonIgnore; Json.NET skips private fields by default, so it still does
        /// not appear in the JSON.
        /// </summary>
        private ReturnType returnType;
        public string ReturnType
        {
            get
            {
                return Enum.GetName(typeof(ReturnType), returnType);
            }

            set
            {
                // Null or blank input leaves returnType at its current value, which is the enum
                // default when it was never set.
                if (string.IsNullOrWhiteSpace(value))
                {
                    // Do nothing.
                }
                else if (Enum.TryParse(value, true, out ReturnType returnTypeReason))
                {
                    returnType = returnTypeReason;
                }
                else
                {
                    throw new FormatException($"ReturnType value is invalid '{value}'. Valid values are: {string.Join(", ", Enum.GetNames(typeof(ReturnType)))}");
                }
            }
        }

        public List<FulfillmentItemMessage> Items { get; set; }
        public string ExceptionId { get; set; }
        public string LocationId { get; set; }
        public string Comment { get; set; }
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
