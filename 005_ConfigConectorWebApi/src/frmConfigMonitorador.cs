/*
 * Shows the clients of a JSON settings file in a grid and writes the grid back to the same file.
 * The constructor reads the file into _clienteModel and adds one row per client. btnSalvar_Click
 * rebuilds the client list from the rows and rewrites the whole model, so the model's other
 * properties go back as they were read. The column order in InitializeComponent, the argument
 * order of Rows.Add and the Cells indexes in btnSalvar_Click must stay aligned.
 */
using ConfigConectorWebApi.Class;
using ConfigConectorWebApi.Enums;
using ConfigConectorWebApi.Model.Monitorador;
using ConfigConectorWebApi.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ConfigConectorWebApi
{
    /// <summary>
    /// Edits the clients of the monitor's AppConfig\SettingsClient.json, one row a client with its
    /// connector's name, folder and token credentials.
    /// </summary>
    public class frmConfigMonitorador : Form
    {
        private DataGridView dgvClientes;

        private ClienteModel _clienteModel;

        public frmConfigMonitorador()
        {
            // Must come first, because the grid that the rows are added to is created here.
            InitializeComponent();
            _clienteModel = FileUtil.ReadFileJson<ClienteModel>(PathSettingsClient());
            // A null client list leaves the grid empty, and a null ConectorApollo leaves the last
            // four cells of that row empty.
            foreach (Cliente cliente in _clienteModel.Cliente ?? new List<Cliente>())
            {
                ConectorApolloModel conector = cliente.ConectorApollo ?? new ConectorApolloModel();
                dgvClientes.Rows.Add(cliente.Nome, cliente.Empresa, cliente.Revenda, cliente.PathConectorWebApi, cliente.PathConectorPublish, conector.Nome, conector.Path, conector.UserToken, conector.PassWordToken);
            }
        }

        private static string PathSettingsClient()
        {
            // Loading and saving both resolve the path through this method, so they read and write
            // the same file.
            return FileUtil.GetPathFileSetting("PathMonitorador", System.IO.Path.Combine("AppConfig", "SettingsClient.json"));
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            List<Cliente> clientes = new List<Cliente>();
            foreach (DataGridViewRow row in dgvClientes.Rows)
            {
                // Skips the grid's blank row for new entries, which has no client behind it.
                if (row.IsNewRow)
                    continue;
                // Each row gets a ConectorApolloModel, even when its four cells are empty. Empresa
                // and Revenda go through Convert.ToInt32, and a text cell holding a value that is
                // not a string becomes null through as.
                clientes.Add(new Cliente()
                {
                    Nome = row.Cells[0].Value as string,
                    Empresa = Convert.ToInt32(row.Cells[1].Value),
                    Revenda = Convert.ToInt32(row.Cells[2].Value),
                    PathConectorWebApi = row.Cells[3].Value as string,
                    PathConectorPublish = row.Cells[4].Value as string,
                    ConectorApollo = new ConectorApolloModel()
                    {
                        Nome = row.Cells[5].Value as string,
                        Path = row.Cells[6].Value as string,
                        UserToken = row.Cells[7].Value as string,
                        PassWordToken = row.Cells[8].Value as string
                    }
                });
            }
            _clienteModel.Cliente = clientes;
            FileUtil.WriteFileJson(_clienteModel, PathSettingsClient());
            MessageBoxUtil.MessageBoxCreate("Configuração do Monitorador salva com sucesso!!!!", EnumMessageBox.Information, null);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            FormUtils.AddTitle(this, "Configuração do Monitorador", 8);
            this.dgvClientes = new DataGridView();
            this.dgvClientes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvClientes.Location = new Point(12, 40);
            this.dgvClientes.Name = "dgvClientes";
            this.dgvClientes.Size = new Size(1060, 470);
            foreach (string column in new[] { "Nome", "Empresa", "Revenda", "PathConectorWebApi", "PathConectorPublish", "ConectorApolloName", "ConectorApolloPath", "UserToken", "PassWordToken" })
                this.dgvClientes.Columns.Add(column, column);
            this.dgvClientes.Columns[1].ValueType = typeof(int);
            this.dgvClientes.Columns[2].ValueType = typeof(int);
            this.Controls.Add(this.dgvClientes);
            FormUtils.AddButton(this, "btnSalvar", "Salvar", 12, this.btnSalvar_Click);
            FormUtils.InitScreen(this, "frmConfigMonitorador");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
