namespace ServiceMonitor.Model
{
    /// <summary>
    /// Nome is sent as conectorApolloName or serviceName and is part of the cached-token match.
    /// UserToken and PassWordToken go to GetToken as user and password.
    /// </summary>
    public class ConectorApolloModel
    {
        public string Nome { get; set; }
        public string UserToken { get; set; }
        public string PassWordToken { get; set; }
        public string Path { get; set; }
    }
}
