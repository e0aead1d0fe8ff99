/*
 * Loads appsettings.json and clientSettings.json from the folder named by the PathConectorWebApi
 * key into two models. Their plain values show in text boxes and their lists in two bound grids.
 * On Salvar, six required boxes are checked, each value is copied back into the same model
 * objects, and both files are written. Because the objects written are the ones read, members the
 * screen doesn't show keep the values read from the files.
 */
using ConfigConectorWebApi.Class;
using ConfigConectorWebApi.Enums;
using ConfigConectorWebApi.Model.ConectorWebApi;
using ConfigConectorWebApi.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ConfigConectorWebApi
{
    /// <summary>
    /// Edits the web API's appsettings.json (log, MongoDB, token and its clients) and
    /// clientSettings.json (the monitored connectors). The schedulers' nested settings are kept as
    /// read and not shown.
    /// </summary>
    public class frmConfigConectorWebApi : Form
    {
        private TextBox txtAllowedHosts;
        private TextBox txtConnectionString;
        private TextBox txtDatabaseName;
        private TextBox txtNameFileLogMonitor;
        private CheckBox chkEnabledLog;
        private TextBox txtAudience;
        private TextBox txtIssuer;
        private TextBox txtSeconds;
        private TextBox txtApplicationName;
        private DataGridView dgvTokenConfigurations;
        private DataGridView dgvSchedulers;
        private ErrorProvider errorProviderConfigWebApi;
        private IContainer components = null;

        /// <summary>
        /// Kept from loading to saving, so Salvar updates and writes these same objects.
        /// </summary>
        private AppSettingsModel _appSettings;
        private ClientSettingsModel _clientSettings;

        public frmConfigConectorWebApi()
        {
            InitializeComponent();
            _appSettings = FileUtil.ReadFileJson<AppSettingsModel>(PathAppSettings());
            _clientSettings = FileUtil.ReadFileJson<ClientSettingsModel>(PathClientSettings());
            txtAllowedHosts.Text = _appSettings.AllowedHosts;
            // A missing section leaves its boxes empty through ?. instead of failing; Salvar
            // creates the section again.
            txtConnectionString.Text = _appSettings.MongoDbSettings?.ConnectionString;
            txtDatabaseName.Text = _appSettings.MongoDbSettings?.DatabaseName;
            txtNameFileLogMonitor.Text = _appSettings.Logging?.NameFileLogMonitor;
            // A missing Logging section shows as unchecked.
            chkEnabledLog.Checked = _appSettings.Logging?.EnabledLog ?? false;
            txtAudience.Text = _appSettings.TokenClients?.Audience;
            txtIssuer.Text = _appSettings.TokenClients?.Issuer;
            // With no TokenClients section the box stays empty, and Salvar's required check then
            // stops the save at this box.
            txtSeconds.Text = _appSettings.TokenClients?.Seconds.ToString();
            txtApplicationName.Text = _clientSettings.Plugin?.ApplicationName;
            // The BindingList wraps the model's own list, so rows added or changed in the grid go
            // straight into it; a missing list becomes a new empty one.
            dgvTokenConfigurations.DataSource = new BindingList<TokenConfigurationsModel>(_appSettings.TokenClients?.TokenConfigurations ?? new List<TokenConfigurationsModel>());
            // This grid can't add rows (set in InitializeComponent), so only entries read from the
            // file can be edited.
            dgvSchedulers.DataSource = new BindingList<SchedulerModel>(_clientSettings.Plugin?.Schedulers ?? new List<SchedulerModel>());
        }

        private static string PathAppSettings()
        {
            return FileUtil.GetPathFileSetting("PathConectorWebApi", "appsettings.json");
        }

        private static string PathClientSettings()
        {
            return FileUtil.GetPathFileSetting("PathConectorWebApi", "clientSettings.json");
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            // Checked in this order, stopping at the first blank box; AllowedHosts and the log
            // file name may be left empty.
            foreach (TextBox txt in new[] { txtConnectionString, txtDatabaseName, txtAudience, txtIssuer, txtSeconds, txtApplicationName })
            {
                Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txt);
                // A filled box gets an empty error string, so any other text means this box is
                // blank.
                if (errorProviderConfigWebApi.GetError(txt) != "")
                {
                    MessageBoxUtil.MessageBoxCreate(errorProviderConfigWebApi.GetError(txt), EnumMessageBox.Warning, null);
                    return;
                }
            }

            _appSettings.AllowedHosts = txtAllowedHosts.Text;
            // A section is created only when the file lacked it, so an existing section keeps its
            // other members.
            _appSettings.MongoDbSettings = _appSettings.MongoDbSettings ?? new MongoDbSettingsModel();
            _appSettings.MongoDbSettings.ConnectionString = txtConnectionString.Text;
            _appSettings.MongoDbSettings.DatabaseName = txtDatabaseName.Text;
            _appSettings.Logging = _appSettings.Logging ?? new LoggingModel();
            _appSettings.Logging.NameFileLogMonitor = txtNameFileLogMonitor.Text;
            _appSettings.Logging.EnabledLog = chkEnabledLog.Checked;
            _appSettings.TokenClients = _appSettings.TokenClients ?? new TokenClientsModel();
            _appSettings.TokenClients.Audience = txtAudience.Text;
            _appSettings.TokenClients.Issuer = txtIssuer.Text;
            // Typing is limited to digits by Control_KeyPressInt, and the required check has
            // already turned away an empty box; "3600" becomes 3600.
            _appSettings.TokenClients.Seconds = Convert.ToInt32(txtSeconds.Text);
            // DataSource is still the BindingList set in the constructor, so the cast holds;
            // ToList takes its rows, added ones included.
            _appSettings.TokenClients.TokenConfigurations = ((BindingList<TokenConfigurationsModel>)dgvTokenConfigurations.DataSource).ToList();
            _clientSettings.Plugin = _clientSettings.Plugin ?? new PluginModel();
            _clientSettings.Plugin.ApplicationName = txtApplicationName.Text;
            _clientSettings.Plugin.Schedulers = ((BindingList<SchedulerModel>)dgvSchedulers.DataSource).ToList();

            // appsettings.json is written first; if that write throws, clientSettings.json keeps
            // its old contents.
            FileUtil.WriteFileJson(_appSettings, PathAppSettings());
            FileUtil.WriteFileJson(_clientSettings, PathClientSettings());
            MessageBoxUtil.MessageBoxCreate("Configuração do ConectorWebApi salva com sucesso!!!!", EnumMessageBox.Information, null);
        }

        /// <summary>
        /// Only the plain values get a column: the nested settings keep what the file held.
        /// </summary>
        private void dgv_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn column in ((DataGridView)sender).Columns)
                column.Visible = column.ValueType == typeof(string) || column.ValueType.IsValueType;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts a label and its box on one row with the box 190 pixels to the right; at (16, 40)
        /// the box sits at (206, 40).
        /// </summary>
        private TextBox AddField(string text, string name, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Font = new Font("Century Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label.ForeColor = Color.White;
            label.Location = new Point(x, y);
            label.Text = text;
            TextBox textBox = new TextBox();
            textBox.Location = new Point(x + 190, y);
            textBox.Name = name;
            textBox.Size = new Size(300, 20);
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            return textBox;
        }

        private DataGridView AddGrid(string name, int x, int y, int width, int height)
        {
            DataGridView grid = new DataGridView();
            grid.Location = new Point(x, y);
            grid.Name = name;
            grid.Size = new Size(width, height);
            // Each grid made here hides its nested columns again after every binding.
            grid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgv_DataBindingComplete);
            this.Controls.Add(grid);
            return grid;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.errorProviderConfigWebApi = new ErrorProvider(this.components);
            this.errorProviderConfigWebApi.ContainerControl = this;
            this.SuspendLayout();
            FormUtils.AddTitle(this, "Configuração do ConectorWebApi (appsettings.json)", 8);
            this.txtAllowedHosts = AddField("AllowedHosts:", "txtAllowedHosts", 16, 40);
            this.txtConnectionString = AddField("MongoDB Connection:", "txtConnectionString", 16, 66);
            this.txtDatabaseName = AddField("MongoDB Database:", "txtDatabaseName", 16, 92);
            this.txtNameFileLogMonitor = AddField("Arquivo de log:", "txtNameFileLogMonitor", 16, 118);
            this.txtAudience = AddField("Token Audience:", "txtAudience", 16, 170);
            this.txtIssuer = AddField("Token Issuer:", "txtIssuer", 16, 196);
            this.txtSeconds = AddField("Token Segundos:", "txtSeconds", 16, 222);
            this.txtSeconds.KeyPress += new KeyPressEventHandler(Class.Validation.Control_KeyPressInt);
            this.chkEnabledLog = new CheckBox();
            this.chkEnabledLog.AutoSize = true;
            this.chkEnabledLog.ForeColor = Color.White;
            this.chkEnabledLog.Location = new Point(206, 144);
            this.chkEnabledLog.Name = "chkEnabledLog";
            this.chkEnabledLog.Text = "Log ativo";
            this.Controls.Add(this.chkEnabledLog);
            this.dgvTokenConfigurations = AddGrid("dgvTokenConfigurations", 16, 252, 520, 260);
            FormUtils.AddTitle(this, "clientSettings.json", 548);
            this.txtApplicationName = AddField("ApplicationName:", "txtApplicationName", 548, 40);
            this.txtApplicationName.Width = 330;
            this.dgvSchedulers = AddGrid("dgvSchedulers", 552, 66, 520, 446);
            this.dgvSchedulers.AllowUserToAddRows = false;
            FormUtils.AddButton(this, "btnSalvar", "Salvar", 16, this.btnSalvar_Click);
            FormUtils.InitScreen(this, "frmConfigConectorWebApi");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
