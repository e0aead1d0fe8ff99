using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities.Helper
{
    /// <summary>
    /// Shared settings for writing entities as JSON: null values are left out.
    /// </summary>
    public static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };
    }
}
