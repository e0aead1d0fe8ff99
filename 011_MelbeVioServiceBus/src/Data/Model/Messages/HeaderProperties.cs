/*
 * Holds four header values (system, client id, store id and key), set once through the constructor
 * because the setters are private. They are written under lowercase JSON names with
 * Required.Always, so a null value makes serialization throw.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class HeaderProperties
    {
        [Required]
        [JsonProperty("system", Required = Required.Always)]
        public string System { get; private set; }
        
        [Required]
        [JsonProperty("clientid", Required = Required.Always)]
        public string ClientId { get; private set; }
        
        [Required]
        [JsonProperty("storeid", Required = Required.Always)]
        public string StoreId { get; private set; }
        
        [Required]
        [JsonProperty("melbevio-key", Required = Required.Always)]
        public string MelbeVioKey { get; private set; }

        public HeaderProperties(string system, string clientId, string storeId, string melbeVioKey)
        {
            // None of the arguments is checked for null here.
            this.System = system;
            this.ClientId = clientId;
            this.StoreId = storeId;
            this.MelbeVioKey = melbeVioKey;
        }
    }
}
