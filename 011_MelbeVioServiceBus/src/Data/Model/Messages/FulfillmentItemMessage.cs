/*
 * Represents one fulfillment line with a SKU, a quantity and a name. The SKU is stored as received
 * and trimmed by RemoveSKU each time it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class FulfillmentItemMessage : IValidatableObject, ICanonicalModel
    {
        [Required]
        [JsonProperty("skuId", Required = Required.DisallowNull)]
        public string SkuId { get => RemoveSKU(skuId); set => skuId = value; }

        [JsonProperty("quantity", Required = Required.DisallowNull)]
        public int Quantity { get; set; }

        [JsonProperty("name", Required = Required.DisallowNull)]
        public string Name { get; set; }

        /// <summary>
        /// Starts empty so the getter returns an empty string rather than null when no SKU was set.
        /// </summary>
        string skuId = "";



        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> listResponse = new List<ValidationResult>();


            return listResponse;
        }

        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// With a dash and a colon, returns the part after the first dash, e.g. "A-B:C" gives
        /// "B:C"; with a dash but no colon, returns the part before it, e.g. "A-B" gives "A"; blank
        /// or dash-free values come back unchanged.
        /// </summary>
        public string RemoveSKU(string value)
        {
            if (!string.IsNullOrWhiteSpace(value) && value.Contains('-') && value.Contains(":"))
            {
                return value.Split("-")[1];
            }
            else if (!string.IsNullOrWhiteSpace(value) && value.Contains('-') && !value.Contains(":"))
            {
                return value.Split("-")[0];
            }
            return value;
        }
    }
}
