/*
 * Describes a treatment applied to one fulfillment of an order, identified by client, channel,
 * location, order and fulfillment ids, together with its treated items. The treatment kind is held
 * as a private TreatmentType and exposed through the Type string. Validate adds a cross-field rule
 * over the items that attributes alone cannot express.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Enumerator;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentTreatmentMessage : IValidatableObject, ICanonicalModel
    {
        [Required]
        public string ClientId { get; set; }
        [Required]
        public string ChannelId { get; set; }
        [Required]
        public string LocationId { get; set; }
        [Required]
        public string OrderId { get; set; }
        [Required]
        public string FulfillmentId { get; set; }
        [Required]
        private TreatmentType type { get; set; }
        public string Type
        {
            get
            {
                return Enum.GetName(typeof(TreatmentType), type);
            }
            set
            {
                // Null or whitespace input is skipped, so type keeps its zero default; other text
                // is matched case-insensitively, and an unknown name throws FormatException.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (Enum.TryParse(value, true, out TreatmentType result))
                        type = result;
                    else
                        throw new FormatException($"Type value is invalid: '{value}'. Possible values are: {(string.Join(", ", Enum.GetNames(typeof(TreatmentType))))}");
                }
            }
        }
        [Required]
        public DateTime PlacedAt { get; set; }

        public decimal? FreightCost { get; set; }

        public string GiftCardId { get; set; }

        public List<FulfillmentTreatmentItemMessage> Items { get; set; }

        public Object Operator { get; set; }

        public object ExtensionAttributes { get; set; }

        public string ReturnInvoice { get; set; }

        /// <summary>
        /// STOCKOUT needs a stock type on every item; a null Items list is not checked here.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();

            // Only one result is added however many items lack a stock type; for example, a
            // STOCKOUT with three items, two of whose StockType reads null, still yields a single
            // message.
            if (type == TreatmentType.STOCKOUT && Items != null && Items.Any(i => i.StockType == null))
            {
                results.Add(new ValidationResult($"StockType is required when TreatmentType is STOCKOUT"));
            }
            return results;
        }

        public bool IsValid()
        {
            return true;
        }
    }
}
