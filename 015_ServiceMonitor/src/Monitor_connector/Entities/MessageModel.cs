/*
 * Describes a named entry with five Process schedules for JSON; the C# property FeedBack maps to
 * the key "Feedback", so the casing differs between the two.
 */
namespace Monitor_connector.Entities
{
    using Newtonsoft.Json;
    using System;

    public class MessageModel
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("In")]
        public Process In { get; set; }

        [JsonProperty("Out")]
        public Process Out { get; set; }

        [JsonProperty("Feedback")]
        public Process FeedBack { get; set; }

        [JsonProperty("DeliveringIn")]
        public Process DeliveringIn { get; set; }

        [JsonProperty("DeliveringOut")]
        public Process DeliveringOut { get; set; }
    }

    /// <summary>
    /// Has no JsonProperty attributes, so its members appear in JSON under their C# names.
    /// </summary>
    public class Process
    {
        public bool Active { get; set; }

        public int Interval { get; set; }

        public DateTime Last { get; set; }

        public DateTime Next { get; set; }
    }
}
