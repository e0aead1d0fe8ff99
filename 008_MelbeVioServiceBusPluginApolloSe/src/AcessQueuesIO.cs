/*
 * JSON shape for the result of one named queue check: a success flag and an error text.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class AcessQueuesIO
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("isOK")] public bool IsOk { get; set; }
        [JsonProperty("error")] public string Error { get; set; }
    }
}
