/*
 * Collects a service's check outcomes for JSON: four yes/no flags plus a list of queue results and
 * a list of message models.
 */
namespace Monitor_connector.Entities
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class Tasks
    {
        /// <summary>
        /// Both lists start empty, so code can call Add on a new Tasks without creating them first.
        /// </summary>
        public Tasks()
        {
            AcessQueuesIo = new List<AcessQueuesIO>();
            MessageModel = new List<MessageModel>();
        }

        [JsonProperty("writeFile")]
        public bool WriteFile { get; set; }

        [JsonProperty("acessDbConnector")]
        public bool AcessDbConnector { get; set; }

        [JsonProperty("acessTrackingProvider")]
        public bool AcessTrackingProvider { get; set; }

        [JsonProperty("acessQueuesIO")]
        public List<AcessQueuesIO> AcessQueuesIo { get; set; }

        [JsonProperty("messageModel")]
        public List<MessageModel> MessageModel { get; set; }

        [JsonProperty("acessIO")]
        public bool AcessIo { get; set; }
    }
}
