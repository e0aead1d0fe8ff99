/*
 * Pairs a fulfillment id with the location handling it; neither id is marked required, and
 * Validate and IsValid accept every instance, returning an empty list and true.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentLocationMessage : IValidatableObject, ICanonicalModel
    {
        public string FulfillmentId { get; set; }
        public string LocationId { get; set; }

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
