/*
 * Describes one client from the Cliente configuration section; ConectorWebApi builds every
 * endpoint URL from PathConectorWebApi plus an endpoint name.
 */
namespace ServiceMonitor.Model
{
    public class ClientModel
    {
        public string Nome { get; set; }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string PathConectorWebApi { get; set; }
        public string PathConectorPublish { get; set; }
        public ConectorApolloModel ConectorApollo { get; set; }
    }
}
