using ConfigConectorWebApi.Class;
using ConfigConectorWebApi.Enums;
using ConfigConectorWebApi.Model.Conector;
using ConfigConectorWebApi.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ConfigConectorWebApi
{
    /// <summary>
    /// Lists the engines of the connector's settings.json. Adicionar and Editar open
    /// frmConfigConectorSub in the same panel; it changes the list in memory and reopens this
    /// screen with it, and Salvar writes the list to the file.
    /// </summary>
    public class frmConfigConector : Form
    {
        private Label label1;
        private DataGridView dgvEngines;
        private DataGridViewTextBoxColumn Empresa;
        private DataGridViewTextBoxColumn Revenda;
        private DataGridViewTextBoxColumn IntegrationType;
        private DataGridViewTextBoxColumn ConnectorName;
        private DataGridViewTextBoxColumn ApplicationName;
        private DataGridViewCheckBoxColumn Active;
        private Button btnAdicionar;
        private Button btnEditar;
        private Button btnSalvar;
        private IContainer components = null;

        private object _control;
        private EnginesModel _lstEngineContext;
        private EnumTypeConector _typeConector;

        /// <summary>
        /// Reads the engines from the file, the connector's settings.json.
        /// </summary>
        public frmConfigConector(Panel control)
            : this(control, FileUtil.ReadFileJson<EnginesModel>(PathSettings()), null)
        {
        }

        /// <summary>
        /// Shows the list as frmConfigConectorSub left it, with the changes not yet saved.
        /// </summary>
        public frmConfigConector(object control, EnginesModel lstEngineContext, EnumTypeConector? typeConector)
        {
            InitializeComponent();
            _control = control;
            _lstEngineContext = lstEngineContext;
            if (_lstEngineContext.Engines == null)
                _lstEngineContext.Engines = new List<EngineModel>();
            _typeConector = typeConector ?? EnumTypeConector.Apollo;
            foreach (EngineModel engine in _lstEngineContext.Engines)
            {
                int row = dgvEngines.Rows.Add(engine.Empresa, engine.Revenda, engine.IntegrationType, engine.ConnectorName, engine.ApplicationName, engine.Active);
                dgvEngines.Rows[row].Tag = engine;
            }
        }

        private static string PathSettings()
        {
            return FileUtil.GetPathFileSetting("PathConector", "settings.json");
        }

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConectorSub(_control, null, _lstEngineContext, EnumTypeAction.Insert, _typeConector), _control as Panel);
        }

        private void btnEditar_Click(object sender, EventArgs e)
        {
            if (dgvEngines.CurrentRow == null)
            {
                MessageBoxUtil.MessageBoxCreate("Por favor selecionar um item!", EnumMessageBox.Information, null);
                return;
            }
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConectorSub(_control, (EngineModel)dgvEngines.CurrentRow.Tag, _lstEngineContext, EnumTypeAction.Edit, _typeConector), _control as Panel);
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            FileUtil.WriteFileJson(_lstEngineContext, PathSettings());
            MessageBoxUtil.MessageBoxCreate("Configuração do conector salva com sucesso!!!!", EnumMessageBox.Information, null);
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
            Font font = new Font("Century Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1 = new Label();
            this.dgvEngines = new DataGridView();
            this.Empresa = new DataGridViewTextBoxColumn();
            this.Revenda = new DataGridViewTextBoxColumn();
            this.IntegrationType = new DataGridViewTextBoxColumn();
            this.ConnectorName = new DataGridViewTextBoxColumn();
            this.ApplicationName = new DataGridViewTextBoxColumn();
            this.Active = new DataGridViewCheckBoxColumn();
            this.btnAdicionar = new Button();
            this.btnEditar = new Button();
            this.btnSalvar = new Button();
            ((ISupportInitialize)(this.dgvEngines)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Century Gothic", 14.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Text = "Configuração do Conector";
            // 
            // dgvEngines
            // 
            this.dgvEngines.AllowUserToAddRows = false;
            this.dgvEngines.AllowUserToDeleteRows = false;
            this.dgvEngines.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvEngines.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvEngines.Columns.AddRange(new DataGridViewColumn[] { this.Empresa, this.Revenda, this.IntegrationType, this.ConnectorName, this.ApplicationName, this.Active });
            this.dgvEngines.Location = new Point(12, 40);
            this.dgvEngines.MultiSelect = false;
            this.dgvEngines.Name = "dgvEngines";
            this.dgvEngines.ReadOnly = true;
            this.dgvEngines.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvEngines.Size = new Size(1060, 470);
            this.dgvEngines.TabIndex = 0;
            this.Empresa.HeaderText = "Empresa";
            this.Empresa.Name = "Empresa";
            this.Revenda.HeaderText = "Revenda";
            this.Revenda.Name = "Revenda";
            this.IntegrationType.HeaderText = "Integration Type";
            this.IntegrationType.Name = "IntegrationType";
            this.ConnectorName.HeaderText = "Conector";
            this.ConnectorName.Name = "ConnectorName";
            this.ApplicationName.HeaderText = "Aplicação";
            this.ApplicationName.Name = "ApplicationName";
            this.Active.HeaderText = "Ativo";
            this.Active.Name = "Active";
            // 
            // btnAdicionar
            // 
            this.btnAdicionar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAdicionar.FlatStyle = FlatStyle.Flat;
            this.btnAdicionar.Font = font;
            this.btnAdicionar.ForeColor = Color.White;
            this.btnAdicionar.Location = new Point(12, 524);
            this.btnAdicionar.Name = "btnAdicionar";
            this.btnAdicionar.Size = new Size(100, 32);
            this.btnAdicionar.TabIndex = 1;
            this.btnAdicionar.Text = "Adicionar";
            this.btnAdicionar.Click += new EventHandler(this.btnAdicionar_Click);
            // 
            // btnEditar
            // 
            this.btnEditar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnEditar.FlatStyle = FlatStyle.Flat;
            this.btnEditar.Font = font;
            this.btnEditar.ForeColor = Color.White;
            this.btnEditar.Location = new Point(118, 524);
            this.btnEditar.Name = "btnEditar";
            this.btnEditar.Size = new Size(100, 32);
            this.btnEditar.TabIndex = 2;
            this.btnEditar.Text = "Editar";
            this.btnEditar.Click += new EventHandler(this.btnEditar_Click);
            // 
            // btnSalvar
            // 
            this.btnSalvar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSalvar.FlatStyle = FlatStyle.Flat;
            this.btnSalvar.Font = font;
            this.btnSalvar.ForeColor = Color.White;
            this.btnSalvar.Location = new Point(224, 524);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new Size(100, 32);
            this.btnSalvar.TabIndex = 3;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.Click += new EventHandler(this.btnSalvar_Click);
            // 
            // frmConfigConector
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(49, 66, 82);
            this.ClientSize = new Size(1084, 573);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvEngines);
            this.Controls.Add(this.btnAdicionar);
            this.Controls.Add(this.btnEditar);
            this.Controls.Add(this.btnSalvar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmConfigConector";
            this.Text = "frmConfigConector";
            ((ISupportInitialize)(this.dgvEngines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
