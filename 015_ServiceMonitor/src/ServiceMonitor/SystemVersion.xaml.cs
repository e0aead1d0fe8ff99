/*
 * Shows, in a WPF window, up to 50 published version files for a system type chosen from a
 * dropdown, fetched through PublishApi while the UI thread waits. GetSystemVersion rewrites each
 * file's publish and active flags to "Sim" or "Não" before the grid shows them. A file picker
 * fills the name and path boxes and selects the matching extension in a second dropdown. The main
 * window stays disabled until this one closes, and errors go to RegistraLog.
 */
namespace ServiceMonitor
{
    using ServiceMonitor.API;
    using ServiceMonitor.Model;
    using ServiceMonitor.Model.Log;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// Interação lógica para SystemVersion.xam
    /// </summary>
    public partial class SystemVersion : Window
    {
        /// <summary>
        /// Static and shared by all instances; set by the constructor and used for each request and
        /// log entry.
        /// </summary>
        private static ClientModel Client { get; set; }

        #region props

        /// <summary>
        /// Array index must equal GetSystemType's code: "None" is 0 and "ConectorApollo" is 1.
        /// </summary>
        private readonly string[] _SystemType = new string[] { "None", "ConectorApollo" };

        /// <summary>
        /// btnFile_Click assigns GetFileType's result straight to SelectedIndex, so "Zip" must stay
        /// at index 1 to match code 1.
        /// </summary>
        private readonly string[] _FileType = new string[] { "None", "Zip" };
        /// <summary>
        /// Replaced on each load; null when PublishApi throws, in which case the no-data label is
        /// shown.
        /// </summary>
        private List<FileModel> lstSystemVersion = new List<FileModel>();

        #endregion props

        public SystemVersion(ClientModel _client)
        {
            // Stays disabled until SystemVersion_Closing re-enables it.
            Application.Current.MainWindow.IsEnabled = false;
            Client = _client;
            InitializeComponent();
            imgRunning.Visibility = Visibility.Hidden;
            bindDropDownSystemVersion();
            bindDropDownFileType();
        }

        private void bindDropDownSystemVersion()
        {
            selectSystemVersion.ItemsSource = _SystemType;
            selectSystemVersion.SelectedIndex = 0;
        }

        private void bindDropDownFileType()
        {
            cboExtension.ItemsSource = _FileType;
            cboExtension.SelectedIndex = 0;
        }

        private void btnReLoad_Click(object sender, RoutedEventArgs e)
        {
            CarregaDataSource(selectSystemVersion.SelectedItem.ToString());
        }

        private void btnInserir_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnEditar_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnExcluir_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Splits the chosen path on backslashes: "C:\Pkgs\app.zip" gives file "app.zip" and path
        /// "C:\Pkgs", rebuilt by joining the remaining parts with the delimiter. Cancelling the
        /// dialog leaves both boxes unchanged.
        /// </summary>
        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.DefaultExt = ".zip";
            ofd.Filter = "Zip (.zip)|*.zip";

            var result = ofd.ShowDialog();
            if (result == true)
            {
                char delimiter = '\\';
                string[] fileName = ofd.FileName.Split(delimiter);
                string file = fileName[(fileName.Length - 1)];
                var lstPath = fileName.ToList();
                lstPath.Remove(file);
                var _FilePath = lstPath.Aggregate((i, j) => i + delimiter + j);

                txtFileName.Text = file;
                txtFilePath.Text = _FilePath;

                delimiter = '.';
                // Takes the text after the first dot and maps it to a combo index: "app.zip" gives
                // "zip", code 1, selecting "Zip"; any other extension gives 0, "None".
                cboExtension.SelectedIndex = GetFileType(txtFileName.Text.Split(delimiter)[1]);
            }
        }

