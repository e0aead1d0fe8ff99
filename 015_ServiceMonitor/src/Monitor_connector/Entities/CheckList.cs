/*
 * Groups a service name, a date kept as text and a Tasks result set for JSON; the constructor
 * gives each new instance an empty Tasks.
 */
namespace Monitor_connector.Entities
{
    using Newtonsoft.Json;

    public class CheckList
    {
        public CheckList()
        {
            Tasks = new Tasks();
        }

        [JsonProperty("serviceName")]
        public string ServiceName { get; set; }

        [JsonProperty("tasks")]
        public Tasks Tasks { get; set; }

        [JsonProperty("date")]
        public string Date { get; set; }
    }
}
