/*
 * Carries one queue check result for JSON: a queue name, whether it passed, and any error text.
 */
namespace Monitor_connector.Entities
{
    using Newtonsoft.Json;

    public class AcessQueuesIO
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isOK")]
        public bool IsOk { get; set; }

        [JsonProperty("error")]
        public string Error { get; set; }
    }
}
