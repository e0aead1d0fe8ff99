/*
 * Lists the connector's engines and writes them back. One EnginesModel instance is passed between
 * this screen and frmConfigConectorSub through their constructors, together with the panel both
 * are shown in. Changes made on the sub screen reach this screen in that object, and the file is
 * written only when Salvar is pressed.
 */
using ConfigConectorWebApi.Class;
using ConfigConectorWebApi.Enums;
using ConfigConectorWebApi.Model.Conector;
using ConfigConectorWebApi.Utils;
using System;
using System.Collections.Generic;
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
        private DataGridView dgvEngines;

        /// <summary>
        /// The panel both screens live in, kept as object and cast back to Panel when the sub
        /// screen opens.
        /// </summary>
        private object _control;
        /// <summary>
        /// Passed by reference to frmConfigConectorSub, so the changes made there land in this same
        /// object.
        /// </summary>
        private EnginesModel _lstEngineContext;
        /// <summary>
        /// Handed on to the sub screen; a null in the constructor becomes Apollo.
        /// </summary>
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
            // A file without an Engines list gets an empty one, so the loop below and the sub
            // screen never meet null.
            if (_lstEngineContext.Engines == null)
                _lstEngineContext.Engines = new List<EngineModel>();
            _typeConector = typeConector ?? EnumTypeConector.Apollo;
            foreach (EngineModel engine in _lstEngineContext.Engines)
            {
                // Values go in column order as added in InitializeComponent: Empresa, Revenda,
                // Integration Type, Conector, Aplicação, Ativo.
                int row = dgvEngines.Rows.Add(engine.Empresa, engine.Revenda, engine.IntegrationType, engine.ConnectorName, engine.ApplicationName, engine.Active);
                // The row keeps the engine object itself, so Editar hands over that same instance
                // instead of rebuilding it from the cells.
                dgvEngines.Rows[row].Tag = engine;
            }
        }

        private static string PathSettings()
        {
            // The folder is looked up under the key PathConector; reading and writing both use
            // this path.
            return FileUtil.GetPathFileSetting("PathConector", "settings.json");
        }

        private void btnAdicionar_Click(object sender, EventArgs e)
        {
            // Insert passes no engine; the sub screen gets the list to add to and the panel to
            // come back to.
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConectorSub(_control, null, _lstEngineContext, EnumTypeAction.Insert, _typeConector), _control as Panel);
        }

        private void btnEditar_Click(object sender, EventArgs e)
        {
            // An empty grid has no current row, so the message is shown and nothing opens.
            if (dgvEngines.CurrentRow == null)
            {
                MessageBoxUtil.MessageBoxCreate("Por favor selecionar um item!", EnumMessageBox.Information, null);
                return;
            }
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConectorSub(_control, (EngineModel)dgvEngines.CurrentRow.Tag, _lstEngineContext, EnumTypeAction.Edit, _typeConector), _control as Panel);
        }

        private void btnSalvar_Click(object sender, EventArgs e)
        {
            // Writes the whole list, every change made on the sub screen since the file was read
            // included.
            FileUtil.WriteFileJson(_lstEngineContext, PathSettings());
            MessageBoxUtil.MessageBoxCreate("Configuração do conector salva com sucesso!!!!", EnumMessageBox.Information, null);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            FormUtils.AddTitle(this, "Configuração do Conector", 8);
            this.dgvEngines = new DataGridView();
            this.dgvEngines.AllowUserToAddRows = false;
            this.dgvEngines.AllowUserToDeleteRows = false;
            this.dgvEngines.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvEngines.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvEngines.Columns.Add("Empresa", "Empresa");
            this.dgvEngines.Columns.Add("Revenda", "Revenda");
            this.dgvEngines.Columns.Add("IntegrationType", "Integration Type");
            this.dgvEngines.Columns.Add("ConnectorName", "Conector");
            this.dgvEngines.Columns.Add("ApplicationName", "Aplicação");
            this.dgvEngines.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Active", HeaderText = "Ativo" });
            this.dgvEngines.Location = new Point(12, 40);
            this.dgvEngines.MultiSelect = false;
            this.dgvEngines.Name = "dgvEngines";
            this.dgvEngines.ReadOnly = true;
            this.dgvEngines.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvEngines.Size = new Size(1060, 470);
            this.Controls.Add(this.dgvEngines);
            FormUtils.AddButton(this, "btnAdicionar", "Adicionar", 12, this.btnAdicionar_Click);
            FormUtils.AddButton(this, "btnEditar", "Editar", 118, this.btnEditar_Click);
            FormUtils.AddButton(this, "btnSalvar", "Salvar", 224, this.btnSalvar_Click);
            FormUtils.InitScreen(this, "frmConfigConector");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
