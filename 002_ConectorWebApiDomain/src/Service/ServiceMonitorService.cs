/*
 * Controls the system service that runs the connector through IServiceMonitorRepository. Install,
 * remove, start and stop each check the service state first and act only when the state calls for
 * it. VerifServiceMonitorMongoDB checks change-tracking records in MongoDB and, when they are
 * missing or stale, stops and restarts the service. SystemUpdate backs up the install folder,
 * swaps in the downloaded package and reinstalls the service. logConfig routes watchdog failures
 * into the daily log.
 */
using ConectorWebApi.Domain.Helpers;
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Conector;
using ConectorWebApi.Entity.Model.ConectorMessage;
using ConectorWebApi.Entity.Model.Log;
using ConectorWebApi.Model.Interface;
using ConectorWebApi.Repository.Context;
using ConectorWebApi.Repository.Interface;
using ConectorWebApi.Repository.Repository;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Service
{
    public class ServiceMonitorService : IServiceMonitorService
    {
        private readonly IServiceMonitorRepository _serviceMonitorRepository;

        /// <summary>
        /// Logging settings used when VerifServiceMonitorMongoDB writes a caught exception through
        /// Log.CreateLogger.
        /// </summary>
        public Logging logConfig { get; set; }
        public ServiceMonitorService(IServiceMonitorRepository serviceMonitorRepository, Logging _logConfig)
        {
            _serviceMonitorRepository = serviceMonitorRepository;
            logConfig = _logConfig;
        }
        public async Task<CheckListMonitor> GetServiceMonitorService(GetServiceMonitorRequest request)
        {
            return await _serviceMonitorRepository.GetServiceMonitor(request);
        }

        /// <summary>
        /// Installs only when the named service is not installed yet. Otherwise the new, unfilled
        /// response is returned.
        /// </summary>
        public async Task<SetInstallServiceResponse> SetInstallService(SetInstallServiceRequest request)
        {
            SetInstallServiceResponse response = new SetInstallServiceResponse();

            GetServiceInstalledRequest _request = new GetServiceInstalledRequest()
            {
                ConectorApolloName = request.ConectorApolloName
            };

            var veridServiceInstalled = await GetServiceInstalled(_request);

            if (!veridServiceInstalled)
            {
                response = await _serviceMonitorRepository.SetInstallService(request);
            }
            return response;
        }

        public async Task<bool> GetServiceInstalled(GetServiceInstalledRequest request)
        {
            return await _serviceMonitorRepository.GetServiceInstalled(request);
        }

        public async Task<bool> GetServiceRunning(GetServiceRunningRequest request)
        {
            return await _serviceMonitorRepository.GetServiceIsRunning(request);
        }

        public async Task<GetVerifServiceResponse> GetVerifService(GetVerifServiceRequest request)
        {
            return await _serviceMonitorRepository.GetVerifService(request);
        }

        /// <summary>
        /// Returns false without calling the repository when the service is not installed.
        /// Otherwise it returns the repository's removal result.
        /// </summary>
        public async Task<bool> SetRemoveService(SetRemoveServiceRequest request)
        {
            bool response = false;

            GetServiceInstalledRequest _request = new GetServiceInstalledRequest()
            {
                ConectorApolloName = request.ConectorApolloName
            };

            var veridServiceInstalled = await GetServiceInstalled(_request);

            if (veridServiceInstalled)
            {
                response = await _serviceMonitorRepository.SetRemoveService(request);
            }

            return response;
        }

        /// <summary>
        /// Start is attempted only when the service is not running. A service that is already
        /// running gives false, the same as a failed start.
        /// </summary>
        public async Task<bool> SetStartService(SetStartServiceRequest request)
        {
            bool response = false;
           

            GetServiceRunningRequest _request = new GetServiceRunningRequest()
            {
                ServiceName = request.ServiceName
            };

            var veridServiceInstalled = await _serviceMonitorRepository.GetServiceIsRunning(_request);

            if (!veridServiceInstalled)
            {
                response = await _serviceMonitorRepository.SetStartService(request);
            }

            return response;
        }

        /// <summary>
        /// Stop is attempted only when the service is running. A service that is already stopped
        /// gives false.
        /// </summary>
        public async Task<bool> SetStopService(SetStopServiceRequest request)
        {
            bool response = false;

            GetServiceRunningRequest _request = new GetServiceRunningRequest()
            {
                ServiceName = request.ServiceName
            };

            var veridServiceInstalled = await _serviceMonitorRepository.GetServiceIsRunning(_request);

            if (veridServiceInstalled)
            {
                response = await _serviceMonitorRepository.SetStopService(request);
            }
            return response;
        }

        public async Task<bool> VerifServiceMonitor(SchedulersMonitor scheduler)
        {
            bool response = await _serviceMonitorRepository.VerifServiceMonitor(scheduler);
      
            return response;
        }

        /// <summary>
        /// Returns true only when a restart cycle ran and both its stop phase and its start phase
        /// count as successful. Fresh records, a failed phase or a caught exception give false.
        /// </summary>
        public async Task<bool> VerifServiceMonitorMongoDB(SchedulersMonitor scheduler)
        {
            DateTime dateAtual;
            bool response = false;

            try
            {
                using (MongoContext context = new MongoContext(scheduler.MongoDbSettings))
                using (var repoBeltaroIntegrationChangeTracking = new BeltaroIntegrationChangeTrackingRepository(context))
                {
                    var LstBeltaroIntegrationChangeTracking = await repoBeltaroIntegrationChangeTracking.GetAll();

                    //Verifica se a data está em atraso
                    dateAtual = DateTime.UtcNow.AddSeconds(-(scheduler.IntervalToRun.TimeInterval * 10));

                    // The stale limit is ten scheduler intervals, counted in seconds. With
                    // TimeInterval 30, any record whose ChangeVersionStartDate is more than 300
                    // seconds before UTC now triggers the restart, and so does a null or empty
                    // list.
                    if (LstBeltaroIntegrationChangeTracking == null || LstBeltaroIntegrationChangeTracking.Count() == 0 || LstBeltaroIntegrationChangeTracking.Any(x => x.ChangeVersionStartDate < dateAtual))
                    {
                        bool _Stop = false;
                        bool _Start = false;

                        GetServiceRunningRequest _requestVerifRunning = new GetServiceRunningRequest()
                        {
                            ServiceName = scheduler.ConectorApolloName
                        };

                        // The first state check decides whether a stop is needed. A service that
                        // is already stopped counts as a successful stop.
                        var _verifRunning = await _serviceMonitorRepository.GetServiceIsRunning(_requestVerifRunning);

                        if (_verifRunning)
                        {
                            SetStopServiceRequest requestStop = new SetStopServiceRequest()
                            {
                                ServiceName = scheduler.ConectorApolloName
                            };
                            // Wait blocks this thread until the stop call returns, so _Stop is set
                            // before the pause below.
                            Task.Run(async () =>
                            {
                                bool _result = await _serviceMonitorRepository.SetStopService(requestStop);
                                _Stop = _result;
                            }).Wait();
                        }
                        else if (_verifRunning == false)
                        {
                            _Stop = true;
                        }
                        
                        // Blocks the thread for 1800 ms between the stop phase and the second
                        // state check.
                        Thread.Sleep(1800);

                        GetServiceRunningRequest _requestVerifRunningStart = new GetServiceRunningRequest()
                        {
                            ServiceName = scheduler.ConectorApolloName
                        };

                        // In the second check, a service that is still running, for example after
                        // a failed stop, is left alone and counts as started.
                        var _verifRunningStart = await _serviceMonitorRepository.GetServiceIsRunning(_requestVerifRunningStart);
                        
                        if (!_verifRunningStart)
                        {
                            SetStartServiceRequest requestStart = new SetStartServiceRequest()
                            {
                                ServiceName = scheduler.ConectorApolloName
                            };
                            // Blocks in the same way until the start call returns, so _Start is
                            // set before it is read.
                            Task.Run(async () =>
                            {
                                bool _result = await _serviceMonitorRepository.SetStartService(requestStart);
                                _Start = _result;
                            }).Wait();
                        }
                        else if (_verifRunningStart)
                        {
                            _Start = true;
                        }
                        
                        // Both phases must succeed. If the stop request returned false but the
                        // service then shows as not running and starts, _Stop stays false and the
                        // result is false.
                        if (_Stop && _Start)
                        {
                            response = true;
                        }                        
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged with logConfig and not rethrown. response keeps its
                // value, which is false unless the restart had already finished.
                Log.CreateLogger(scheduler, "Erro VerifServiceMonitorMongoDB", LogType.Error, logConfig, e);
            }

            return response;
        }

        public async Task<Engines> GetConfigJsonConector(GetConfigJsonConectorRequest request)
        {
            var result = WriteFileUtil.ReadFileConfigJsonConector($"{request.AppClientSetting.ConectorApolloPath}/settings.json");
           
            return result;
        }

        /// <summary>
        /// Replaces the installed connector with the package in Updates/Download, in a fixed order.
        /// It validates names, creates folders, zips a backup of the install root, and stops and
        /// removes the service if it is installed. It then clears the root, extracts the package,
        /// archives it, reinstalls and starts. It throws ArgumentException when Empresa or Revenda
        /// would push a folder out of its parent; otherwise it returns the empty response created
        /// first.
        /// </summary>
        public async Task<SystemUpdateResponse> SystemUpdate(SystemUpdateRequest request)
        {
            SystemUpdateResponse response = new SystemUpdateResponse()
            {
            };

            string backupsRoot = $"{request.AppClientSetting.ConectorApolloPath}" + "/Updates/Backups";
            string realesesRoot = $"{request.AppClientSetting.ConectorApolloPath}" + "/Updates/Realeses";
            // Rejects values that do not yield a folder directly inside each root. Empresa 1 and
            // Revenda 2 give Backups/Backup_1_2, whose parent is the backups root, so they pass; a
            // value holding "/../" moves the folder elsewhere and fails.
            if (!IsDirectChild(backupsRoot, $"{backupsRoot}/Backup_{request.Empresa}_{request.Revenda}") ||
                !IsDirectChild(realesesRoot, $"{realesesRoot}/Realese_{request.Empresa}_{request.Revenda}"))
            {
                throw new ArgumentException("Empresa/Revenda inválidos para composição de caminho.");
            }

            // Parent folders are created before their children, and the per-Empresa/Revenda
            // folders approved above come last.
            WriteFileUtil.CreateDirectoryByName(request.AppClientSetting.ConectorApolloPath,"Updates");
            WriteFileUtil.CreateDirectoryByName(request.AppClientSetting.ConectorApolloPath, $"Updates/Backups");
            WriteFileUtil.CreateDirectoryByName(request.AppClientSetting.ConectorApolloPath, $"Updates/Realeses");
            WriteFileUtil.CreateDirectoryByName(request.AppClientSetting.ConectorApolloPath, $"Updates/Download");
            
            WriteFileUtil.CreateDirectoryByName(request.AppClientSetting.ConectorApolloPath, $"Updates/Backups/Backup_{request.Empresa}_{request.Revenda}");
            WriteFileUtil.CreateDirectoryByName(request.AppClientSetting.ConectorApolloPath, $"Updates/Realeses/Realese_{request.Empresa}_{request.Revenda}");

            string _path = $"{request.AppClientSetting.ConectorApolloPath}";
            string pathUpdateRelease = $"{request.AppClientSetting.ConectorApolloPath}" + "/Updates/Download/";
            string FileNameUpdateRelease = "ConectorApolloIxvaZa.zip";
            // In the UTC timestamp, slashes, colons and the space are replaced, which gives a name
            // like <package>_1_2_dd_MM_yyyy-hh_mm_ss.zip for Empresa 1 and Revenda 2.
            string RealeseNameUpdateRelease = String.Format("ConectorApolloIxvaZa_{0}_{1}_{2}.zip", request.Empresa, request.Revenda, DateTime.UtcNow.ToString("dd/MM/yyyy hh:mm:ss").Replace("/", "_").Replace(" ", "-").Replace(":", "_"));
            string ExtractPathZip = $"{request.AppClientSetting.ConectorApolloPath}";
            string ZipPathBackup = $"{request.AppClientSetting.ConectorApolloPath}" + $"/Updates/Backups/Backup_{request.Empresa}_{request.Revenda}" + String.Format(@"/Backup_{0}_{1}_{2}.zip", request.Empresa, request.Revenda, DateTime.UtcNow.ToString("dd/MM/yyyy hh:mm:ss").Replace("/", "_").Replace(" ", "-").Replace(":", "_"));
            string RealesePath = $"{request.AppClientSetting.ConectorApolloPath}" + $"/Updates/Realeses/Realese_{request.Empresa}_{request.Revenda}";

            // Confirms that the timestamped backup and release file names also stay directly
            // inside their per-Empresa/Revenda folders.
            if (!IsDirectChild($"{backupsRoot}/Backup_{request.Empresa}_{request.Revenda}", ZipPathBackup) ||
                !IsDirectChild(RealesePath, Path.Combine(RealesePath, RealeseNameUpdateRelease)))
            {
                throw new ArgumentException("Empresa/Revenda inválidos para composição de caminho.");
            }

            // The backup of the whole install root is taken before any service change or deletion,
            // so it holds the state from before the update.
            WriteFileUtil.CreateFromDirectoryZip(_path, ZipPathBackup);

            GetServiceInstalledRequest _requestGetServiceInstalledRequest = new GetServiceInstalledRequest()
            {
                ConectorApolloName = request.AppClientSetting.ConectorApolloName,
            };

            // Stop and start take the service name from request.ConectorApolloName. This check,
            // removal and install take it from AppClientSetting.ConectorApolloName.
            var serviceInstalled = await _serviceMonitorRepository.GetServiceInstalled(_requestGetServiceInstalledRequest);

            // Stop and removal happen only for an installed service. Otherwise the flow goes
            // straight to clearing and extraction.
            if (serviceInstalled)
            {
                SetStopServiceRequest _requestSetStopServiceRequest = new SetStopServiceRequest()
                {
                    ServiceName = request.ConectorApolloName,
                };
                await _serviceMonitorRepository.SetStopService(_requestSetStopServiceRequest);

                SetRemoveServiceRequest _requestSetRemoveServiceRequest = new SetRemoveServiceRequest()
                {
                    ConectorApolloName = request.AppClientSetting.ConectorApolloName,
                    FolderService = request.AppClientSetting.ConectorApolloPath
                };
                
                await _serviceMonitorRepository.SetRemoveService(_requestSetRemoveServiceRequest);
            }


            // ExtractPathZip is ConectorApolloPath itself, the root that also holds Updates.
            // WriteFileUtil.DeleteDirectory runs on it before the downloaded package is extracted
            // into it.
            WriteFileUtil.DeleteDirectory(ExtractPathZip);

            WriteFileUtil.ExtractToDirectoryZip(pathUpdateRelease+FileNameUpdateRelease, ExtractPathZip);
            // After extraction, the package moves into the Realese folder under its timestamped
            // name.
            WriteFileUtil.MoveFile(pathUpdateRelease, FileNameUpdateRelease, RealesePath, RealeseNameUpdateRelease);

            SetInstallServiceRequest _requestSetInstallServiceRequest = new SetInstallServiceRequest()
            {
                ConectorApolloName = request.AppClientSetting.ConectorApolloName,
                FolderService = request.AppClientSetting.ConectorApolloPath
            };

            var result_ins = await _serviceMonitorRepository.SetInstallService(_requestSetInstallServiceRequest);

            // Start is requested only when the install call returned a response with
            // EnabledInstall set, and the start result is not checked.
            if (result_ins != null && result_ins.EnabledInstall)
            {
                SetStartServiceRequest _requestSetStartServiceRequest = new SetStartServiceRequest()
                {
                    ServiceName = request.ConectorApolloName,
                };

                await _serviceMonitorRepository.SetStartService(_requestSetStartServiceRequest);
            }

            return response;
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, which folds "." and ".." and anchors relative
        /// paths at the current directory. It trims any trailing separator from the parent and
        /// compares the parent case-insensitively with the child's directory. For parent /a/b,
        /// child /a/b/c gives true, while child /a/b/c/../../x resolves to /a/x, whose directory /a
        /// differs, so it gives false.
        /// </summary>
        private static bool IsDirectChild(string parentPath, string childPath)
        {
            string parent = Path.TrimEndingDirectorySeparator(Path.GetFullPath(parentPath));
            string childParent = Path.GetDirectoryName(Path.GetFullPath(childPath));
            return string.Equals(parent, childParent, StringComparison.OrdinalIgnoreCase);
        }
    }
}
