/*
 * Groups Empresa, Revenda, a method name, a message string and a LogType for one log entry.
 */
using ServiceMonitor.Enum;

namespace ServiceMonitor.Model.Log
{
    public class LogRequest
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string Method{ get; set; }
        public string strMensagem{ get; set; }
        public LogType type { get; set; }
    }
}
