/*
 * Drives a WPF window that shows the state of a Windows service and its monitor checklist, and
 * lets the user install, start, stop and remove that service. At construction it reads the app
 * settings, the saved folder config (asking for a folder when none is saved) and the engine list
 * from settings.json, then a DispatcherTimer calls UpdateServiceMonitorConfig repeatedly. In local
 * mode the checklist comes from service-monitor.json in the service folder, and the service is
 * queried through ServiceController and controlled through sc.exe and nssm.exe. When
 * EnabledDataApi is true, the same data and actions go through ConectorWebApi for the client
 * chosen in the combo. Each refresh replaces checkList, sets the buttons, title and permission
 * icons, and rebuilds the message cards; async API calls are started with Task.Run and waited on
 * from the UI thread.
 */
using Microsoft.Extensions.Configuration;
using Monitor_connector.Entities;
using Newtonsoft.Json;
using ServiceMonitor.API;
using ServiceMonitor.Entities;
using ServiceMonitor.Enum;
using ServiceMonitor.Helpers;
using ServiceMonitor.Model;
using ServiceMonitor.Model.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using static System.Net.Mime.MediaTypeNames;
using Image = System.Windows.Controls.Image;

namespace ServiceMonitor
{
    /// <summary>
    /// Interação lógica para MainWindow.xam
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Holds the service folder; replaced by the contents of ServiceMonitorConfig.json when
        /// that file exists, otherwise filled in by Configure.
        /// </summary>
        Config config;
        /// <summary>
        /// Latest checklist snapshot drawn by the window; a refresh replaces it from
        /// service-monitor.json or from the API, and in local mode its ServiceName is then
        /// overwritten from the engine list.
        /// </summary>
        public CheckList checkList { get; private set; }
        /// <summary>
        /// Engines read from settings.json and indexed by the client combo's position; stays null
        /// when that file is absent.
        /// </summary>
        public List<Engine> lstSettings { get; private set; }
        /// <summary>
        /// Last status read by serviceIsRunning; serviceInstalled and serviceIsRunning both reset
        /// it to null before their lookup.
        /// </summary>
        ServiceControllerStatus? status;
        /// <summary>
        /// Static, read once from the EnabledDataApi app setting; true moves the checklist, the
        /// service state and the service actions from the local machine to ConectorWebApi.
        /// </summary>
        private static bool enabledDataApi { get; set; }
        /// <summary>
        /// Client list loaded from the AppConfig folder under the application base directory; it is
        /// loaded only when enabledDataApi is true and stays null otherwise.
        /// </summary>
        private static List<ClientModel> ClientSettings { get; set; }
        /// <summary>
        /// Client currently selected in the combo and passed to the API calls; null until a
        /// selection matches a client by name.
        /// </summary>
        private static ClientModel client { get; set; }