        private void selectSystemVersion_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CarregaDataSource(selectSystemVersion.SelectedValue.ToString());
        }

        private void CarregaDataSource(string filter)
        {
            try
            {
                List<Task> Tasks = new List<Task>();

                int _type = GetSystemType(filter);
                // The fetch runs on a pool thread and WaitAny blocks until that single task ends,
                // so GetSystemVersion's await does not need the blocked UI thread.
                var taskSystemVersion = Task.Run(async () =>
                {
                    lstSystemVersion = await GetSystemVersion(_type, 50);
                });
                Tasks.Add(taskSystemVersion);
                Task.WaitAny(Tasks.ToArray());

                if (lstSystemVersion != null && lstSystemVersion.Count > 0)
                {
                    lblMessage.Visibility = Visibility.Hidden;
                    DataGridUpload.Visibility = Visibility.Visible;
                    // With automatic columns off, the grid shows only its explicitly defined
                    // columns rather than one per FileModel property.
                    DataGridUpload.AutoGenerateColumns = false;
                    DataGridUpload.ItemsSource = lstSystemVersion;
                }
                else
                {
                    lblMessage.Visibility = Visibility.Visible;
                    DataGridUpload.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception exc)
            {
                RegistraLog.Log(new LogRequest()
                {
                    Empresa = Client.Empresa,
                    Revenda = Client.Revenda,
                    Method = nameof(CarregaDataSource),
                    strMensagem = $"Erro ao escrever o arquivo de configuração - {(exc.InnerException ?? exc).Message.ToString() + " - " + (exc.InnerException ?? exc).StackTrace?.ToString()}",
                    type = Enum.LogType.Error
                });
            }
        }

        private void SystemVersion_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Application.Current.MainWindow.IsEnabled = true;
        }

        /// <summary>
        /// Fetches up to limit files, then overwrites the three flag strings in place: "True"
        /// becomes "Sim", "False" or null becomes "Não". Text Convert.ToBoolean cannot parse
        /// throws, is logged, and lstFiles is returned with only its earlier items converted; if
        /// the fetch itself throws, the result is null.
        /// </summary>
        private async Task<List<FileModel>> GetSystemVersion(int type, int limit)
        {
            List<FileModel> lstFiles = null;
            try
            {
                lstFiles = await PublishApi.GetSystemVersion(type, limit, Client);

                lstFiles.ForEach(item =>
                {
                    item.IsPublish = (Convert.ToBoolean(item.IsPublish) ? "Sim" : "Não");
                    item.IsPublishInstall = (Convert.ToBoolean(item.IsPublishInstall) ? "Sim" : "Não");
                    item.Active = (Convert.ToBoolean(item.Active) ? "Sim" : "Não");
                });
                return lstFiles;
            }
            catch (Exception exc)
            {
                RegistraLog.Log(new LogRequest()
                {
                    Empresa = Client.Empresa,
                    Revenda = Client.Revenda,
                    Method = nameof(GetSystemVersion),
                    strMensagem = $"Erro ao escrever o arquivo de configuração - {(exc.InnerException ?? exc).Message.ToString() + " - " + (exc.InnerException ?? exc).StackTrace?.ToString()}",
                    type = Enum.LogType.Error
                });
            }

            return lstFiles;
        }

        private int GetCanonicalModel(string param)
        {
            return param.ToLower() switch
            {
                "produtos" => 26,
                "estoques" => 15,
                "preços" => 25,
                "skus" => 27,
                "feedback" => 6,
                "fulfillmentstatus" => 12,
                "pedidos" => 21,
                _ => 0,
            };
        }

        private int GetSystemType(string param)
        {
            // Lowercases the name: "ConectorApollo" gives 1, and "None" or any other text gives 0.
            return param.ToLower() switch
            {
                "conectorapollo" => 1,
                _ => 0,
            };
        }

        private int GetFileType(string param)
        {
            // Only "zip", in any letter case, gives 1; everything else gives 0.
            return param.ToLower() switch
            {
                "zip" => 1,
                _ => 0,
            };
        }
    }
}
