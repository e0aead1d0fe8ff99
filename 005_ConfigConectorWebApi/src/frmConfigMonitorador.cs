using ConfigConectorWebApi.Enums;
using ConfigConectorWebApi.Model.Monitorador;
using ConfigConectorWebApi.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
        private Label label1;
        private DataGridView dgvClientes;
        private Button btnSalvar;
        private IContainer components = null;

        private ClienteModel _clienteModel;

        public frmConfigMonitorador()
        {
            InitializeComponent();
            _clienteModel = FileUtil.ReadFileJson<ClienteModel>(PathSettingsClient());
            foreach (Cliente cliente in _clienteModel.Cliente ?? new List<Cliente>())
            {
                ConectorApolloModel conector = cliente.ConectorApollo ?? new ConectorApolloModel();
                dgvClientes.Rows.Add(cliente.Nome, cliente.Empresa, cliente.Revenda, cliente.PathConectorWebApi, cliente.PathConectorPublish, conector.Nome, conector.Path, conector.UserToken, conector.PassWordToken);
            }
        }

        private static string PathSettingsClient()
        {
            return FileUtil.GetPathFileSetting("PathMonitorador", System.IO.Path.Combine("AppConfig", "SettingsClient.json"));
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            List<Cliente> clientes = new List<Cliente>();
            foreach (DataGridViewRow row in dgvClientes.Rows)
            {
                if (row.IsNewRow)
                    continue;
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dgvClientes = new DataGridView();
            this.btnSalvar = new Button();
            ((ISupportInitialize)(this.dgvClientes)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Century Gothic", 14.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Text = "Configuração do Monitorador";
            // 
            // dgvClientes
            // 
            this.dgvClientes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvClientes.Location = new Point(12, 40);
            this.dgvClientes.Name = "dgvClientes";
            this.dgvClientes.Size = new Size(1060, 470);
            this.dgvClientes.TabIndex = 0;
            foreach (string column in new[] { "Nome", "Empresa", "Revenda", "PathConectorWebApi", "PathConectorPublish", "ConectorApolloName", "ConectorApolloPath", "UserToken", "PassWordToken" })
                this.dgvClientes.Columns.Add(column, column);
            this.dgvClientes.Columns[1].ValueType = typeof(int);
            this.dgvClientes.Columns[2].ValueType = typeof(int);
            // 
            // btnSalvar
            // 
            this.btnSalvar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSalvar.FlatStyle = FlatStyle.Flat;
            this.btnSalvar.Font = new Font("Century Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSalvar.ForeColor = Color.White;
            this.btnSalvar.Location = new Point(12, 524);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(100, 32);
            this.btnSalvar.TabIndex = 1;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.Click += new EventHandler(this.btnSalvar_Click);
            // 
            // frmConfigMonitorador
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(49, 66, 82);
            this.ClientSize = new Size(1084, 573);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvClientes);
            this.Controls.Add(this.btnSalvar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmConfigMonitorador";
            this.Text = "frmConfigMonitorador";
            ((ISupportInitialize)(this.dgvClientes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
