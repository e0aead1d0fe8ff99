using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Free-form attributes for a financing payment, written as an array of key and value pairs and
    /// omitted when null.
    /// </summary>
    public class FinancingAleph
    {
        /// <summary>
        /// Gets or sets any attribuite with payment type financing
        /// </summary>
        /// <value>The extension attributes.</value>
        [JsonProperty("extensionAttributes", NullValueHandling = NullValueHandling.Ignore)]
        public KeyValuePair<string, object>[] ExtensionAttributes { get; set; }
    }
}
