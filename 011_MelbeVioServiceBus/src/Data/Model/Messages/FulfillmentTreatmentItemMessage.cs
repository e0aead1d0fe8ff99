/*
 * Describes one item of a fulfillment treatment: a SKU, a quantity and two enum-backed string
 * properties, StockType and Reason, which are parsed case-insensitively and read back as member
 * names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Enumerator;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentTreatmentItemMessage : IValidatableObject, ICanonicalModel
    {
        public string Sku { get; set; }
        public int Quantity { get; set; }
        private StockType stockType;

        public string StockType
        {
            get
            {
                // Returns null when the stored value is not a named member, which is the case
                // FulfillmentTreatmentMessage.Validate looks for on STOCKOUT treatments.
                return Enum.GetName(typeof(StockType), stockType);
            }
            set
            {
                // A null or whitespace value is ignored and the previous value is kept, which is
                // the enum's zero value if the property was never set.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // TryParse with ignoreCase true also accepts numeric strings; any other
                    // unknown text throws a FormatException that lists every member name.
                    if (Enum.TryParse(value, true, out StockType result))
                        stockType = result;
                    else
                        throw new FormatException($"StockType value is invalid: '{value}'. Possible values are: {(string.Join(", ", Enum.GetNames(typeof(StockType))))}");
                }
            }
        }

        private Reason reason { get; set; }

        public string Reason
        {
            get
            {
                // Same rule as StockType: null when the stored value is not a named member.
                return Enum.GetName(typeof(Reason), reason);
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (Enum.TryParse(value, true, out Reason result))
                        reason = result;
                    else
                        throw new FormatException($"Reason value is not valid: '{value}'. Possible values are: {(string.Join(", ", Enum.GetNames(typeof(Reason))))}");
                }
            }
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();

            return results;
        }

        public bool IsValid()
        {
            return true;
        }
    }
}
