/*
 * Category message read from JSON, optionally nesting a child category. Json.NET rejects input
 * whose id or name is missing or null. IsValid adds checks on the content.
 */
using System;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class CategoryMessage
    {

        [JsonProperty("id", Required = Required.Always)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("child", NullValueHandling = NullValueHandling.Ignore)]
        public CategoryMessage Child { get; set; }

        public bool IsValid()
        {
            // Rejects an id of "0", even when padded as " 0 ", but "00" passes. Child is never
            // checked.
            return 
                !string.IsNullOrEmpty(Id) &&
                Id.Trim() != "0" &&
                !string.IsNullOrWhiteSpace(Name);
        }
    }
}
