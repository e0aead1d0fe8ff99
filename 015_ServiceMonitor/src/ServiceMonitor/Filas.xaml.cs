/*
 * Shows, in a WPF window, up to 50 integration records for a queue chosen from a fixed list.
 * Choosing a queue or pressing reload maps its display name to a numeric code, fetches records
 * through ConectorWebApi while the UI thread waits, then shows either the grid or a no-data label.
 * The main window is disabled while this one is open, and failures go to RegistraLog instead of
 * the screen.
 */
using ServiceMonitor.API;
using ServiceMonitor.Enum.Model;
using ServiceMonitor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ServiceMonitor
{
    /// <summary>
    /// Interação lógica para Filas.xam
    /// </summary>
    public partial class Filas : Window
    {
        /// <summary>
        /// Static, so every Filas instance shares the client passed to the latest constructor; it
        /// feeds both the API request and each log entry.
        /// </summary>
        private static ClientModel Client { get; set; }

        #region props

        /// <summary>
        /// Each display name maps to a numeric model code in GetCanonicalModel.
        /// </summary>
        private readonly string[] _filas = new string[] { "Produtos", "Estoques", "Preços", "Skus", "FeedBack", "FulfillmentStatus", "Pedidos", "ProdutosKits", "Estoqueskits", "PreçosKits", "SkusKits" };
        /// <summary>
        /// Replaced on every load; null after a failed fetch, which CarregaDataSource treats the
        /// same as an empty result.
        /// </summary>
        private List<BeltaroIntegration> lstBeltaroIntegrations = new List<BeltaroIntegration>();

        #endregion props

        public Filas(ClientModel _client)
        {
            // Keeps the user in this window until Filas_Closing turns the main window back on.
            Application.Current.MainWindow.IsEnabled = false;
            Client = _client;
            InitializeComponent();
            imgRunning.Visibility = Visibility.Hidden;
            bindDropDownFilas();
        }

        private void bindDropDownFilas()
        {
            // The dropdown lists _filas in array order and preselects index 0, "Produtos".
            selectFila.ItemsSource = _filas;
            selectFila.SelectedIndex = 0;
        }

        private void btnReLoad_Click(object sender, RoutedEventArgs e)
        {
            CarregaDataSource(selectFila.SelectedItem.ToString());
        }

        private void selectFila_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CarregaDataSource(selectFila.SelectedValue.ToString());
        }

        private void CarregaDataSource(string filter)
        {
            try
            {
                int _type = GetCanonicalModel(filter);
                // Running the fetch on a pool thread and waiting on it keeps its awaits off the
                // blocked UI thread; calling GetBeltaroIntegration(...).Wait() directly here would
                // deadlock, since its await would try to resume on the dispatcher.
                Task.Run(async () =>
                {
                    // Asks for at most 50 records of the mapped type; an unknown name arrives here
                    // as type 0.
                    lstBeltaroIntegrations = await GetBeltaroIntegration(_type, 50);
                }).Wait();

                // Null means the fetch failed and was already logged in GetBeltaroIntegration.
                if (lstBeltaroIntegrations != null && lstBeltaroIntegrations.Count > 0)
                {
                    lblMessage.Visibility = Visibility.Hidden;
                    DataGridFilas.Visibility = Visibility.Visible;
                    DataGridFilas.ItemsSource = lstBeltaroIntegrations;
                }
                else
                {
                    lblMessage.Visibility = Visibility.Visible;
                    DataGridFilas.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception exc)
            {
                // Wait wraps failures in AggregateException, so logging the inner exception
                // records the underlying message and trace.
                RegistraLog.Log(new Model.Log.LogRequest()
                {
                    Empresa = Client.Empresa,
                    Revenda = Client.Revenda,
                    Method = nameof(CarregaDataSource),
                    strMensagem = (exc.InnerException ?? exc).Message.ToString() + " - " + (exc.InnerException ?? exc).StackTrace?.ToString(),
                    type = Enum.LogType.Error
                });
            }
        }

        /// <summary>
        /// Awaits the ConectorWebApi call, copies its result out through a continuation and returns
        /// it; if the call faults, the await rethrows, the error is logged and null is returned
        /// instead of an exception.
        /// </summary>
        private async Task<List<BeltaroIntegration>> GetBeltaroIntegration(int canonicalType, int limit)
        {
            List<BeltaroIntegration> BeltaroIntegrationResponse = null;

            try
            {
                var Tasks = new List<Task<List<BeltaroIntegration>>>();

                var response = ConectorWebApi.GetBeltaroIntegration(canonicalType, limit, Client);
                Tasks.Add(response);

                await Task.WhenAll(Tasks.ToArray());

                // Runs after response has completed, so reading x.Result here does not block.
                await response.ContinueWith(x =>
                {
                    BeltaroIntegrationResponse = x.Result;
                }, CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);
                return BeltaroIntegrationResponse;
            }
            catch (Exception exc)
            {
                RegistraLog.Log(new Model.Log.LogRequest()
                {
                    Empresa = Client.Empresa,
                    Revenda = Client.Revenda,
                    Method = nameof(GetBeltaroIntegration),
                    strMensagem = (exc.InnerException ?? exc).Message.ToString() + " - " + (exc.InnerException ?? exc).StackTrace?.ToString(),
                    type = Enum.LogType.Error
                });
            }

            return BeltaroIntegrationResponse;
        }

        private void Filas_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Application.Current.MainWindow.IsEnabled = true;
        }

        /// <summary>
        /// Lowercases the display name and matches it to a fixed code: "Preços" becomes "preços"
        /// and returns 25; any name not listed returns 0.
        /// </summary>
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
                "produtoskits" => 33,
                "estoqueskits" => 35,
                "preçoskits" => 32,
                "skuskits" => 34,
                _ => 0,
            };
        }
    }
}
