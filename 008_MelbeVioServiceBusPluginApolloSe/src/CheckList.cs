/*
 * Health-check report shapes serialized with Newtonsoft.Json. A CheckList carries identity fields,
 * a date string and a Tasks object. Tasks holds a boolean result for each probe, plus lists of
 * per-queue outcomes and message models.
 */
using System.Collections.Generic;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class CheckList
    {
        /// <summary>
        /// Tasks is created here so a new report always has a Tasks object; the two lists inside it
        /// stay null until assigned.
        /// </summary>
        public CheckList()
        {
            Tasks = new Tasks();
        }
        [JsonProperty("serviceName")]          public string ServiceName  { get; set; }
        [JsonProperty("empresa")]              public int    Empresa      { get; set; }
        [JsonProperty("revenda")]              public int    Revenda      { get; set; }
        [JsonProperty("tasks")]                public Tasks  Tasks        { get; set; }
        [JsonProperty("date")]                 public string Date         { get; set; }
        /// <summary>
        /// The setter is internal, so code outside this assembly can only read the list.
        /// </summary>
        [JsonProperty("messagesRunnig")]       public List<Message> messagesRunnig {get; internal set;}       
    }
    public class Tasks
    {
        [JsonProperty("writeFile")]               public bool WriteFile { get; set; }
        [JsonProperty("acessDbConnector")]        public bool AcessDbConnector { get; set; }
        [JsonProperty("acessTrackingProvider")]   public bool AcessTrackingProvider { get; set; }
        [JsonProperty("acessQueuesIO")]           public List<AcessQueuesIO> AcessQueuesIo { get; set; }
        [JsonProperty("messageModel")]            public List<models.MessageModel> MessageModel { get; set; }
        [JsonProperty("acessIO")]                 public bool AcessIo { get; set; }
    }
}
