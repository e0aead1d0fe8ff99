// Stand-in for System.ServiceProcess.ServiceController: it answers from the service files that the stand-in sc and nssm commands (the script "sc" beside this file) write.
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController
    {
        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; }

        public ServiceControllerStatus Status
        {
            // Status is read from the file on every get, unlike the real class, which keeps the
            // value until Refresh is called.
            get
            {
                string file = Path.Combine(StateFolder, ServiceName + ".service");
                if (!File.Exists(file))
                    throw new InvalidOperationException($"Service {ServiceName} was not found on computer '.'.");
                return Enum.Parse<ServiceControllerStatus>(File.ReadLines(file).First());
            }
        }

        public static ServiceController[] GetServices()
        {
            if (!Directory.Exists(StateFolder))
                return new ServiceController[0];
            return Directory.GetFiles(StateFolder, "*.service").Select(f => new ServiceController(Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        static string StateFolder => Environment.GetEnvironmentVariable("SERVICE_MANAGER_STATE") ?? Path.Combine(Path.GetTempPath(), "service-manager");
    }
}
