/*
 * Settings and records of the monitor's log: whether logging is on and the log file's name, one
 * log entry tied to a company, branch and method with its LogType, and the parts of an exception
 * kept as strings.
 */
using ConectorWebApi.Entity.Enum;

namespace ConectorWebApi.Entity.Model.Log
{
    /// <summary>
    /// The "Logging" section of appsettings.json.
    /// </summary>
    public class Logging
    {
        public bool EnabledLog { get; set; }
        public string NameFileLogMonitor { get; set; }
    }

    public class LogModel
    {
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public string Method { get; set; }
        public string strMensagem { get; set; }
        public LogType type { get; set; }
    }

    public class LogErrorModel
    {
        public string StackTrace { get; set; }
        public string Message { get; set; }
        public string Source { get; set; }
        public string InnerException { get; set; }
    }
}
