/*
 * Newtonsoft.Json shape of a client list: the root key "Cliente" holds the entries, each with its
 * Empresa and Revenda pair, two folder paths and a nested connector block that holds a path and
 * token credentials.
 */
using Newtonsoft.Json;
using System.Collections.Generic; 


namespace ConfigConectorWebApi.Model.Monitorador
{ 
    public class ClienteModel
    {
        [JsonProperty("Cliente")]
        public IList<Cliente> Cliente { get; set; }
    }

    public class Cliente
    {
        [JsonProperty("Nome")]
        public string Nome { get; set; }
        [JsonProperty("Empresa")]
        public int Empresa { get; set; }
        [JsonProperty("Revenda")]
        public int Revenda { get; set; }
        [JsonProperty("PathConectorWebApi")]
        public string PathConectorWebApi { get; set; }
        [JsonProperty("PathConectorPublish")]
        public string PathConectorPublish { get; set; }
        [JsonProperty("ConectorApollo")]
        public ConectorApolloModel ConectorApollo { get; set; }
    }

    /// <summary>
    /// Nested connector entry of a Cliente; when a Cliente has no such block, ConectorApollo reads
    /// as null.
    /// </summary>
    public class ConectorApolloModel
    {
        [JsonProperty("Nome")]
        public string Nome { get; set; }
        [JsonProperty("Path")]
        public string Path { get; set; }
        [JsonProperty("UserToken")]
        public string UserToken { get; set; }
        [JsonProperty("PassWordToken")]
        public string PassWordToken { get; set; }
    }
}