        /// <summary>
        /// Runs startup in a fixed order: the API flag and client list, the controls, the config
        /// folder, the engine list, the menus, then an initial button check. An exception at any
        /// step is logged, and the steps after it are skipped.
        /// </summary>
        public MainWindow()
        {
            try
            {
                //Lê o seguinte valor
                enabledDataApi = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings.Get("EnabledDataApi"));
                if (enabledDataApi)
                {
                    // GetFile reads the named JSON file from that folder; the result feeds the
                    // client combo and the name lookup in cboClientes_SelectionChanged.
                    ClientSettings = ServiceMonitor.Helpers.FileUtil.GetFile(AppDomain.CurrentDomain.BaseDirectory + "AppConfig", "SettingsClient.json");
                }

                // Named controls are not set until InitializeComponent has run, so it comes before
                // any code below that touches them.
                InitializeComponent();
                // A fresh Config is kept when no config file exists, so Configure can set its
                // folder and save it.
                config = new Config();
                checkList = new CheckList();

                // fileconfig is a bare file name, so it resolves against the current directory,
                // not the executable's folder. It is already set here because instance field
                // initializers run before the constructor body, even though they appear further
                // down.
                if (!File.Exists(fileconfig))
                {
                    var startupPath = Directory.GetParent(Environment.CurrentDirectory).FullName;
                    // A null folder makes Configure show a folder picker; choosing a folder saves
                    // the config and starts the timer, while cancelling closes the window.
                    Configure(null);
                }
                else
                {
                    // The same lock object guards the service-monitor.json read in
                    // UpdateServiceMonitorConfig.
                    lock (lockObjfileServiceMonitor)
                    {
                        string data = File.ReadAllText(fileconfig);
                        // The deserialized object replaces the fresh Config from above, so
                        // FolderService now comes from the file.
                        config = JsonConvert.DeserializeObject<Config>(data);
                    }
                    // Starts the refresh timer; while StartInit is false its first tick comes
                    // after 1 ms.
                    Init();
                }
                // The path is FolderService plus a backslash plus settings.json; without that file
                // lstSettings stays null.
                if (File.Exists(config.FolderService + "\\" + filesettings))
                {
                    lock (lockObjfilesettings)
                    {
                        string data = File.ReadAllText(config.FolderService + "\\" + filesettings);
                        //Quando achar apenas um item no json e for de um servio
                        var settings = JsonConvert.DeserializeObject<Settings>(data);
                        //Caso seja apenas 1 servio, ele monta apenas uma lista
                        if (settings.Engine != null)
                        {
                            if (lstSettings == null)
                                lstSettings = new List<Engine>();
                            lstSettings.Add(settings.Engine);
                        }
                        else
                        {
                            //Caso tenha encontrado + de 1 servio, ele v os itens e cria a lista
                            var settings2 = JsonConvert.DeserializeObject<SettingsEngines>(data);
                            // Otherwise the same text is parsed again as SettingsEngines, and its
                            // list is used in file order.
                            lstSettings = settings2.Engines;
                        }
                    }
                }
                // EnabledMenus changes only the main menu's visibility and whether the client
                // combo is bound; the button panel is shown in both branches.
                if (Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings.Get("EnabledMenus")))
                {
                    // Binding happens before VerifService, so the combo index that VerifService
                    // reads reflects this first selection.
                    bindDropDownClientes();
                    MenuPrincipal.Visibility = Visibility.Visible;
                    panelButton.Visibility = Visibility.Visible;
                }
                else
                {
                    MenuPrincipal.Visibility = Visibility.Hidden;
                    panelButton.Visibility = Visibility.Visible;
                }
                // Sets the initial enabled state of the buttons before the first timer tick
                // redraws them.
                VerifService();
            }
            catch (Exception ex)
            {
                // Empresa and Revenda fall back to their default values when no client is
                // selected. The inner exception's message and stack trace are used when there is
                // one, otherwise the exception's own.
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "MainWindow", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }

        }

        #region .:: VARIAVEIS ::.
        /// <summary>
        /// These names are joined to config.FolderService with a backslash, except fileconfig,
        /// which is used as a relative path.
        /// </summary>
        string fileServiceMonitor = "service-monitor.json";
        string fileconfig = "ServiceMonitorConfig.json";
        string filesettings = "settings.json";
        /// <summary>
        /// Each lock serializes one set of file reads: this one covers ServiceMonitorConfig.json
        /// and service-monitor.json, the next one settings.json.
        /// </summary>
        readonly object lockObjfileServiceMonitor = new object();
        readonly object lockObjfilesettings = new object();
        /// <summary>
        /// Static and public, so it outlives this window: once a refresh has completed, a newly
        /// created window's timer starts with the configured interval instead of 1 ms.
        /// </summary>
        public static bool StartInit { get; set; }
        #endregion
        #region .:: INIT EXEC ::.
        /// <summary>
        /// DispatcherTimer raises Tick on the UI thread, so Exec and the refresh it calls can touch
        /// controls directly.
        /// </summary>
        DispatcherTimer _timer = new DispatcherTimer();
        /// <summary>
        /// Chooses the interval from StartInit and attaches Exec, so the first refresh comes almost
        /// at once and UpdateServiceMonitorConfig then switches to TimeIntervalWindow milliseconds.
        /// Each call adds another Tick handler.
        /// </summary>
        void Init()
        {
            if (!StartInit)
                _timer.Interval = TimeSpan.FromMilliseconds(1);
            else
                _timer.Interval = TimeSpan.FromMilliseconds(Convert.ToInt32(ConfigurationManager.AppSettings.Get("TimeIntervalWindow")));

            _timer.Tick += new EventHandler(Exec);
            // Setting IsEnabled to true starts the timer.
            _timer.IsEnabled = true;
        }
        /// <summary>
        /// Stop followed by Start restarts the timer; the client selection handler uses this pair.
        /// </summary>
        private void StopUpdateServiceMonitorConfig()
        {
            _timer.Stop();
        }
        private void StartUpdateServiceMonitorConfig()
        {
            _timer.Start();
        }
        /// <summary>
        /// Tick handler; it ignores its arguments and runs one refresh.
        /// </summary>
        private void Exec(object sender, EventArgs e)
        {
            UpdateServiceMonitorConfig();
        }
        /// <summary>
        /// One refresh cycle: load the checklist, find out whether the service is installed and
        /// running, then update the buttons, title, permission icons and message cards. With
        /// enabledDataApi true and no client selected, nothing is fetched, but a previous checkList
        /// is still redrawn with both flags false.
        /// </summary>
        void UpdateServiceMonitorConfig()
        {
            try
            {
                if (!enabledDataApi)
                {
                    // When service-monitor.json is missing, checkList keeps its previous value.
                    lock (lockObjfileServiceMonitor)
                    {
                        if (File.Exists(config.FolderService + "\\" + fileServiceMonitor))
                        {
                            string data = File.ReadAllText(config.FolderService + "\\" + fileServiceMonitor);
                            // A file that deserializes to null leaves checkList null, and the UI
                            // update below is skipped.
                            checkList = JsonConvert.DeserializeObject<CheckList>(data);
                        }
                    }
                }
                else if (client != null)
                {
                    List<Task> Tasks = new List<Task>();
                    // Task.Run moves the await onto the thread pool, where there is no UI
                    // synchronization context, so blocking the UI thread with WaitAny below does
                    // not wait on itself.
                    Task _task = Task.Run(async () =>
                    {
                        checkList = await GetServiceMonitor();

                    });
                    Tasks.Add(_task);
                    // WaitAny on a single task blocks until that task ends and does not rethrow a
                    // fault from it.
                    Task.WaitAny(Tasks.ToArray());
                }

                if (checkList != null)
                {

                    bool installed = false;
                    bool running = false;
                    // Stays false in local mode, so the monitor checkbox is unchecked there on
                    // each refresh.
                    bool StartJobMonitor = false;
                    if (!enabledDataApi)
                    {
                        // Indexes the settings by the combo's position, so the order of the
                        // engines in settings.json must match the order of the clients in the
                        // combo. With no selection, the first engine is used.
                        checkList.ServiceName = lstSettings[Math.Max(cboClientes.SelectedIndex, 0)].ApplicationName;
                        // Both lookups use the ServiceName just assigned; a lookup error is logged
                        // and reported as false.
                        installed = serviceInstalled();
                        running = serviceIsRunning();
                    }
                    else if (client != null)
                    {
                        // The three API calls run one after another inside one pool task; if one
                        // throws, the later ones are skipped and their flags stay false.
                        List<Task> task = new List<Task>();
                        Task _task = Task.Run(async () =>
                        {
                            installed = await ConectorWebApi.GetServiceInstalled(client);
                            running = await ConectorWebApi.GetServiceRunning(client);
                            StartJobMonitor = await ConectorWebApi.GetStartJobMonitorService(client);
                        });
                        task.Add(_task);
                        Task.WaitAny(task.ToArray());
                    }

                    // Assigned only on a change, so the checkbox is left alone when the reported
                    // value already matches.
                    if (chkMonitorConector.IsChecked != StartJobMonitor)
                        chkMonitorConector.IsChecked = StartJobMonitor;

                    // Installed: Install is hidden, Start and Stop are shown, and which buttons
                    // are enabled depends on whether the service runs.
                    if (installed)
                    {

                        buttonInstalar.Visibility = Visibility.Hidden;
                        buttonIniciar.Visibility = Visibility.Visible;
                        buttonParar.Visibility = Visibility.Visible;

                        // Running shows the checklist panels and the running image and leaves only
                        // Stop enabled; a stopped service hides them and enables Start and Remove.
                        if (running)
                        {
                            gridTopics.Visibility = Visibility.Visible;
                            pnlCkhList.Visibility = Visibility.Visible;
                            imgRunning.Visibility = Visibility.Visible;

                            buttonIniciar.IsEnabled = false;
                            buttonParar.IsEnabled = true;
                            buttonInstalar.IsEnabled = false;
                            buttonRemover.IsEnabled = false;
                        }
                        else
                        {
                            gridTopics.Visibility = Visibility.Hidden;
                            pnlCkhList.Visibility = Visibility.Hidden;
                            imgRunning.Visibility = Visibility.Hidden;

                            buttonIniciar.IsEnabled = true;
                            buttonParar.IsEnabled = false;
                            buttonInstalar.IsEnabled = false;
                            buttonRemover.IsEnabled = true;
                        }
                    }

                    else
                    {
                        // Not installed: the checklist panels, Start and Stop are hidden, and only
                        // Install stays enabled.
                        pnlCkhList.Visibility = Visibility.Hidden;
                        gridTopics.Visibility = Visibility.Hidden;
                        buttonIniciar.Visibility = Visibility.Hidden;
                        buttonParar.Visibility = Visibility.Hidden;
                        buttonInstalar.Visibility = Visibility.Visible;

                        buttonIniciar.IsEnabled = false;
                        buttonParar.IsEnabled = false;
                        buttonInstalar.IsEnabled = true;
                        buttonRemover.IsEnabled = false;
                        imgRunning.Visibility = Visibility.Hidden;
                    }
                    // Old message cards are removed before GeraPnlMessages builds new ones from
                    // this snapshot.
                    pnlMsgs.Children.Clear();

                    // Falls back to Monitor when the snapshot carries no service name.
                    Title = checkList.ServiceName ?? "Monitor";

                    // Each of the four permission icons gets the connected kind and the first
                    // brush when its check in checkList.Tasks is true, and the off kind and the
                    // second brush otherwise.
                    lblPermIO.Kind = checkList.Tasks.AcessIo ? MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetwork : MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetworkOff;
                    lblPermDB.Kind = checkList.Tasks.AcessDbConnector ? MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetwork : MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetworkOff;
                    lblPermEscrita.Kind = checkList.Tasks.WriteFile ? MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetwork : MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetworkOff;
                    lblPermApi.Kind = checkList.Tasks.AcessTrackingProvider ? MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetwork : MaterialDesignThemes.Wpf.PackIconKind.AccessPointNetworkOff;

                    lblPermIO.Foreground = checkList.Tasks.AcessIo ? new SolidColorBrush((Color)ColorConverter.ConvertFromString("#43A047")) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e53935"));
                    lblPermDB.Foreground = checkList.Tasks.AcessDbConnector ? new SolidColorBrush((Color)ColorConverter.ConvertFromString("#43A047")) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e53935"));
                    lblPermEscrita.Foreground = checkList.Tasks.WriteFile ? new SolidColorBrush((Color)ColorConverter.ConvertFromString("#43A047")) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e53935"));
                    lblPermApi.Foreground = checkList.Tasks.AcessTrackingProvider ? new SolidColorBrush((Color)ColorConverter.ConvertFromString("#43A047")) : new SolidColorBrush((Color)ColorConverter.ConvertFromString("#e53935"));

                    // Rebuilds the cards from the snapshot's message list.
                    GeraPnlMessages(checkList.Tasks.MessageModel);
                }
                // Reached only when nothing above threw, so a failing first refresh keeps the 1 ms
                // interval and is retried on the next tick.
                if (!StartInit)
                {
                    StartInit = true;
                    _timer.Interval = TimeSpan.FromMilliseconds(Convert.ToInt32(ConfigurationManager.AppSettings.Get("TimeIntervalWindow")));
                }
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "UpdateServiceMonitorConfig", strMensagem = (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
        }
        #endregion
        #region .:: FUNCIONALIDADES ::.
        /// <summary>
        /// Reports whether an installed Windows service has exactly checkList.ServiceName, compared
        /// with ordinal, case-sensitive ==; an enumeration error is logged and returns false.
        /// </summary>
        bool serviceInstalled()
        {
            try
            {
                ServiceController inService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == checkList.ServiceName);
                status = null;
                bool installed = inService != null;
                return installed;
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "serviceInstalled", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
            return false;
        }
        /// <summary>
        /// Returns true only for the Running status; StartPending, Stopped, Paused and the other
        /// states return false. The status read is also stored in the status field.
        /// </summary>
        bool serviceIsRunning()
        {
            try
            {

                ServiceController inService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == checkList.ServiceName);
                status = null;

                // An unknown name returns false before a ServiceController is created for it.
                if (inService == null)
                    return false;

                var ctl = new ServiceController(checkList.ServiceName);
                status = ctl.Status;

                if (ctl.Status == ServiceControllerStatus.Running)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "serviceIsRunning", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
            return false;
        }
        /// <summary>
        /// Removes the service named in checkList through nssm with the confirm argument. The Dll
        /// path is only checked for existence and is not passed to nssm; a missing file throws, and
        /// the catch logs it.
        /// </summary>
        void RemoveService(string Dll)
        {
            try
            {
                var FolderService = config.FolderService;
                var ConectorService = checkList.ServiceName;
                if (File.Exists(Dll))
                {
                    RunCMD(config.FolderService + "\\nssm.exe", $" {"remove"} {QuoteArg(ConectorService)} {"confirm"}");
                    // RunCMD returns once the process has started; this pauses the calling thread,
                    // here the UI thread, for one second afterwards.
                    Thread.Sleep(1000);
                }
                else
                {
                    throw new Exception("executável do serviço não existe!");
                }
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "RemoveService", strMensagem = (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
        }
        /// <summary>
        /// Installs the selected engine's ApplicationName as a service that runs the given
        /// executable through nssm, then sets its recovery actions with sc.
        /// </summary>
        void InstallService(string Dll)
        {
            try
            {

                // Uses the combo index directly, so with no selection (index -1) the indexer
                // throws and the catch logs it without installing anything.
                var ConectorService = lstSettings[cboClientes.SelectedIndex].ApplicationName;

                if (File.Exists(Dll))
                {
                    RunCMD(config.FolderService + "\\nssm.exe", $"install {QuoteArg(ConectorService)}" + " \"" + Dll + "\"");
                    // In sc failure, reset= 60 clears the failure count after 60 seconds without
                    // failures, and restart/50 restarts the service 50 milliseconds after each
                    // failure.
                    RunCMD("sc", $"failure {QuoteArg(ConectorService)}" + " reset= 60 actions= restart/50");
                    Thread.Sleep(1000);
                }
                else
                {
                    throw new Exception("executável do serviço não existe!");
                }
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "InstallService", strMensagem = (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
        }
        /// <summary>
        /// Strips every double quote from the value and wraps the rest in quotes, so a name cannot
        /// close the quoted argument early; null becomes an empty quoted pair. Example: ab"c gives
        /// "abc" in quotes.
        /// </summary>
        static string QuoteArg(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }
        /// <summary>
        /// Saves the chosen folder to ServiceMonitorConfig.json in the current directory and starts
        /// the timer. With a null or empty folder it first asks the user, and it closes the window
        /// if the dialog is cancelled.
        /// </summary>
        void Configure(string folder)
        {
            try
            {
                if (string.IsNullOrEmpty(folder))
                {
                    var dialog = new FolderBrowserDialog();
                    dialog.Description = "Você deve selecionar o diretório onde o connector está instalado!";

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        var folderPath = dialog.SelectedPath;
                        config.FolderService = folderPath;

                        File.WriteAllText(fileconfig, JsonConvert.SerializeObject(config));
                        Init();
                    }
                    else
                    {
                        Close();
                    }
                }
                else
                {
                    var folderPath = folder;
                    config.FolderService = folderPath;

                    File.WriteAllText(fileconfig, JsonConvert.SerializeObject(config));
                    Init();
                }
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "Configure", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }

        }
        /// <summary>
        /// Starts exe with Args under the runas verb and returns without waiting for the process to
        /// exit. A start failure is logged here and rethrown, so callers such as InstallService log
        /// it a second time.
        /// </summary>
        void RunCMD(string exe, string Args)
        {
            try
            {
                var proc = new System.Diagnostics.Process();
                var startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.FileName = exe;
                startInfo.Arguments = Args;
                startInfo.Verb = "runas";
                proc.StartInfo = startInfo;
                proc.Start();
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "RunCMD", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
                throw ex;
            }

        }
        #endregion
        #region .:: PANELS ::.
        /// <summary>
        /// Recomputes the column count, then adds one card per MessageModel to pnlMsgs in list
        /// order; a null list adds nothing. Each card is a Grid that stacks a rounded, shadowed
        /// rectangle, a title badge at its upper left and a StackPanel of rows.
        /// </summary>
        void GeraPnlMessages(List<MessageModel> MessageModels)
        {
            ajustScreen();
            if (MessageModels != null)
            {
                for (int i = 0; i < MessageModels.Count; i++)
                {
                    MessageModel item = MessageModels.ElementAt(i);

                    var gridmsg = new Grid();

                    var retWindow = new System.Windows.Shapes.Rectangle();
                    retWindow.Effect = new DropShadowEffect
                    {
                        BlurRadius = 20,
                        Color = (Color)ColorConverter.ConvertFromString("#FFDEDEDE"),
                        RenderingBias = RenderingBias.Performance
                    };
                    retWindow.RadiusX = 10;
                    retWindow.RadiusY = 10;
                    // The rectangle's top margin of 20 and the row panel's top margin of 40 leave
                    // room for the title badge, which sits at a top margin of 10.
                    retWindow.Margin = new Thickness(20, 20, 20, 10);
                    retWindow.Fill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                    retWindow.Width = 400;
                    retWindow.MaxHeight = 250; 
                    gridmsg.Children.Add(retWindow);



                    // The badge is 130 wide and 40 high; its text is item.Name passed through
                    // ToCamelCase.
                    var retTitle = new Grid();
                    retTitle.Margin = new Thickness(30, 10, 0, 0);
                    retTitle.Height = 40;
                    retTitle.Width = 130;
                    retTitle.VerticalAlignment = VerticalAlignment.Top;
                    retTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    var rectTitle = new System.Windows.Shapes.Rectangle();
                    rectTitle.RadiusX = 5;
                    rectTitle.RadiusY = 5;
                    var myBrush5 = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFCC80"));
                    rectTitle.Fill = myBrush5;
                    rectTitle.Width = 130;
                    rectTitle.Height = 30;
                    rectTitle.VerticalAlignment = VerticalAlignment.Top;
                    rectTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    retTitle.Children.Add(rectTitle);

                    var title = new TextBlock()
                    {
                        Text = item.Name.ToCamelCase(),
                        Margin = new Thickness(5)
                    };
                    title.FontWeight = FontWeights.Bold;
                    title.FontSize = 13;
                    title.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    retTitle.Children.Add(title);
                    gridmsg.Children.Add(retTitle);

                    var panel = new StackPanel();
                    panel.Margin = new Thickness(20, 40, 20, 10);
                    panel.MaxWidth = 400;
                    panel.MaxHeight = 250;


                    // Fills the row panel from the message's In, Out, delivering and feedback
                    // parts.
                    GeraCamposMensagem(panel, item);
                    gridmsg.Children.Add(panel);

                    // The card is added to pnlMsgs, whose column count ajustScreen set above.
                    pnlMsgs.Children.Add(gridmsg);
                }
            }

        }

        /// <summary>
        /// Adds up to five rows to panel: Inbound, Inbound Delivering, Outbound, Outbound
        /// Delivering and Feedback. A delivering row appears only when its direction is active too,
        /// so DeliveringIn is ignored when In is off. Every row except Feedback is followed by a
        /// Border that draws a 1-pixel bottom line as a separator.
        /// </summary>
        static void GeraCamposMensagem(StackPanel panel, MessageModel item)
        {

            if (item.In.Active)
            {
                Grid In = new Grid();
                panel.Children.Add(In);
                var icon = new MaterialDesignThemes.Wpf.PackIcon()
                {
                    Kind = MaterialDesignThemes.Wpf.PackIconKind.ApplicationImportOutline,
                    Height = 28,
                    Width = 28,
                    Margin = new Thickness(5, 3, 0, 0),
                    ToolTip = "Inbound",
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF43A047"))
                };
                In.Children.Add(icon);

                //  -- INBOUND
                In.Children.Add(new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    FontSize = 13,
                    Text = GetInterval(item.In.Interval) + "   last:" + GetDate(item.In.Last) + "   next:" + GetDate(item.In.Next),
                    Margin = new Thickness(35, 10, 10, 10),
                });


                panel.Children.Add(new Border()
                {
                    BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE8E8E8")),
                    BorderThickness = new Thickness(0, 0, 0, 1)
                });
            }
            // Requires In.Active as well as DeliveringIn.Active.
            if (item.In.Active && item.DeliveringIn.Active)
            {
                Grid DIn = new Grid();
                panel.Children.Add(DIn);

                // The delivering icon is smaller and shifted right by its margin, and its text
                // starts with four spaces, which sets it off as a sub-row of Inbound.
                var icon = new MaterialDesignThemes.Wpf.PackIcon()
                {
                    Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBoldBoxOutline,
                    Margin = new Thickness(25, 8, 0, 0),
                    Height = 24,
                    Width = 24,

                    ToolTip = "Inbound Delivering",
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00897B"))
                };

                DIn.Children.Add(icon);
                //  -- INBOUND DELIVERING
                DIn.Children.Add(new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    FontSize = 13,
                    Text = "    " + GetInterval(item.DeliveringIn.Interval) + "   last:" + GetDate(item.DeliveringIn.Last) + "   next:" + GetDate(item.DeliveringIn.Next),
                    Margin = new Thickness(35, 10, 10, 10),
                });

                panel.Children.Add(new Border()
                {
                    BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE8E8E8")),
                    BorderThickness = new Thickness(0, 0, 0, 1)
                });
            }
            // Outbound follows the Inbound layout with its own icon, tooltip and color.
            if (item.Out.Active)
            {
                Grid In = new Grid();
                panel.Children.Add(In);

                var icon = new MaterialDesignThemes.Wpf.PackIcon()
                {
                    Margin = new Thickness(5, 3, 0, 0),
                    Kind = MaterialDesignThemes.Wpf.PackIconKind.ApplicationExportOutline,
                    Height = 28,
                    Width = 28,

                    ToolTip = "Outbound",
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFC0CA33"))
                };
                In.Children.Add(icon);
                //  -- OUTBOUND

                In.Children.Add(new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    FontSize = 13,
                    Text = GetInterval(item.Out.Interval) + "   last:" + GetDate(item.Out.Last) + "   next:" + GetDate(item.Out.Next),
                    Margin = new Thickness(35, 10, 10, 10),
                });

                panel.Children.Add(new Border()
                {
                    BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE8E8E8")),
                    BorderThickness = new Thickness(0, 0, 0, 1)
                });
            }
            // Requires Out.Active as well as DeliveringOut.Active.
            if (item.Out.Active && item.DeliveringOut.Active)
            {
                Grid DOut = new Grid();
                panel.Children.Add(DOut);
                var icon = new MaterialDesignThemes.Wpf.PackIcon()
                {
                    Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBoldBoxOutline,
                    Margin = new Thickness(25, 8, 0, 0),
                    Height = 24,
                    Width = 24,

                    ToolTip = "Outbound Delivering",
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00897B"))
                };
                DOut.Children.Add(icon);
                //  -- OUTBOUND DELIVERING
                DOut.Children.Add(new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    FontSize = 13,
                    Text = "    " + GetInterval(item.DeliveringOut.Interval) + "   last:" + GetDate(item.DeliveringOut.Last) + "   next:" + GetDate(item.DeliveringOut.Next),
                    Margin = new Thickness(35, 10, 10, 10),
                });

                panel.Children.Add(new Border()
                {
                    BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE8E8E8")),
                    BorderThickness = new Thickness(0, 0, 0, 1)
                });
            }
            // Feedback has no interval or dates; its row shows a fixed text and gets no separator
            // after it.
            if (item.FeedBack.Active)
            {
                Grid FeedBack = new Grid();
                panel.Children.Add(FeedBack);

                //  -- FEED BACK
                var icon = new MaterialDesignThemes.Wpf.PackIcon()
                {
                    Margin = new Thickness(10, 3, 0, 0),
                    Kind = MaterialDesignThemes.Wpf.PackIconKind.ForumOutline,
                    Height = 28,
                    Width = 28,

                    ToolTip = "Feedback",
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1E88E5"))
                };
                FeedBack.Children.Add(icon);

                FeedBack.Children.Add(new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap,
                    FontSize = 13,
                    Text = "Feedback ativo",
                    Margin = new Thickness(45, 10, 10, 10),
                });

            }
        }

        /// <summary>
        /// DateTime.MinValue, the default of an unset DateTime, renders as an empty string. Other
        /// values show day/month and 24-hour time without the year, and the slash and colons are
        /// replaced by the current culture's date and time separators.
        /// </summary>
        static string GetDate(DateTime date)
        {
            if (date == DateTime.MinValue)
                return "";
            return date.ToString("dd/MM HH:mm:ss");
        }
        /// <summary>
        /// Picks the unit from the raw value with integer division: below 100 the value is shown in
        /// seconds, from 100 to 999 it is divided by 60 and shown in minutes, and from 1000 up it
        /// is divided by 3600 and shown in hours. Examples: 45 gives 45 seg, 150 gives 2 min, 900
        /// gives 15 min, 7200 gives 2 hor.
        /// </summary>
        static string GetInterval(int interval)
        {
            if (interval < 100)
            {
                return interval.ToString() + " seg";
            }
            else if (interval < 1000)
            {
                return (interval / 60).ToString() + " min";
            }
            return (interval / 3600).ToString() + " hor";
        }
        #endregion
        #region .:: BOTES ::.
        /// <summary>
        /// Start button: starts the service through sc.exe locally or through SetStartService with
        /// the API. It then sets the buttons as for a running service without checking the outcome;
        /// the next timer tick sets them from the reported state.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!enabledDataApi)
                {                    RunCMD(Environment.SystemDirectory + "\\sc.exe", $"{"start"} {QuoteArg(checkList.ServiceName)}");

                }
                else
                {
                    List<Task> Tasks = new List<Task>();

                    Task _task = Task.Run(async () =>
                    {
                        await SetStartService();
                    });
                    Tasks.Add(_task);
                    Task.WaitAny(Tasks.ToArray());
                }
                buttonIniciar.IsEnabled = false;
                buttonParar.IsEnabled = true;
                buttonRemover.IsEnabled = false;
                buttonInstalar.IsEnabled = false;
                buttonInstalar.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "Button_Click", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
        }
        /// <summary>
        /// Passes the current client, which is null before any selection, and a fixed download
        /// folder to PublishApi.UploadFile.
        /// </summary>
        private void btnUploadFile_Click(object sender, RoutedEventArgs e)
        {

            string DownloadFolder = "C:\\MelbeVio\\Conectores\\ConectorExemplo\\Updates\\Download";
            PublishApi.UploadFile(client, DownloadFolder);

        }
        /// <summary>
        /// Stop button, mirroring Button_Click: sc.exe stop or SetStopService, then Start and
        /// Remove are enabled and Stop is disabled without checking the outcome.
        /// </summary>
        private void ButtonParar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!enabledDataApi)
                {
                    RunCMD(Environment.SystemDirectory + "\\sc.exe", $"{"stop"} {QuoteArg(checkList.ServiceName)}");
                }
                else
                {
                    List<Task> Tasks = new List<Task>();

                    Task _task = Task.Run(async () =>
                    {
                        await SetStopService();
                    });
                    Tasks.Add(_task);
                    Task.WaitAny(Tasks.ToArray());
                }
                buttonIniciar.IsEnabled = true;
                buttonParar.IsEnabled = false;
                buttonRemover.IsEnabled = true;
                buttonRemover.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "ButtonParar_Click", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
        }
        /// <summary>
        /// Install button. If the folder has no other .exe, InstallService gets null, File.Exists
        /// returns false, and the exception that follows is logged.
        /// </summary>
        private void ButtonInstalar_Click(object sender, RoutedEventArgs e)
        {
            if (!enabledDataApi)
            {
                // Directory.GetFiles returns full paths, so the file name is compared against
                // "nssm.exe"; the first other .exe found in the folder is used.
                var Path = Directory.GetFiles(config.FolderService, "*.exe").FirstOrDefault(s => !string.Equals(System.IO.Path.GetFileName(s), "nssm.exe", StringComparison.OrdinalIgnoreCase));
                InstallService(Path);

            }
            else
            {
                List<Task> Tasks = new List<Task>();
                // The API branch returns at once. A pool task waits for SetInstallService and, on
                // a true result, updates the buttons through Dispatcher.Invoke because that
                // continuation runs off the UI thread. A false result leaves the buttons to the
                // next timer tick.
                Task.Run(async () =>
                {
                    Task<bool> _task = SetInstallService();
                    Tasks.Add(_task);
                    Task.WaitAny(Tasks.ToArray());
                    await _task.ContinueWith(response =>
                    {
                        if (response.Result)
                        {
                            Dispatcher.Invoke(() =>
                            {
                                buttonIniciar.IsEnabled = true;
                                buttonInstalar.IsEnabled = false;
                                buttonParar.IsEnabled = false;
                                buttonRemover.IsEnabled = true;
                                buttonInstalar.Visibility = Visibility.Hidden;
                            });
                        }
                    }, CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);
                });
            }

        }
        /// <summary>
        /// Remove button. In local mode the buttons are left to the next refresh; with the API the
        /// call is waited on from the UI thread, and the buttons are then set for an uninstalled
        /// service whatever the call returned.
        /// </summary>
        private void ButtonRemover_Click(object sender, RoutedEventArgs e)
        {

            if (!enabledDataApi)
            {
                var Path = Directory.GetFiles(config.FolderService, "*.exe").FirstOrDefault(s => s != "nssm.exe");
                RemoveService(Path);
            }
            else
            {
                List<Task> Tasks = new List<Task>();
                Task _task = Task.Run(async () =>
                {
                    await SetRemoveService();
                });
                Tasks.Add(_task);
                Task.WaitAny(Tasks.ToArray());

                buttonIniciar.IsEnabled = false;
                buttonInstalar.IsEnabled = true;
                buttonParar.IsEnabled = false;
                buttonRemover.IsEnabled = false;
                buttonInstalar.Visibility = Visibility.Visible;
            }

        }
        #endregion
        #region .:: FUNÇÕES DO SISTEMA ::.
        /// <summary>
        /// Size changes and window-state changes both recompute the card columns.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ajustScreen();
        }
        /// <summary>
        /// Maximized always uses 4 columns. Otherwise the width decides: below 1200 gives 1, below
        /// 2000 gives 2, below 2200 gives 3, below 3000 gives 4, and 3000 or wider keeps the
        /// current count. Example: width 1500 gives 2 columns.
        /// </summary>
        private void ajustScreen()
        {
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                pnlMsgs.Columns = 4;
            }
            else
            {
                if (this.Width < 1200)
                    pnlMsgs.Columns = 1;
                else if (this.Width < 2000)
                    pnlMsgs.Columns = 2;
                else if (this.Width < 2200)
                    pnlMsgs.Columns = 3;
                else if (this.Width < 3000)
                    pnlMsgs.Columns = 4;
            }
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            ajustScreen();
        }

        /// <summary>
        /// Sets the initial button states from the service status, either queried locally or from
        /// ConectorWebApi.GetVerifService. Skipped when checkList is null.
        /// </summary>
        private void VerifService()
        {
            try
            {

                if (checkList != null)
                {
                    // With an unbound combo the index is -1 and Math.Max picks engine 0; a null
                    // lstSettings throws here, and the catch logs it.
                    checkList.ServiceName = lstSettings[Math.Max(cboClientes.SelectedIndex, 0)].ApplicationName;
                    if (!enabledDataApi)
                    {
                        ServiceController inService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == checkList.ServiceName);
                        var ctl = new ServiceController(checkList.ServiceName);

                        // Status is read only after the name has been found among the installed
                        // services.
                        if (inService != null)
                        {
                            // Running enables Stop and Remove, and Stopped enables Start and
                            // Remove. Any other status, such as a pending state, disables all
                            // three and enables Install. Install is not changed in the first two
                            // cases.
                            if (ctl.Status == ServiceControllerStatus.Running)
                            {

                                buttonIniciar.IsEnabled = false;
                                buttonParar.IsEnabled = true;
                                buttonRemover.IsEnabled = true;
                            }
                            else if (ctl.Status == ServiceControllerStatus.Stopped)
                            {

                                buttonIniciar.IsEnabled = true;
                                buttonParar.IsEnabled = false;
                                buttonRemover.IsEnabled = true;
                            }
                            else
                            {
                                buttonIniciar.IsEnabled = false;
                                buttonParar.IsEnabled = false;
                                buttonRemover.IsEnabled = false;
                                buttonInstalar.IsEnabled = true;
                            }
                        }
                        else
                        {
                            buttonIniciar.IsEnabled = false;
                            buttonParar.IsEnabled = false;
                            buttonInstalar.IsEnabled = true;
                            buttonRemover.IsEnabled = false;
                        }
                    }
                    else
                    {
                        ServiceMonitor.Model.GetVerifServiceResponse response = new GetVerifServiceResponse();
                        List<Task> Tasks = new List<Task>();
                        // Same pool-task pattern as the refresh: the API call runs off the UI
                        // thread while WaitAny blocks until it ends.
                        Task _task = Task.Run(async () =>
                        {
                            response = await ConectorWebApi.GetVerifService(client);

                        });
                        Tasks.Add(_task);
                        Task.WaitAny(Tasks.ToArray());

                        // A null reply leaves the buttons as they are.
                        if (response == null)
                            return;

                        // Same mapping as the local branch, except that Install is disabled
                        // explicitly for Running and Stopped.
                        if (response.Status == ServiceControllerStatus.Running)
                        {

                            buttonIniciar.IsEnabled = false;
                            buttonParar.IsEnabled = true;
                            buttonRemover.IsEnabled = true;
                            buttonInstalar.IsEnabled = false;
                        }
                        else if (response.Status == ServiceControllerStatus.Stopped)
                        {

                            buttonIniciar.IsEnabled = true;
                            buttonParar.IsEnabled = false;
                            buttonRemover.IsEnabled = true;
                            buttonInstalar.IsEnabled = false;
                        }
                        else
                        {
                            buttonIniciar.IsEnabled = false;
                            buttonParar.IsEnabled = false;
                            buttonRemover.IsEnabled = false;
                            buttonInstalar.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "VerifService", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Opens Filas as a modal dialog for the current client; ShowDialog blocks this handler
        /// until the dialog closes.
        /// </summary>
        private void imFilas_Click(object sender, RoutedEventArgs e)
        {
            Filas filas = new Filas(client);
            filas.ShowDialog();

        }
        /// <summary>
        /// Opens SystemVersion as a modal dialog for the current client.
        /// </summary>
        private void imSystemVersion_Click(object sender, RoutedEventArgs e)
        {
            SystemVersion systemVersion = new SystemVersion(client);
            systemVersion.ShowDialog();

        }

        #region .:: CHAMADAS DA API ::.
        /// <summary>
        /// Awaits ConectorWebApi.GetServiceMonitor for the current client and returns its
        /// CheckList. The value reaches the caller through the continuation, which copies the
        /// finished task's Result into the local variable.
        /// </summary>
        private async Task<CheckList> GetServiceMonitor()
        {
            CheckList CheckListMonitorResponse = null;
            try
            {

                List<Task<CheckList>> Tasks = new List<Task<CheckList>>();
                Task<CheckList> _task = ConectorWebApi.GetServiceMonitor(client);
                Tasks.Add(_task);
                await Task.WhenAll(Tasks.ToArray());
                await _task.ContinueWith(x =>
                {
                    CheckListMonitorResponse = x.Result;
                    return CheckListMonitorResponse;
                }, CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);
                return CheckListMonitorResponse;
            }
            catch (Exception ex)
            {
                if (ex.InnerException.ToString().ToLower().Contains("impossível"))
                {
                    RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "GetServiceMonitor", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
                }
                else
                {
                    RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "GetServiceMonitor", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
                }
            }
            return CheckListMonitorResponse;
        }
        #endregion
        /// <summary>
        /// Finds the client whose Nome equals the selected value, ignoring case through ToLower; no
        /// match keeps the previous client. ClientSettings is null when the API is disabled, and
        /// Where then throws ArgumentNullException, which is logged.
        /// </summary>
        private void cboClientes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var ItemClient = ClientSettings.Where(x => x.Nome.ToLower().Equals(cboClientes.SelectedValue.ToString().ToLower())).FirstOrDefault();
                if (ItemClient != null)
                    client = ItemClient;
                // Restarting the timer puts the next tick a full interval after the manual refresh
                // below.
                StopUpdateServiceMonitorConfig();
                StartUpdateServiceMonitorConfig();

                UpdateServiceMonitorConfig();
            }
            catch (Exception ex)
            {
                RegistraLog.Log(new LogRequest { Empresa = client?.Empresa ?? default, Revenda = client?.Revenda ?? default, Method = "cboClientes_SelectionChanged", strMensagem = "Erro ao escrever o arquivo de configuração - " + (ex.InnerException ?? ex).Message + " - " + (ex.InnerException ?? ex).StackTrace, type = LogType.Error });
            }

        }

        /// <summary>
        /// Nome serves as both the display text and the SelectedValue, which is what the selection
        /// handler matches on; with duplicate names the first client in the list wins. Index 0
        /// preselects the first client.
        /// </summary>
        private void bindDropDownClientes()
        {
            cboClientes.ItemsSource = ClientSettings;
            cboClientes.DisplayMemberPath = "Nome";
            cboClientes.SelectedValuePath = "Nome";
            cboClientes.SelectedIndex = 0;
        }

        #region .:: CHAMADAS DA API ::.
        /// <summary>
        /// Each wrapper in this region awaits the ConectorWebApi method of the same name for the
        /// current client and passes its bool result through.
        /// </summary>
        private async Task<bool> SetStopService()
        {
            return await ConectorWebApi.SetStopService(client);
        }
        private async Task<bool> SetStartService()
        {
            return await ConectorWebApi.SetStartService(client);
        }
        private async Task<bool> SetStartMonitorService()
        {
            return await ConectorWebApi.SetStartMonitorService(client);
        }
        private async Task<bool> SetStopMonitorService()
        {
            return await ConectorWebApi.SetStopMonitorService(client);
        }
        private async Task<bool> SetInstallService()
        {
            return await ConectorWebApi.SetInstallService(client);
        }
        private async Task<bool> SetRemoveService()
        {
            return await ConectorWebApi.SetRemoveService(client);
        }

        #endregion
        /// <summary>
        /// Asks the API to add monitoring for the current client, blocking the UI thread until the
        /// call ends.
        /// </summary>
        private void chkMonitorConectorEnable_Checked(object sender, RoutedEventArgs e)
        {
            List<Task> Tasks = new List<Task>();
            Task _task = Task.Run(async () =>
            {
               bool response = await ConectorWebApi.SetAddVerifMonitorService(client);
            });
            Tasks.Add(_task);
            Task.WaitAny(Tasks.ToArray());
        }

        /// <summary>
        /// Counterpart of the handler above: asks the API to remove monitoring for the current
        /// client, blocking the UI thread until the call ends.
        /// </summary>
        private void chkMonitorConectorDisable_Checked(object sender, RoutedEventArgs e)
        {
            List<Task> Tasks = new List<Task>();
            Task _task = Task.Run(async () =>
            {
                bool response = await ConectorWebApi.SetRemoveVerifMonitorService(client);
            });
            Tasks.Add(_task);
            Task.WaitAny(Tasks.ToArray());
        }
    }
}
