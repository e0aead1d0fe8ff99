/*
 * Manages a Windows service for the connector. It reads a per-company, per-dealer service-monitor
 * JSON into a CheckListMonitor and installs and removes the service with the nssm.exe in the
 * service folder. It starts and stops the service with sc and queries its state through
 * ServiceController. The public async methods call synchronous private helpers and never await, so
 * they complete synchronously. External commands go through RunCMD, which launches a process
 * without waiting for it, and install and remove then pause for one second.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.ConectorMessage;
using ConectorWebApi.Repository.Interface;
using Microsoft.Extensions.Configuration;
using ServiceStack;

namespace ConectorWebApi.Repository.Repository
{
    public class ServiceMonitorRepository : IServiceMonitorRepository
    {
        #region Obter dados de service-monitor.json
        public async Task<CheckListMonitor> GetServiceMonitor(GetServiceMonitorRequest request)
        {
            CheckListMonitor ServiceMonitor = null;
            if (request.AppClientSetting != null)
            {
                // The file name comes from the request. For example, Empresa 1 and Revenda 2 read
                // service-monitor_1_2.json from ConectorApolloPath. Because optional is false, a
                // missing file throws during Build. A null AppClientSetting skips all of this, and
                // the method returns null.
                var iConfig = new ConfigurationBuilder().SetBasePath(Path.GetFullPath(request.AppClientSetting.ConectorApolloPath)).AddJsonFile($"service-monitor_{request.Empresa}_{request.Revenda}.json", optional: false, reloadOnChange: true).Build();
                ServiceMonitor = iConfig.Get<CheckListMonitor>();
            }
            return ServiceMonitor;
        }

        #endregion

        #region Instalar serviço do conector
        public async Task<SetInstallServiceResponse> SetInstallService(SetInstallServiceRequest request)
        {
            SetInstallServiceResponse lstStatus = new SetInstallServiceResponse();
            try
            {
                //método para instalar o serviço
                InstallService(request);
                // Set only when InstallService returns without throwing. Any failure is rethrown
                // instead of reported in the response.
                lstStatus.EnabledInstall = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstStatus;
        }

        private void InstallService(SetInstallServiceRequest request)
        {
            try
            {
                #region Pegar o executavel do serviço
                // Takes the first .exe in the folder other than nssm.exe, compared
                // case-insensitively. If several qualify, the one chosen depends on the order
                // GetFiles returns. If none qualify, the result is null, File.Exists returns
                // false, and the not-found exception is thrown.
                var ServiceProgram = Directory.GetFiles($@"{request.FolderService}", "*.exe").Where(s => !Path.GetFileName(s).Equals("nssm.exe", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                string ServiceName = request.ConectorApolloName;
                #endregion

                #region Verificar a existência do executavel do serviço
                if (File.Exists(ServiceProgram))
                {
                    #region Montar a montagem do Install do Serviço
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat(" {0} {1} ", "create", ServiceName);
                    sb.AppendFormat("binPath={0} ", ServiceProgram);
                    sb.AppendFormat("start=auto");
                    #endregion

                    // Registers the executable under ServiceName with nssm. It then runs sc
                    // failure, which resets the failure count after 60 seconds and restarts the
                    // service 50 ms after a failure. The space after each "=" is part of sc's
                    // syntax.
                    RunCMD(Path.Combine(request.FolderService, "nssm.exe"), $@"install " + QuoteArgument(ServiceName) + " " + QuoteArgument(ServiceProgram));
                    RunCMD("sc", $@"failure " + QuoteArgument(ServiceName) + " reset= 60 actions= restart/50");
                    // Both commands were only launched, not awaited, so this pause gives them a
                    // second before the method returns.
                    Thread.Sleep(1000);

                }
                else
                {
                    throw new Exception("executável do serviço não existe!");
                }
                #endregion
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
        }
        #endregion

        #region Obter dados do status do serviço
        public async Task<bool> GetServiceInstalled(GetServiceInstalledRequest request)
        {
            try
            {
                return serviceInstalled(request.ConectorApolloName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> GetServiceIsRunning(GetServiceRunningRequest request)
        {
            try
            {
                return serviceIsRunning(request.ServiceName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private bool serviceInstalled(string ServiceName)
        {
            try
            {
                #region Verificar se o serviço está instalado
                // Matches the exact, case-sensitive service name. Listing all services costs more
                // than a single lookup but does not throw for unknown names.
                var serviceIsInstalled = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == ServiceName);
                // Clears the shared Status, so after this call it no longer holds the last state
                // seen by serviceIsRunning.
                Status = null;
                if (serviceIsInstalled == null) //service not installed
                    return false;
                else
                    return true;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns false when the service is not installed, leaving Status null. Otherwise it
        /// records the current state in Status and returns true only for Running; for example, a
        /// Stopped service sets Status to Stopped and returns false.
        /// </summary>
        private bool serviceIsRunning(string ServiceName)
        {
            try
            {
                #region Verificar se o serviço está instalado

                var serviceIsInstalled = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == ServiceName);
                Status = null;
                if (serviceIsInstalled == null) //service not installed
                    return false;
                #endregion

                #region verificar se o serviço está executando
                ServiceController testService = new ServiceController(ServiceName);
                Status = testService.Status;
                if (testService.Status == ServiceControllerStatus.Running) //serviço executando
                    return true;
                else
                    return false;
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Static, so its value is shared by every instance and thread and reflects whichever check
        /// ran last.
        /// </summary>
        private static ServiceControllerStatus? Status { get; set; }
        #endregion

        #region Remover serviço do conector
        public async Task<bool> SetRemoveService(SetRemoveServiceRequest request)
        {
            try
            {
                RemoveService(request);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void RemoveService(SetRemoveServiceRequest request)
        {
            try
            {
                string folder = request.FolderService;
                string ServiceName = request.ConectorApolloName;

                // Removal also requires a non-nssm executable in the folder. Otherwise it throws
                // the same error as install, even if the service itself is registered.
                var ServiceProgram = Directory.GetFiles($@"{request.FolderService}", "*.exe").Where(s => !Path.GetFileName(s).Equals("nssm.exe", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (File.Exists(ServiceProgram))
                {
                    // nssm's confirm argument skips its interactive prompt. The following
                    // one-second pause again stands in for waiting on the process.
                    RunCMD(Path.Combine(folder, "nssm.exe"), $@" remove " + QuoteArgument(ServiceName) + " confirm");
                    Thread.Sleep(1000);

                }
                else
                {
                    throw new Exception("executável do serviço não existe!");
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        #endregion

        #region Iniciar serviço do conector
        public async Task<bool> SetStartService(SetStartServiceRequest request)
        {
            try
            {
                // True means only that sc was launched. The service may not yet be running, or may
                // fail to start, when this returns.
                StartService(request.ServiceName);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void StartService(string ServiceName)
        {
            try
            {
                // Uses the full path to sc.exe in the system directory, whereas install calls "sc"
                // through the search path.
                RunCMD(Path.Combine(Environment.SystemDirectory, "sc.exe"), string.Format($@"start " + QuoteArgument(ServiceName)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Interromper serviço do conector
        public async Task<bool> SetStopService(SetStopServiceRequest request)
        {
            try
            {
                // As with start, true means the stop command was launched, not that the service
                // has stopped.
                StopService(request.ServiceName);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void StopService(string ServiceName)
        {
            try
            {
                RunCMD(Path.Combine(Environment.SystemDirectory, "sc.exe"), string.Format($@"stop " + QuoteArgument(ServiceName)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Verificar serviço do conector
        public async Task<GetVerifServiceResponse> GetVerifService(GetVerifServiceRequest request)
        {
            GetVerifServiceResponse lstStatus = new GetVerifServiceResponse();
            try
            {
                var serviceIsInstalled = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.Equals(request.ConectorApolloName));

                // Reading Status for a name that is not installed throws
                // InvalidOperationException, which propagates to the caller.
                ServiceController testService = new ServiceController(request.ConectorApolloName);
                lstStatus.Status = testService.Status;
                return lstStatus;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Verificar a necessidade de Reiniciar o serviço (Modulo 1)
        /// <summary>
        /// Verifica e inicia o serviço caso o Sataus esteja diferente de Running
        /// </summary>
        public async Task<bool> VerifServiceMonitor(SchedulersMonitor scheduler)
        {
            // A service that is not installed also counts as not running, so sc start is still
            // attempted. True means a start was requested; false means the service was already
            // running.
            if (!serviceIsRunning(scheduler.ConectorApolloName))
            {
                //inicia o serviço 
                StartService(scheduler.ConectorApolloName);
                return true;
            }

            return false;
        }
        #endregion

        #region Verificar se a integração Beltaro esta rodando corretamente (Modulo 2)
        /// <summary>
        /// Verificar se a integração esta rodando corretamente
        /// </summary>
        public async Task<bool> VerifServiceMonitorMongoDb(SchedulersMonitor scheduler)
        {
            // The logic is the same as VerifServiceMonitor: only the Windows service state is
            // checked, and no Mongo query is made here.
            if (!serviceIsRunning(scheduler.ConectorApolloName))
            {
                //inicia o serviço 
                StartService(scheduler.ConectorApolloName);
                return true;
            }
            return false;
        }
        #endregion

        public ServiceMonitorRepository()
        {
        }

        #region RunCMD para comandar as instruções do serviço
        /// <summary>
        /// Launches the executable with a hidden window and returns as soon as it has started. Its
        /// exit code and output are never read, so a failing command does not throw here; only a
        /// failure to launch does.
        /// </summary>
        private void RunCMD(string exe, string Args)
        {
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = exe;
                startInfo.Arguments = Args;
                startInfo.Verb = "runas";
                startInfo.CreateNoWindow = false;
                startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                process.StartInfo = startInfo;
                process.Start();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Null becomes empty, embedded double quotes are removed, and the result is wrapped in
        /// quotes. For example, my"svc becomes "mysvc", and null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }
        #endregion

        #region Converter senha apollo
        /// <summary>
        /// Null throws ArgumentNullException, and an empty string yields an empty SecureString. The
        /// caller owns the returned SecureString and should dispose it.
        /// </summary>
        SecureString ConvertToSecureString(string password)
        {
            var secureString = new SecureString();
            if (password == null)
                throw new ArgumentNullException("password");
            foreach (char c in password.ToCharArray())
                secureString.AppendChar(c);
            return secureString;
        }
        #endregion
    }
}
