/*
 * Edits one connector engine inside a host panel, filling the form either from an existing
 * EngineModel or, when none is given, from built-in defaults and the default schedule file. On
 * Load, the column lists are filled first. ConvertSchedule then builds the SchedulerSubGrid rows
 * shown in dgvSchedules, LoadControl copies the engine into the boxes, and LoadTreeView builds one
 * tree root per canonical model, each with an ApplicationIds group and a SourceApplicationIds
 * group. Picking an integration type changes the partner labels, the API path choices and which
 * schedule rows are active. Saving checks the boxes, then either adds a new EngineModel to the
 * shared EnginesModel or updates the matching one in place, rebuilding its schedulers from the
 * grid rows and the tree's id leaves. A successful save and every cancel end by showing a new
 * frmConfigConector in the host panel.
 */
using Extensions.TreeViewCollection;
using ConfigConectorWebApi.Class;
using ConfigConectorWebApi.Enums;
using ConfigConectorWebApi.Model.Conector;
using ConfigConectorWebApi.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;


namespace ConfigConectorWebApi
{
    public partial class frmConfigConectorSub : Form
    { 
        /// <summary>
        /// Builds the controls only and leaves every context field at its default, so the Load
        /// steps that test _engineLocal for null take their new-connector paths.
        /// </summary>
        public frmConfigConectorSub()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null engine makes the form start from defaults. typeAction picks between the insert
        /// and edit paths of btnSave_Click, and also decides whether ConvertSchedule falls back to
        /// the default schedule file. control is later cast to Panel to host the next form.
        /// </summary>
        public frmConfigConectorSub(object control, EngineModel engine, EnginesModel lstEngineContext, EnumTypeAction typeAction, EnumTypeConector typeConector)
        {
            InitializeComponent();
            _control = control;
            _engineLocal = engine;
            _lstEngineContext = lstEngineContext;
            _actionLocal = typeAction;
            _typeConector = typeConector;
        }

        #region PropertyAndVariable

        /// <summary>
        /// Host handed in by the caller. It is cast to Panel whenever the list form is shown again
        /// after a save or a cancel.
        /// </summary>
        private object _control { get; set; }

        /// <summary>
        /// Engine being edited, or null for a new one. In edit mode btnSave_Click finds the stored
        /// engine by this object's Empresa, Revenda and IntegrationType, so those must still hold
        /// the values they had when the form loaded.
        /// </summary>
        private EngineModel _engineLocal { get; set; }
        /// <summary>
        /// Shared collection. Insert adds to its Engines list, while edit and schedule delete
        /// change its engines in place. The same object is passed to each new frmConfigConector.
        /// </summary>
        private EnginesModel _lstEngineContext { get; set; }
        /// <summary>
        /// Rows bound to dgvSchedules. ConvertSchedule clears and refills this one instance, and
        /// the partner handlers flip Active on its items, so it must exist before the integration
        /// combo is first set.
        /// </summary>
        private List<SchedulerSubGrid> lstScheduleLocal { get; set; }
        /// <summary>
        /// Row the schedule delete acts on. It is set to the first row after each load and after
        /// each delete.
        /// </summary>
        private SchedulerSubGrid _scheduleSelect { get; set; }
        private EnumTypeAction _actionLocal { get; set; }
        private EnumTypeConector _typeConector { get; set; }


        /// <summary>
        /// Grid column names whose cells must not be left empty and whose editors get string key
        /// filtering; LoadControlString fills it.
        /// </summary>
        private List<string> lstControlString = new List<string>();
        /// <summary>
        /// Grid column names that are required like the string ones but whose editors get integer
        /// key filtering; LoadControlInt fills it.
        /// </summary>
        private List<string> lstControlInt = new List<string>();
        /// <summary>
        /// Same role for decimal columns. CellValidating and EditingControlShowing consult it
        /// alongside the other two lists.
        /// </summary>
        private List<string> lstControlDouble = new List<string>();

        /// <summary>
        /// Empty until the first node click. Both add handlers treat the empty value as nothing
        /// selected, and the delete handler treats it as not a leaf.
        /// </summary>
        private string selectNode = string.Empty;

        #endregion PropertyAndVariable

        #region AppEvents

        private void label12_Click(object sender, EventArgs e)
        {

        }

        private void adicionarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dgvSchedules.Rows.Add(new DataGridViewRow());
        }

        

        private void frmConfigConectorSub_Load(object sender, EventArgs e)
        {
            // The column lists are filled first because the grid's validation reads them. LoadGrid
            // must run before LoadControl: LoadControl sets comboBoxIntegrationType.SelectedIndex,
            // which raises SelectedValueChanged, and that handler walks lstScheduleLocal, which
            // stays null until ConvertSchedule creates it.
            LoadControlString();
            LoadControlInt();
            LoadGrid();
            LoadControl();
            // The tree is built last. Its roots must carry the same texts as the grid's
            // CanonicalModel values for btnSave_Click to find each row's ids.
            LoadTreeView();
        }

        /// <summary>
        /// With several cells selected, each cell's row is assigned in turn, so the row of the last
        /// entry in SelectedCells ends up as _scheduleSelect. DataBoundItem is the SchedulerSubGrid
        /// behind the row because the grid is bound to a list of them.
        /// </summary>
        private void dgvAppSettings_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int totalSelect = dgvSchedules.GetCellCount(DataGridViewElementStates.Selected);
            if (totalSelect > 0)
            {
                for (int i = 0; i < totalSelect; i++)
                {
                    int row = Convert.ToInt32(dgvSchedules.SelectedCells[i].RowIndex);
                    _scheduleSelect = (SchedulerSubGrid)dgvSchedules.Rows[row].DataBoundItem;
                }
            }
        }

        /// <summary>
        /// Copies the engine into the boxes, or writes new-connector values when there is no
        /// engine. In every path, setting comboBoxIntegrationType.SelectedIndex runs its change
        /// handler partway through this method. Whatever this method writes after that line wins
        /// over what the handler wrote, and the grid's Active flags are left as the handler set
        /// them for the partner.
        /// </summary>
        private void LoadControl()
        {
            if (_engineLocal != null)
            {
                txtEmpresa.Text = _engineLocal.Empresa.ToString();
                txtRevenda.Text = _engineLocal.Revenda.ToString();
                txtNomeDoConector.Text = _engineLocal.ConnectorName;
                txtNomeDaAplicação.Text = _engineLocal.ApplicationName;
                txtTipoDeServidor.Text = _engineLocal.ServerType;
                txtHostServer.Text = _engineLocal.Server;
                txtPortaServidor.Text = _engineLocal.ServerPort.ToString();
                txtNomeBancoDeDados.Text = _engineLocal.Database;
                txtUsuarioBancoDeDados.Text = _engineLocal.DatabaseUser;
                txtSenhaBancoDeDados.Text = _engineLocal.DatabasePassword;
                txtHttpRequestTimeOut.Text = _engineLocal.HttpRequestTimeOut.ToString();
                txtCommandTimeout.Text = _engineLocal.CommandTimeout.ToString();
                txtConnectionTimeout.Text = _engineLocal.ConnectionTimeout.ToString();
                txtDeliveryAttempts.Text = _engineLocal.DeliveryAttempts.ToString();
                txtVisibilityTimeout.Text = _engineLocal.VisibilityTimeout.ToString();
                txtApplicationId.Text = _engineLocal.ApplicationId.ToString();
                txtSourceApplicationId.Text = _engineLocal.SourceApplicationId.ToString();
                txtUsuárioMelbeVio.Text = _engineLocal.UserAPI.ToString();
                txtSenhaMelbeVio.Text = _engineLocal.PasswordAPI.ToString();
                txtMaxConnectionPoolSize.Text = _engineLocal.MaxConnectionPoolSize.ToString();
                txtTtlIndexesExpirationHours.Text = _engineLocal.TtlIndexesExpirationHours.ToString();
                chkActive.Checked = _engineLocal.Active;
                chkActiveServices.Checked = _engineLocal.RunServices;
                chkTrustedConnection.Checked = _engineLocal.TrustedConnection;
                txtVerifyJobTime.Text = _engineLocal.VerifyJobTime.ToString();
                txtVerifyCheckListJobTime.Text = _engineLocal.VerifyCheckListJobTime.ToString();
                txtStartConectorReapeterTime.Text = _engineLocal.StartConectorReapeterTime.ToString();
                // A stored IntegrationType is kept in lowercase with hyphens. It is turned back
                // into the enum name form before parsing.
                if (_engineLocal.IntegrationType != null)
                {
                    // Worked example: "e-pecas" becomes "E-PECAS" and then "E_PECAS"; Enum.Parse
                    // returns the member, and its integer minus 1 is the combo index. The code
                    // therefore assumes the enum values run from 1 in the order of the combo
                    // items. A name that is not in the enum makes Enum.Parse throw. Setting the
                    // index runs the combo handler at once, which also resets the rows' Active
                    // flags.
                    comboBoxIntegrationType.SelectedIndex = Convert.ToInt32(Enum.Parse(typeof(EnumTypeParceiros), _engineLocal.IntegrationType.ToUpper().Replace('-','_').Replace('Ç','C'))) - 1;
                    // Parses the same text again and passes the member's name through
                    // GetTypeParceirosByString, which gives back the same member for the four
                    // combo names.
                    EnumTypeParceiros enumParceiro = GetTypeParceirosByString((Enum.Parse(typeof(EnumTypeParceiros), _engineLocal.IntegrationType.ToUpper().Replace('-', '_').Replace('Ç', 'C'))).ToString());
                    // Labels are set again after the handler ran, so they match the stored partner
                    // even for the fourth combo item, which the handler's switch does not cover.
                    lblBarramento.Text = GetTextoBarramento(enumParceiro);
                    lblUsuarioParceiros.Text = GetTextoUsuario(enumParceiro);
                    lblSenhaParceiros.Text = GetTextoSenha(enumParceiro);

                    //Preenchendo combobox de apis 
                    ListApisModel lstAPIs1 = new ListApisModel();
                    // Binding a newly built model's list first drops the previous partner's
                    // entries before the default file is read.
                    cboApis.DataSource = lstAPIs1.Apis;
                    //Preenchendo combobox de apis 
                    ListApisModel lstAPIs = FileUtil.ReadFileApisDefault("\\DefaultJson\\Apis\\DefaultAPIs.json");
                    // Entries come from the default APIs file and are kept only if their
                    // IntegrationType, upper-cased, equals the selected combo text; for example,
                    // an entry marked "e_pecas" is kept for the second item. The block is skipped
                    // when the file yields no entries or no item is selected.
                    if (lstAPIs.Apis.Count > 0 && comboBoxIntegrationType.SelectedItem != null)
                    {
                        lstAPIs.Apis = lstAPIs.Apis.Where(c => c.IntegrationType.ToUpper() == comboBoxIntegrationType.SelectedItem.ToString().ToUpper().Replace('-','_').Replace('Ç','C')).ToList();
                        cboApis.DataSource = lstAPIs.Apis;
                        // Name is shown and Path is the value, so assigning SelectedValue below
                        // selects the entry whose Path equals the text box.
                        cboApis.DisplayMember = "Name";
                        cboApis.ValueMember = "Path";
                        cboApis.Refresh();
                        // A stored path wins over the partner's default base address. Assigning
                        // SelectedValue afterwards raises cboApis_SelectedValueChanged, which
                        // writes the matched entry's Path back into the box.
                        txtPathAPI.Text = string.IsNullOrWhiteSpace(_engineLocal.PathAPI) ? GetUrlApi(enumParceiro) : _engineLocal.PathAPI;
                        cboApis.SelectedValue = txtPathAPI.Text;
                    }
                }
                else
                {
                    // An engine without IntegrationType is shown as the default partner at index
                    // 2, the third combo item. Setting that index also runs the combo handler.
                    txtPathAPI.Text = GetUrlApi(EnumTypeParceiros.LINXECOMMERCE);
                    comboBoxIntegrationType.SelectedIndex = 2;
                    lblBarramento.Text = GetTextoBarramento(EnumTypeParceiros.LINXECOMMERCE);
                    lblUsuarioParceiros.Text = GetTextoUsuario(EnumTypeParceiros.LINXECOMMERCE); 
                    lblSenhaParceiros.Text = GetTextoSenha(EnumTypeParceiros.LINXECOMMERCE);

                }
            }
            else
            {
                // No engine: starting values for a new connector. Empresa and Revenda are left
                // empty so btnSave_Click flags them until the user types values above zero.
                txtEmpresa.Text = "";
                txtRevenda.Text = "";
                txtNomeDoConector.Text = "Apollo";
                txtNomeDaAplicação.Text = "ConectorApollo";
                txtTipoDeServidor.Text = "Mongo";
                txtHostServer.Text = "localhost";
                txtPortaServidor.Text = "27017";
                txtNomeBancoDeDados.Text = "BeltaroIntegrationApollo1_1";
                txtUsuarioBancoDeDados.Text = "";
                txtSenhaBancoDeDados.Text = "";
                txtHttpRequestTimeOut.Text = "240";
                txtCommandTimeout.Text = "60";
                txtConnectionTimeout.Text = "60";
                txtDeliveryAttempts.Text = "3";
                txtVisibilityTimeout.Text = "300";
                txtApplicationId.Text = "";
                txtSourceApplicationId.Text = "";
                txtUsuárioMelbeVio.Text = "";
                txtSenhaMelbeVio.Text = "";
                txtMaxConnectionPoolSize.Text = "100";
                txtTtlIndexesExpirationHours.Text = "168";
                chkActive.Checked = true;
                chkActiveServices.Checked = true;
                chkTrustedConnection.Checked = false;
                // Index 2 raises the combo handler, which activates the default partner's
                // canonical rows among those ConvertSchedule read from the default schedule file.
                comboBoxIntegrationType.SelectedIndex = 2;
                txtPathAPI.Text = GetUrlApi(EnumTypeParceiros.LINXECOMMERCE);
                lblBarramento.Text = GetTextoBarramento(EnumTypeParceiros.LINXECOMMERCE);
                lblUsuarioParceiros.Text = GetTextoUsuario(EnumTypeParceiros.LINXECOMMERCE);
                lblSenhaParceiros.Text = GetTextoSenha(EnumTypeParceiros.LINXECOMMERCE);
                txtVerifyJobTime.Text = "30";
                txtVerifyCheckListJobTime.Text = "10";
                txtStartConectorReapeterTime.Text = "60";
            }
        }

        /// <summary>
        /// Builds one root per scheduler, with Name and Text both set to its CanonicalModel. Each
        /// root holds an ApplicationIds group and a SourceApplicationIds group, and each group has
        /// one leaf per stored id. Name equals Text on every node, so Nodes.Find by name and
        /// FullPath by text reach the same node.
        /// </summary>
        private void LoadTreeView()
        {
            if (_engineLocal != null)
            {
                _engineLocal.Plugin.Schedulers.ForEach(item =>
                {
                    var newtree = new TreeNode()
                    {
                        Name = item.CanonicalModel,
                        Text = item.CanonicalModel
                    };
                    treeView1.Nodes.Add(newtree);

                    var rootNodeChildApp = new TreeNode()
                    {
                        Name = "ApplicationIds",
                        Text = "ApplicationIds"
                    };
                    newtree.Nodes.Add(rootNodeChildApp);
                    // A null or empty id list still gets its group node, so the add handlers
                    // always find a group to attach new ids to.
                    if (item.ApplicationIds != null && item.ApplicationIds.Count > 0)
                    {
                        item.ApplicationIds.ForEach(ItemApp =>
                        {
                            rootNodeChildApp.Nodes.Add(new TreeNode()
                            {
                                Name = ItemApp.ApplicationId,
                                Text = ItemApp.ApplicationId
                            });

                        });
                    }
                    var rootNodeChildSource = new TreeNode()
                    {
                        Name = "SourceApplicationIds",
                        Text = "SourceApplicationIds"
                    };
                    newtree.Nodes.Add(rootNodeChildSource);

                    if (item.SourceApplicationIds != null && item.SourceApplicationIds.Count > 0)
                    {
                        item.SourceApplicationIds.ForEach(ItemApp =>
                        {
                            rootNodeChildSource.Nodes.Add(new TreeNode()
                            {
                                Name = ItemApp.SourceApplicationId,
                                Text = ItemApp.SourceApplicationId
                            });

                        });
                    }

                });
            }
            else
            {
                // Without an engine, the roots come from the default partner's schedule file and
                // both groups start empty.
                ListSchedulerConectorModel lstSchedule = FileUtil.ReadFileScheduleDefault(MethodUtil.GetPathDefaultJsonScheduleByParceiros(EnumTypeParceiros.LINXECOMMERCE));
                lstSchedule.Schedulers.ForEach(item =>
                {
                    var newtree = new TreeNode()
                    {
                        Name = item.CanonicalModel,
                        Text = item.CanonicalModel
                    };
                    treeView1.Nodes.Add(newtree);

                    var rootNodeChildApp = new TreeNode()
                    {
                        Name = "ApplicationIds",
                        Text = "ApplicationIds"
                    };
                    newtree.Nodes.Add(rootNodeChildApp);
                    var rootNodeChildSource = new TreeNode()
                    {
                        Name = "SourceApplicationIds",
                        Text = "SourceApplicationIds"
                    };
                    newtree.Nodes.Add(rootNodeChildSource);

                });
            }

        }

        /// <summary>
        /// Builds the rows from the engine, or from the defaults, and binds them. Clearing the
        /// selection first keeps an old selection from pointing into the replaced list.
        /// </summary>
        private void LoadGrid()
        {
            ConvertSchedule();
            dgvSchedules.ClearSelection();
            dgvSchedules.DataSource = lstScheduleLocal;
            dgvSchedules.Refresh();
            // The first row is preselected so the schedule delete has a target before any click.
            if (dgvSchedules.Rows.Count > 0)
                _scheduleSelect = (SchedulerSubGrid)dgvSchedules.Rows[0].DataBoundItem;

        }

        /// <summary>
        /// Heading for the bus credentials panel. The two e-commerce members share one text, and
        /// None or any other value falls back to that same text.
        /// </summary>
        private string GetTextoBarramento(EnumTypeParceiros typeParceiro)
        {
            string txt = string.Empty;
            switch (typeParceiro)
            {
                case EnumTypeParceiros.LINXECOMMERCE:
                case EnumTypeParceiros.LINXECOMMERCEOMNI:
                    txt = "Beltaro Ecommerce (Barramento)";
                    break;
                case EnumTypeParceiros.ALEPH:
                    txt = "Aleph (Barramento)";
                    break;
                case EnumTypeParceiros.E_PECAS:
                    txt = "E-Peças (Barramento)";
                    break;
                default:
                    txt = "Beltaro Ecommerce (Barramento)";
                    break;
            }

            return txt;
        }

        /// <summary>
        /// Label for the bus user box, grouped the same way as GetTextoBarramento, with the same
        /// fallback.
        /// </summary>
        private string GetTextoUsuario(EnumTypeParceiros typeParceiro)
        {
            string txt = string.Empty;
            switch (typeParceiro)
            {
                case EnumTypeParceiros.LINXECOMMERCE:
                case EnumTypeParceiros.LINXECOMMERCEOMNI:
                    txt = "Usuário Beltaro Ecommerce:";
                    break;
                case EnumTypeParceiros.ALEPH:
                    txt = "Usuário Aleph";
                    break;
                case EnumTypeParceiros.E_PECAS:
                    txt = "Usuário E-Peças";
                    break;
                default:
                    txt = "Usuário Beltaro Ecommerce:";
                    break;
            }

            return txt;
        }
        
        /// <summary>
        /// Default base address of the partner's API. It is written into txtPathAPI when there is
        /// no stored path or when the integration type changes. The two e-commerce members share
        /// one address, and unmatched values fall back to it.
        /// </summary>
        private string GetUrlApi(EnumTypeParceiros typeParceiro)
        {
            string txt = string.Empty;
            switch (typeParceiro)
            {
                case EnumTypeParceiros.LINXECOMMERCE:
                case EnumTypeParceiros.LINXECOMMERCEOMNI:
                    txt = "https://api.bus.example/v1";
                    break;
                case EnumTypeParceiros.ALEPH:
                    txt = "https://crm.partner-a.example/v2/bus";
                    break;
                case EnumTypeParceiros.E_PECAS:
                    txt = "https://gateway.partner-b.example/dev";
                    break;
                default:
                    txt = "https://api.bus.example/v1";
                    break;
            }

            return txt;
        }

        

        /// <summary>
        /// Label for the bus password box, grouped the same way as the user label.
        /// </summary>
        private string GetTextoSenha(EnumTypeParceiros typeParceiro)
        {
            string txt = string.Empty;
            switch (typeParceiro)
            {
                case EnumTypeParceiros.LINXECOMMERCE:
                case EnumTypeParceiros.LINXECOMMERCEOMNI:
                    txt = "Senha Beltaro Ecommerce:";
                    break;
                case EnumTypeParceiros.ALEPH:
                    txt = "Senha Aleph";
                    break;
                case EnumTypeParceiros.E_PECAS:
                    txt = "Senha E-Peças";
                    break;
                default:
                    txt = "Senha Beltaro Ecommerce:";
                    break;
            }

            return txt;
        }

        /// <summary>
        /// Case-insensitive map from an enum name, as given by Enum.ToString, to its member.
        /// Hyphenated stored forms must be normalised first: "e-pecas" upper-cases to "E-PECAS" and
        /// falls to None.
        /// </summary>
        private EnumTypeParceiros GetTypeParceirosByString(string typeParceiro)
        {
            switch (typeParceiro.ToUpper())
            {
                case "LINXECOMMERCE":
                    return EnumTypeParceiros.LINXECOMMERCE;
                case "LINXECOMMERCEOMNI":
                    return EnumTypeParceiros.LINXECOMMERCEOMNI;
                case "ALEPH":
                    return EnumTypeParceiros.ALEPH;
                case "E_PECAS":
                    return EnumTypeParceiros.E_PECAS;
                default:
                    return EnumTypeParceiros.None;
            }
        }

        /// <summary>
        /// Names must equal the grid's column names. For generated columns these are the
        /// SchedulerSubGrid property names. Clear keeps a repeated call from adding duplicates.
        /// </summary>
        public void LoadControlString()
        {
            lstControlString.Clear();
            lstControlString.Add("CanonicalModel");
            lstControlString.Add("Runner");
            lstControlString.Add("StartAt");
            lstControlString.Add("EndAt");
            lstControlString.Add("KeyJson");
        }

        /// <summary>
        /// Same rule as the string list. Cells of these columns get integer key filtering and must
        /// not be left empty.
        /// </summary>
        public void LoadControlInt()
        {
            lstControlInt.Clear();
            lstControlInt.Add("RequestRecords");
            lstControlInt.Add("TotalRecordsToDelivery");
            lstControlInt.Add("Threads");
            lstControlInt.Add("IntervalToRunIn");
            lstControlInt.Add("IntervalToRunOut");
            lstControlInt.Add("IntervalToRunDelivery");
            lstControlInt.Add("DeliveryAttempts");
            lstControlInt.Add("DeliveryRepeatTime");
            lstControlInt.Add("LimitRegisterSend");
        }
        #endregion AppEvents

        #region FormEvents

        /// <summary>
        /// Leaves the form without saving, and always ends by showing the list form in the host
        /// panel.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // The cast yields the list that was bound either by LoadGrid or by the add-row
            // handler.
            var lstSchedule = dgvSchedules.DataSource as List<SchedulerSubGrid>;
            // If the last row has all five string columns filled, the form is simply replaced.
            if (lstSchedule.Count > 0 && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].CanonicalModel) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].Runner) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].StartAt) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].EndAt) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].KeyJson))
            {
                FormUtils.AbrirFormChildrenbyPanel(new frmConfigConector(_control, _lstEngineContext, null), _control as Panel);
            }
            else
            {
                if (lstSchedule.Count > 0)
                {
                    // These five are the string columns that dgvSchedules_CellValidating requires,
                    // so with a placeholder in each, the last row passes that check. The list is
                    // not copied into any engine here.
                    lstSchedule[lstSchedule.Count - 1].CanonicalModel = "t";
                    lstSchedule[lstSchedule.Count - 1].Runner = "t";
                    lstSchedule[lstSchedule.Count - 1].StartAt = "t";
                    lstSchedule[lstSchedule.Count - 1].EndAt = "t";
                    lstSchedule[lstSchedule.Count - 1].KeyJson = "t";
                    dgvSchedules.DataSource = lstSchedule;
                    dgvSchedules.Refresh();
                }
                FormUtils.AbrirFormChildrenbyPanel(new frmConfigConector(_control, _lstEngineContext, null), _control as Panel);
            }


        }

        /// <summary>
        /// Each required box is checked through Class.Validation with errorProviderConfigWebApi,
        /// and the scan below reads that provider's messages back. Afterwards a new key in insert
        /// mode adds an engine, an edit updates the stored one in place, and an insert with a taken
        /// key only shows a message.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtEmpresa);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtRevenda);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtNomeDaAplicação);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtNomeDoConector);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtConnectionTimeout);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtCommandTimeout);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtHttpRequestTimeOut);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtDeliveryAttempts);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtVisibilityTimeout);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtTipoDeServidor);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtHostServer);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtPortaServidor);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtNomeBancoDeDados);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtMaxConnectionPoolSize);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtTtlIndexesExpirationHours);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtUsuarioBancoDeDados);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtSenhaBancoDeDados);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtApplicationId);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtSourceApplicationId);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtPathAPI);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtUsuárioMelbeVio);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtSenhaMelbeVio);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtVerifyJobTime);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtVerifyCheckListJobTime);
            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, txtStartConectorReapeterTime);



            // Zero is rejected separately because "0" is not empty. For example, the designer's
            // starting text "0" passes the required check but gets this error.
            if (txtEmpresa.Text.Length == 0 || Convert.ToInt32(txtEmpresa.Text) == 0)
                errorProviderConfigWebApi.SetError(txtEmpresa, "Por favor informar uma empresa maior que Zero!!!!");

            if (txtRevenda.Text.Length == 0 || Convert.ToInt32(txtRevenda.Text) == 0)
                errorProviderConfigWebApi.SetError(txtRevenda, "Por favor informar uma revenda maior que Zero!!!!");


            // Only the form's children and their children are scanned, that is, the text boxes
            // placed directly on panel2. Boxes on panel3 and panel4 sit one level deeper. The
            // first error found is shown and the save stops. A copy of each list is walked, since
            // GetError may add the provider's icon control to it.
            foreach (Control item in this.Controls)
            {
                foreach (Control ctr in item.Controls.Cast<Control>().ToList())
                {
                    if (errorProviderConfigWebApi.GetError(ctr) != "" && ctr.GetType() == typeof(TextBox))
                    {
                        MessageBoxUtil.MessageBoxCreate(errorProviderConfigWebApi.GetError(ctr), EnumMessageBox.Warning, null);
                        return;
                    }
                }
            }

            // Engines are keyed by Empresa, Revenda and IntegrationType, and the type is stored in
            // lowercase with hyphens. For example, item E_PECAS with Empresa 1 and Revenda 2
            // matches an engine holding 1, 2 and "e-pecas".
            var engine = _lstEngineContext.Engines.Where(c => c.Empresa == Convert.ToInt32(txtEmpresa.Text) && c.Revenda == Convert.ToInt32(txtRevenda.Text) && c.IntegrationType == comboBoxIntegrationType.SelectedItem.ToString().ToLower().Replace("_", "-")).Any();

            // A new key in insert mode creates an engine. An existing key in insert mode goes to
            // the else branch, and so does every edit.
            if (engine == false && _actionLocal == EnumTypeAction.Insert)
            {
                var engine1 = new EngineModel();
                engine1.Empresa = Convert.ToInt32(txtEmpresa.Text);
                engine1.Revenda = Convert.ToInt32(txtRevenda.Text);

                engine1.ApplicationName = txtNomeDaAplicação.Text;
                engine1.ConnectorName = txtNomeDoConector.Text;

                engine1.ConnectionTimeout = Convert.ToInt32(txtConnectionTimeout.Text);
                engine1.CommandTimeout = Convert.ToInt32(txtCommandTimeout.Text);
                engine1.HttpRequestTimeOut = Convert.ToInt32(txtHttpRequestTimeOut.Text);
                engine1.DeliveryAttempts = Convert.ToInt32(txtDeliveryAttempts.Text);
                engine1.VisibilityTimeout = Convert.ToInt32(txtVisibilityTimeout.Text);

                engine1.ServerType = txtTipoDeServidor.Text;
                engine1.Server = txtHostServer.Text;
                engine1.ServerPort = Convert.ToInt32(txtPortaServidor.Text);
                engine1.Database = txtNomeBancoDeDados.Text;
                engine1.DatabaseUser = txtUsuarioBancoDeDados.Text;
                engine1.DatabasePassword = txtSenhaBancoDeDados.Text;
                engine1.MaxConnectionPoolSize = Convert.ToInt32(txtMaxConnectionPoolSize.Text);
                engine1.TtlIndexesExpirationHours = Convert.ToInt32(txtTtlIndexesExpirationHours.Text);
                engine1.ApplicationId = txtApplicationId.Text;
                engine1.SourceApplicationId = txtSourceApplicationId.Text;
                engine1.PathAPI = txtPathAPI.Text;
                engine1.UserAPI = txtUsuárioMelbeVio.Text;
                engine1.PasswordAPI = txtSenhaMelbeVio.Text;

                engine1.Active = chkActive.Checked;
                engine1.RunServices = chkActiveServices.Checked;
                engine1.TrustedConnection = chkTrustedConnection.Checked;
                engine1.IntegrationType = comboBoxIntegrationType.SelectedItem.ToString().ToLower().Replace("_", "-");

                engine1.VerifyJobTime = Convert.ToInt32(txtVerifyJobTime.Text);
                engine1.VerifyCheckListJobTime = Convert.ToInt32(txtVerifyCheckListJobTime.Text);
                // Logging settings have no boxes on this form and are set to the same fixed values
                // on every save.
                engine1.ActiveProcessLog = false;
                engine1.ActiveBeltaroIntegrationLogErro = false;
                engine1.ActiveDeleteFileLogging = true;
                engine1.DayNotDeleteFileLogging = 30;
                engine1.PathDeleteFileLogging = @"C:\MelbeVio\Conectores\ConectorEcommerce\Logging";

                engine1.StartConectorReapeterTime = Convert.ToInt32(txtStartConectorReapeterTime.Text);

                // Schedulers are rebuilt from the grid rows, not from _engineLocal. With no rows,
                // Schedulers is left as the new plugin model sets it.
                engine1.Plugin = new PluginConectorModel();
                if (dgvSchedules.Rows.Count > 0)
                {
                    engine1.Plugin.Schedulers = new List<SchedulerConectorModel>();
                    for (int i = 0; i < dgvSchedules.Rows.Count; i++)
                    {
                        // Each row's ids come from the tree group under the root whose text equals
                        // the row's CanonicalModel. A row with no matching root gets empty lists.
                        SchedulerSubGrid item = dgvSchedules.Rows[i].DataBoundItem as SchedulerSubGrid;
                        var lstApps = GetTreeNodesApplicationIdByList(item.CanonicalModel + @"\ApplicationIds");
                        var lstSources = GetTreeNodesSourceApplicationIdByList(item.CanonicalModel + @"\SourceApplicationIds");
                        engine1.Plugin.Schedulers.Add(new SchedulerConectorModel()
                        {
                            Active = item.Active,
                            CanonicalModel = item.CanonicalModel,
                            CanonicalModelVersion = item.CanonicalModelVersion,
                            Runner = item.Runner,
                            StartAt = item.StartAt,
                            EndAt = item.EndAt,
                            IntervalToRun = new IntervalToRunModel()
                            {
                                In = item.IntervalToRunIn,
                                Out = item.IntervalToRunOut,
                                Delivery = item.IntervalToRunDelivery
                            },
                            KeyJson = item.KeyJson,
                            RequestRecords = item.RequestRecords,
                            Services = new ServicesModel()
                            {
                                Feedback = item.ServicesFeedback,
                                Inbound = item.ServicesInbound,
                                Outbound = item.ServicesOutbound,
                                Tracking = item.ServicesTracking
                            },
                            Threads = item.Threads,
                            TotalRecordsToDelivery = item.TotalRecordsToDelivery,
                            ExecutionSequence = item.ExecutionSequence,
                            FullLoading = item.FullLoading,
                            DeliveryAttempts = item.DeliveryAttempts,
                            DeliveryRepeatTime = item.DeliveryRepeatTime,
                            LimitRegisterSend = item.LimitRegisterSend,
                            ApplicationIds = lstApps,
                            SourceApplicationIds = lstSources

                        });
                    }
                }
                // The engine joins the shared collection, and the list form is shown again with
                // that collection.
                _lstEngineContext.Engines.Add(engine1);
                MessageBoxUtil.MessageBoxCreate($"Empresa: {engine1.Empresa} , Revenda: {engine1.Revenda} e Parceiro: {engine1.IntegrationType} salvo com sucesso!!!!", EnumMessageBox.Information, null);
                FormUtils.AbrirFormChildrenbyPanel(new frmConfigConector(_control, _lstEngineContext, null), _control as Panel);

            }
            else
            {
                if (_actionLocal == EnumTypeAction.Edit)
                {

                    // The question names the key as loaded, not the key now typed in the boxes.
                    var dialog = MessageBoxUtil.MessageBoxCreate($"Empresa : {_engineLocal.Empresa}, Revenda: {_engineLocal.Revenda} e Parceiro: {_engineLocal.IntegrationType} já foi incluído anteriormente. Gostaria atualizar os dados?", EnumMessageBox.Question, null);
                    if (_engineLocal != null && dialog == DialogResult.Yes)
                    {
                        // engine1 is whichever engine already owns the key now typed, if any.
                        var engine1 = _lstEngineContext.Engines.Where(c => c.Empresa == Convert.ToInt32(txtEmpresa.Text) && c.Revenda == Convert.ToInt32(txtRevenda.Text) && c.IntegrationType == comboBoxIntegrationType.SelectedItem.ToString().ToLower().Replace("_", "-")).FirstOrDefault();

                        // The update goes ahead when the typed key is free or is the edited
                        // engine's own key. For example, changing Revenda from 1 to 2 proceeds if
                        // no engine has Revenda 2 for that Empresa and type, and stops with a
                        // message if one does.
                        if ((_engineLocal.Empresa == 0 && _engineLocal.Revenda == 0 && engine1 == null) || (_engineLocal.Empresa == Convert.ToInt32(txtEmpresa.Text) && _engineLocal.Revenda == Convert.ToInt32(txtRevenda.Text) && _engineLocal.IntegrationType == comboBoxIntegrationType.SelectedItem.ToString().ToLower().Replace("_", "-")) || engine1 == null)
                        {
                            // The stored engine is found by the key it had when loaded and changed
                            // in place, so the same object stays in the collection under its new
                            // key.
                            var engine2 = _lstEngineContext.Engines.Where(c => c.Empresa == Convert.ToInt32(_engineLocal.Empresa) && c.Revenda == Convert.ToInt32(_engineLocal.Revenda) && c.IntegrationType == _engineLocal.IntegrationType).FirstOrDefault();

                            engine2.Empresa = Convert.ToInt32(txtEmpresa.Text);
                            engine2.Revenda = Convert.ToInt32(txtRevenda.Text);

                            engine2.ApplicationName = txtNomeDaAplicação.Text;
                            engine2.ConnectorName = txtNomeDoConector.Text;

                            engine2.ConnectionTimeout = Convert.ToInt32(txtConnectionTimeout.Text);
                            engine2.CommandTimeout = Convert.ToInt32(txtCommandTimeout.Text);
                            engine2.HttpRequestTimeOut = Convert.ToInt32(txtHttpRequestTimeOut.Text);
                            engine2.DeliveryAttempts = Convert.ToInt32(txtDeliveryAttempts.Text);
                            engine2.VisibilityTimeout = Convert.ToInt32(txtVisibilityTimeout.Text);

                            engine2.ServerType = txtTipoDeServidor.Text;
                            engine2.Server = txtHostServer.Text;
                            engine2.ServerPort = Convert.ToInt32(txtPortaServidor.Text);
                            engine2.Database = txtNomeBancoDeDados.Text;
                            engine2.DatabaseUser = txtUsuarioBancoDeDados.Text;
                            engine2.DatabasePassword = txtSenhaBancoDeDados.Text;
                            engine2.MaxConnectionPoolSize = Convert.ToInt32(txtMaxConnectionPoolSize.Text);
                            engine2.TtlIndexesExpirationHours = Convert.ToInt32(txtTtlIndexesExpirationHours.Text);
                            engine2.ApplicationId = txtApplicationId.Text;
                            engine2.SourceApplicationId = txtSourceApplicationId.Text;
                            engine2.PathAPI = txtPathAPI.Text;
                            engine2.UserAPI = txtUsuárioMelbeVio.Text;
                            engine2.PasswordAPI = txtSenhaMelbeVio.Text;

                            engine2.Active = chkActive.Checked;
                            engine2.RunServices = chkActiveServices.Checked;
                            engine2.TrustedConnection = chkTrustedConnection.Checked;
                            engine2.IntegrationType = comboBoxIntegrationType.SelectedItem.ToString().ToLower().Replace("_", "-");

                            engine2.VerifyJobTime = Convert.ToInt32(txtVerifyJobTime.Text);
                            engine2.VerifyCheckListJobTime = Convert.ToInt32(txtVerifyCheckListJobTime.Text);
                            engine2.StartConectorReapeterTime = Convert.ToInt32(txtStartConectorReapeterTime.Text);
                            engine2.ActiveProcessLog = false;
                            engine2.ActiveBeltaroIntegrationLogErro = false;
                            engine2.ActiveDeleteFileLogging = true;
                            engine2.DayNotDeleteFileLogging = 30;
                            engine2.PathDeleteFileLogging = @"C:\MelbeVio\Conectores\ConectorEcommerce\Logging";

                            // The previous schedulers are replaced by the grid rows, with their
                            // ids read again from the tree.
                            engine2.Plugin = new PluginConectorModel();
                            if (dgvSchedules.Rows.Count > 0)
                            {
                                engine2.Plugin.Schedulers = new List<SchedulerConectorModel>();
                                for (int i = 0; i < dgvSchedules.Rows.Count; i++)
                                {
                                    SchedulerSubGrid item = dgvSchedules.Rows[i].DataBoundItem as SchedulerSubGrid;
                                    var lstApps = GetTreeNodesApplicationIdByList(item.CanonicalModel + @"\ApplicationIds");
                                    var lstSources = GetTreeNodesSourceApplicationIdByList(item.CanonicalModel + @"\SourceApplicationIds");
                                    engine2.Plugin.Schedulers.Add(new SchedulerConectorModel()
                                    {
                                        Active = item.Active,
                                        CanonicalModel = item.CanonicalModel,
                                        CanonicalModelVersion = item.CanonicalModelVersion,
                                        Runner = item.Runner,
                                        StartAt = item.StartAt,
                                        EndAt = item.EndAt,
                                        IntervalToRun = new IntervalToRunModel()
                                        {
                                            In = item.IntervalToRunIn,
                                            Out = item.IntervalToRunOut,
                                            Delivery = item.IntervalToRunDelivery
                                        },
                                        KeyJson = item.KeyJson,
                                        RequestRecords = item.RequestRecords,
                                        Services = new ServicesModel()
                                        {
                                            Feedback = item.ServicesFeedback,
                                            Inbound = item.ServicesInbound,
                                            Outbound = item.ServicesOutbound,
                                            Tracking = item.ServicesTracking
                                        },
                                        Threads = item.Threads,
                                        TotalRecordsToDelivery = item.TotalRecordsToDelivery,
                                        ExecutionSequence = item.ExecutionSequence,
                                        FullLoading = item.FullLoading,
                                        DeliveryAttempts = item.DeliveryAttempts,
                                        DeliveryRepeatTime = item.DeliveryRepeatTime,
                                        LimitRegisterSend = item.LimitRegisterSend,
                                        ApplicationIds = lstApps,
                                        SourceApplicationIds = lstSources

                                    });
                                }
                            }
                            // This path shows no success message and returns straight to the list
                            // form.
                            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConector(_control, _lstEngineContext, null), _control as Panel);

                        }
                        else
                        {
                            MessageBoxUtil.MessageBoxCreate("Por favor informar outra Empresa: " + txtEmpresa.Text + " e Revenda: " + txtRevenda.Text + " para este Parceiro: " + _engineLocal.IntegrationType + " para poder salvar!!!!", EnumMessageBox.Information, null);
                        }


                    }

                }
                else
                {
                    // Reached only by an insert whose key already exists.
                    MessageBoxUtil.MessageBoxCreate("Por favor informar outra Empresa: " + txtEmpresa.Text + " e Revenda: " + txtRevenda.Text + " para este Parceiro: " + comboBoxIntegrationType.SelectedItem + " para poder salvar!!!!", EnumMessageBox.Information, null);

                }


            }
        }

        #endregion FormEvents

        /// <summary>
        /// Adds one blank schedule row.
        /// </summary>
        private void adicionarToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (dgvSchedules.Rows.Count == 0)
            {
                // An empty grid gets a new list holding one blank row. This list is a different
                // object from lstScheduleLocal.
                List<SchedulerSubGrid> lstSchedule = new List<SchedulerSubGrid>();
                lstSchedule.Add(new SchedulerSubGrid());
                dgvSchedules.DataSource = lstSchedule;
                dgvSchedules.Refresh();
            }
            else
            {
                var lstSchedule = dgvSchedules.DataSource as List<SchedulerSubGrid>;
                // A new row is allowed only after the last row has all five required string
                // columns filled.
                if (lstSchedule.Count > 0 && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].CanonicalModel) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].Runner) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].StartAt) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].EndAt) && !string.IsNullOrWhiteSpace(lstSchedule[lstSchedule.Count - 1].KeyJson))
                {
                    DataGridViewUtil.ClearGrid(dgvSchedules);
                    // A List raises no change notifications, so the grid is rebound to show the
                    // added item.
                    lstSchedule.Add(new SchedulerSubGrid());
                    dgvSchedules.DataSource = lstSchedule;
                    dgvSchedules.Refresh();
                }
                else
                {
                    MessageBoxUtil.MessageBoxCreate("Antes de adicionar novo registro, por favor preencher todos campos no último registro adicionado!!!!", EnumMessageBox.Information, null);
                }
            }
        }

        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Deletes the selected schedule row from the stored engine after a confirmation that names
        /// the engine key and the row.
        /// </summary>
        private void ExcluirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_scheduleSelect == null)
            {
                MessageBoxUtil.MessageBoxCreate("Por favor selecionar um item!", EnumMessageBox.Information, null);
                return;
            }

            var dialog = MessageBoxUtil.MessageBoxCreate($"Gostaria mesmo de excluir Empresa: {_engineLocal?.Empresa}, Revenda: {_engineLocal?.Revenda} para este Parceiro: {_engineLocal?.IntegrationType} e Sequência: {_scheduleSelect.ExecutionSequence} do CanonicalModel: {_scheduleSelect.CanonicalModel} ?", EnumMessageBox.Question, null);
            if (_scheduleSelect != null && dialog == DialogResult.Yes)
            {
                // Removal acts on the stored engine straight away, before any save. An engine not
                // yet in the collection has nothing to remove from.
                if (_lstEngineContext.Engines.Contains(_engineLocal))
                {
                    var engine1 = _lstEngineContext.Engines.Where(c => c.Empresa == _engineLocal.Empresa && c.Revenda == _engineLocal.Revenda && c.IntegrationType == _engineLocal.IntegrationType).FirstOrDefault();

                    // The row is matched by CanonicalModel and ExecutionSequence. When nothing
                    // matches, List.Remove gets null, returns false and removes nothing.
                    var scheduler = engine1.Plugin.Schedulers.Where(c => c.CanonicalModel == _scheduleSelect.CanonicalModel && c.ExecutionSequence == _scheduleSelect.ExecutionSequence).FirstOrDefault();
                    engine1.Plugin.Schedulers.Remove(scheduler);

                    DataGridViewUtil.ClearGrid(dgvSchedules);
                    // The grid is rebuilt from the engine's remaining schedulers. This also
                    // replaces unsaved edits in other rows with the stored values and applies the
                    // defaults of ConvertSchedule again.
                    ConvertSchedule();
                    dgvSchedules.DataSource = lstScheduleLocal;
                    dgvSchedules.Refresh();
                    // The message still names the removed row; the selection moves to the first
                    // row only afterwards.
                    MessageBoxUtil.MessageBoxCreate($"Sequência: {_scheduleSelect.ExecutionSequence} do CanonicalModel: {_scheduleSelect.CanonicalModel}  excluído com sucesso!!!!!", EnumMessageBox.Information, null);
                    if (dgvSchedules.Rows.Count > 0)
                        _scheduleSelect = dgvSchedules.Rows[0].DataBoundItem as SchedulerSubGrid;
                }
                else
                {
                    MessageBoxUtil.MessageBoxCreate($"Sequência: {_scheduleSelect.ExecutionSequence} do CanonicalModel: {_scheduleSelect.CanonicalModel}  não encontrado!!!!!", EnumMessageBox.Information, null);

                }
            }
        }

        /// <summary>
        /// Blocks leaving a required cell empty.
        /// </summary>
        private void dgvSchedules_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            dgvSchedules.Rows[e.RowIndex].ErrorText = "";
            string headerText = dgvSchedules.Columns[e.ColumnIndex].HeaderText;
            // Only the required columns are checked, matched by header text. Cancelling keeps the
            // cell in edit mode, so clearing a Runner cell shows the row error and holds focus
            // there until a value is typed.
            if (string.IsNullOrEmpty(e.FormattedValue.ToString()) && (lstControlString.Contains(headerText) || lstControlInt.Contains(headerText) || lstControlDouble.Contains(headerText)))
            {
                dgvSchedules.Rows[e.RowIndex].ErrorText = "Por favor informar " + headerText + "!!!!!";
                e.Cancel = true;
            }


        }

        private void dgvSchedules_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses one editing control across cells, so every handler is removed before
            // the column's own is added, which keeps one subscription per edit. Columns are matched
            // by Name, which equals HeaderText for generated columns.
            e.Control.KeyPress -= new KeyPressEventHandler(Class.Validation.Control_KeyPressString);
            e.Control.KeyPress -= new KeyPressEventHandler(Class.Validation.Control_KeyPressInt);
            e.Control.KeyPress -= new KeyPressEventHandler(Class.Validation.Control_KeyPressDouble);
            if (lstControlString.Contains(dgvSchedules.Columns[dgvSchedules.CurrentCell.ColumnIndex].Name))
            {
                e.Control.KeyPress += new KeyPressEventHandler(Class.Validation.Control_KeyPressString);
            }
            if (lstControlInt.Contains(dgvSchedules.Columns[dgvSchedules.CurrentCell.ColumnIndex].Name))
            {
                e.Control.KeyPress += new KeyPressEventHandler(Class.Validation.Control_KeyPressInt);
            }
            if (lstControlDouble.Contains(dgvSchedules.Columns[dgvSchedules.CurrentCell.ColumnIndex].Name))
            {
                e.Control.KeyPress += new KeyPressEventHandler(Class.Validation.Control_KeyPressDouble);
            }
        }

        /// <summary>
        /// Digits and control characters such as Backspace pass, and marking Handled drops any
        /// other key. Typing "1a2" leaves "12".
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
            && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Sets or clears the provider's message for the box without cancelling, so focus can still
        /// leave an empty field. btnSave_Click runs the same check again.
        /// </summary>
        private void txtRequiredField_Validating(object sender, CancelEventArgs e)
        {
            var control = (sender as TextBox);

            Class.Validation.ValidateRequiredTextBoxField(errorProviderConfigWebApi, control);


        }

        /// <summary>
        /// Turns the engine's schedulers into grid rows, filling in defaults for zero values and
        /// setting Active by partner.
        /// </summary>
        private void ConvertSchedule()
        {
            // The same list instance is reused, so a grid still bound to it shows the new content
            // after a refresh.
            if (lstScheduleLocal == null)
                lstScheduleLocal = new List<SchedulerSubGrid>();
            else
            {
                lstScheduleLocal.Clear();
            }

            if (_engineLocal != null && _engineLocal.Plugin != null && _engineLocal.Plugin.Schedulers != null)
            {
                _engineLocal.Plugin.Schedulers.ForEach(item =>
                {
                    // The partner comes from the stored IntegrationType, normalised the same way
                    // as in LoadControl.
                    EnumTypeParceiros enumParceiro = GetTypeParceirosByString((Enum.Parse(typeof(EnumTypeParceiros), _engineLocal.IntegrationType.ToUpper().Replace('-', '_').Replace('Ç', 'C'))).ToString());
                    // Worked values: DeliveryAttempts 0 becomes 3 for every partner, and 5 stays
                    // 5. DeliveryRepeatTime 0 becomes 65 except for the default partner, which
                    // keeps it. LimitRegisterSend 0 becomes 300 for a non-default partner; for the
                    // default partner 0 becomes -1, positive values are kept, and -5 becomes -1
                    // for all partners.
                    SchedulerSubGrid itemNew = new SchedulerSubGrid()
                    {
                        CanonicalModel = item.CanonicalModel,
                        CanonicalModelVersion = item.CanonicalModelVersion,
                        RequestRecords = item.RequestRecords,
                        TotalRecordsToDelivery = item.TotalRecordsToDelivery,
                        Threads = item.Threads,
                        Runner = item.Runner,
                        StartAt = item.StartAt,
                        EndAt = item.EndAt,
                        IntervalToRunIn = item.IntervalToRun.In,
                        IntervalToRunOut = item.IntervalToRun.Out,
                        IntervalToRunDelivery = item.IntervalToRun.Delivery,
                        KeyJson = item.KeyJson,
                        ServicesFeedback = item.Services.Feedback,
                        ServicesInbound = item.Services.Inbound,
                        ServicesOutbound = item.Services.Outbound,
                        ServicesTracking = item.Services.Tracking,
                        FullLoading = item.FullLoading,
                        ExecutionSequence = item.ExecutionSequence,
                        DeliveryAttempts = (item.DeliveryAttempts == 0 && enumParceiro != EnumTypeParceiros.LINXECOMMERCE) ? 3 : item.DeliveryAttempts == 0 ? 3 : item.DeliveryAttempts,
                        DeliveryRepeatTime = (item.DeliveryRepeatTime == 0 && enumParceiro != EnumTypeParceiros.LINXECOMMERCE) ? 65 : item.DeliveryRepeatTime,
                        LimitRegisterSend = (item.LimitRegisterSend == 0 && enumParceiro != EnumTypeParceiros.LINXECOMMERCE) ? 300 : item.LimitRegisterSend > 0 ? item.LimitRegisterSend : -1,


                    };
                    //Reset default CanonicalModel
                    if ((enumParceiro != EnumTypeParceiros.LINXECOMMERCE && (item.CanonicalModel == "product" || item.CanonicalModel == "productKit" || item.CanonicalModel == "sku" ||  item.CanonicalModel == "skuKit")))
                        itemNew.Active = false;
                    else
                        itemNew.Active = item.Active; 
                    // Rows are added in the engine's scheduler order. For a non-default partner,
                    // product, productKit, sku and skuKit rows start inactive whatever was stored.
                    lstScheduleLocal.Add(itemNew);
                });
            }
            else
            {
                // An engine without schedulers gets default rows only in insert mode; in edit mode
                // the list stays empty.
                if (_actionLocal == EnumTypeAction.Insert)
                {
                    ListSchedulerConectorModel lstSchedule = FileUtil.ReadFileScheduleDefault(MethodUtil.GetPathDefaultJsonScheduleByParceiros(EnumTypeParceiros.LINXECOMMERCE));

                    lstSchedule.Schedulers.ForEach(item =>
                    {
                        // Default rows always use the default partner. So DeliveryRepeatTime is
                        // copied, DeliveryAttempts 0 becomes 3, LimitRegisterSend at or below zero
                        // becomes -1, and Active is copied.
                        EnumTypeParceiros enumParceiro = EnumTypeParceiros.LINXECOMMERCE;
                        SchedulerSubGrid itemNew = new SchedulerSubGrid()
                        {
                            CanonicalModel = item.CanonicalModel,
                            CanonicalModelVersion = item.CanonicalModelVersion,
                            RequestRecords = item.RequestRecords,
                            TotalRecordsToDelivery = item.TotalRecordsToDelivery,
                            Threads = item.Threads,
                            Runner = item.Runner,
                            StartAt = item.StartAt,
                            EndAt = item.EndAt,
                            IntervalToRunIn = item.IntervalToRun.In,
                            IntervalToRunOut = item.IntervalToRun.Out,
                            IntervalToRunDelivery = item.IntervalToRun.Delivery,
                            KeyJson = item.KeyJson,
                            ServicesFeedback = item.Services.Feedback,
                            ServicesInbound = item.Services.Inbound,
                            ServicesOutbound = item.Services.Outbound,
                            ServicesTracking = item.Services.Tracking,
                            FullLoading = item.FullLoading,
                            ExecutionSequence = item.ExecutionSequence,
                            DeliveryAttempts = (item.DeliveryAttempts == 0 && enumParceiro != EnumTypeParceiros.LINXECOMMERCE) ? 3 : item.DeliveryAttempts == 0 ? 3 : item.DeliveryAttempts,
                            DeliveryRepeatTime = (item.DeliveryRepeatTime == 0 && enumParceiro != EnumTypeParceiros.LINXECOMMERCE) ? 65 : item.DeliveryRepeatTime,
                            LimitRegisterSend = (item.LimitRegisterSend == 0 && enumParceiro != EnumTypeParceiros.LINXECOMMERCE) ? 300 : item.LimitRegisterSend > 0 ? item.LimitRegisterSend : -1
                        };
                        //Reset default CanonicalModel
                        if ((enumParceiro != EnumTypeParceiros.LINXECOMMERCE && (item.CanonicalModel == "product" || item.CanonicalModel == "productKit" || item.CanonicalModel == "sku" || item.CanonicalModel == "skuKit")) )
                            itemNew.Active = false;
                        else
                            itemNew.Active = item.Active;
                        lstScheduleLocal.Add(itemNew);
                    });
                }
            }


        }

        private void Excluir_Click(object sender, EventArgs e)
        {
            // Only a leaf qualifies: "order\ApplicationIds\abc" splits into three parts and is
            // removed, while "order\ApplicationIds" has two parts and is refused.
            if (!string.IsNullOrEmpty(selectNode) && selectNode.Split('\\').Count() > 2)
            {
                TreeNode nodeSelected = treeView1.Nodes.FindTreeNodeByFullPath(selectNode, StringComparison.InvariantCultureIgnoreCase);
                // The selection moves to the group node, which cannot be deleted, so a second
                // click asks for a record rather than looking up the removed one. The node leaves
                // its own parent; the root collection holds only the roots.
                selectNode = nodeSelected.Parent.FullPath;
                nodeSelected.Remove();
                MessageBoxUtil.MessageBoxCreate("Registro excluido com sucesso!!!!", EnumMessageBox.Information, null);
            }
            else
            {
                MessageBoxUtil.MessageBoxCreate("Por favor selecionar o registro a ser exclúido!!!!", EnumMessageBox.Information, null);
            }
        }
       

        /// <summary>
        /// Any clicked node is enough, since adicionaTreeNode reads only the first path part. After
        /// clicking "order\ApplicationIds\abc", an id added here goes under order's
        /// SourceApplicationIds group.
        /// </summary>
        private void AdicionarSourceApplicationId_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(selectNode))
                ShowMyDialogBox("SourceApplicationId:", "");
            else
                MessageBoxUtil.MessageBoxCreate("Por favor selecionar a fila onde deseja incluir SourceApplicationId!!!!", EnumMessageBox.Information, null);
        }

        /// <summary>
        /// Finds the root named by the first part of selectNode, then that root's group named
        /// typeApp. It adds the text as a leaf unless the group already has a child with that name.
        /// Returns true when added and false for a duplicate, which ShowMyDialogBox turns into its
        /// two messages. Roots and groups are searched by Name, which LoadTreeView sets equal to
        /// Text.
        /// </summary>
        private bool adicionaTreeNode(string typeApp, TextBox txtbox)
        {
            var pos = selectNode.Split('\\')[0];
            var root = treeView1.Nodes.Find(pos, false).FirstOrDefault();
            var child = root.Nodes.Find(typeApp, false).FirstOrDefault();
            var childNew = child.Nodes.Find(txtbox.Text, false).FirstOrDefault();
            if (childNew == null)
            {
                childNew = new TreeNode()
                {
                    Name = txtbox.Text,
                    Text = txtbox.Text
                };
                child.Nodes.Add(childNew);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Turns the leaves under the group at fullpath into ApplicationIdsModel items in tree
        /// order. A missing or empty group gives a new empty list, so each saved scheduler gets a
        /// list rather than null.
        /// </summary>
        private List<ApplicationIdsModel> GetTreeNodesApplicationIdByList(string fullpath)
        {
            
            var node = treeView1.Nodes.FindTreeNodeByFullPath(fullpath, StringComparison.InvariantCultureIgnoreCase);
            var result = new List<ApplicationIdsModel>();

            if (node != null && node.Nodes.Count > 0)
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    result.Add(
                        new ApplicationIdsModel()
                        {
                            ApplicationId = node.Nodes[i].Text
                        });
                }
            }

            return result;
        }

        /// <summary>
        /// Same as the ApplicationIds variant, for the SourceApplicationIds group.
        /// </summary>
        private List<SourceApplicationIdsModel> GetTreeNodesSourceApplicationIdByList(string fullpath)
        {
            
                var node = treeView1.Nodes.FindTreeNodeByFullPath(fullpath, StringComparison.InvariantCultureIgnoreCase);
                var result = new List<SourceApplicationIdsModel>();

                if (node != null && node.Nodes.Count > 0)
                {
                    for (int i = 0; i < node.Nodes.Count; i++)
                    {
                        result.Add(
                            new SourceApplicationIdsModel()
                            {
                                SourceApplicationId = node.Nodes[i].Text
                            });
                    }
                }

                return result;
           
        }
        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same digit-only filter as TextBox_KeyPress, wired to the three timing boxes in its own
        /// copy.
        /// </summary>
        private void txtVerifyJobTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
            && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtVerifyCheckListJobTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
            && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtStartConectorReapeterTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
            && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the chosen partner: it sets labels and the default path, rebuilds the API
        /// choices, resets which schedule rows are active, and redraws the grid.
        /// </summary>
        private void comboBoxIntegrationType_SelectedValueChanged(object sender, EventArgs e)
        {
            // Indexes 0 to 2 map to the three partners with their own texts. The fourth item,
            // index 3, and index -1 match no case, so the path box and labels keep their previous
            // values.
            switch (comboBoxIntegrationType.SelectedIndex + 1)
            {
                case 1:
                    txtPathAPI.Text = GetUrlApi(EnumTypeParceiros.ALEPH);
                    lblBarramento.Text = GetTextoBarramento(EnumTypeParceiros.ALEPH);
                    lblUsuarioParceiros.Text = GetTextoUsuario(EnumTypeParceiros.ALEPH); 
                    lblSenhaParceiros.Text = GetTextoSenha(EnumTypeParceiros.ALEPH);
                    break;
                case 2:
                    txtPathAPI.Text = GetUrlApi(EnumTypeParceiros.E_PECAS);
                    lblBarramento.Text = GetTextoBarramento(EnumTypeParceiros.E_PECAS);
                    lblUsuarioParceiros.Text = GetTextoUsuario(EnumTypeParceiros.E_PECAS); 
                    lblSenhaParceiros.Text = GetTextoSenha(EnumTypeParceiros.E_PECAS);
                    break;
                case 3:
                    txtPathAPI.Text = GetUrlApi(EnumTypeParceiros.LINXECOMMERCE);
                    lblBarramento.Text = GetTextoBarramento(EnumTypeParceiros.LINXECOMMERCE);
                    lblUsuarioParceiros.Text = GetTextoUsuario(EnumTypeParceiros.LINXECOMMERCE); 
                    lblSenhaParceiros.Text = GetTextoSenha(EnumTypeParceiros.LINXECOMMERCE);
                    break;
            }
            //Preenchendo combobox de apis 
            ListApisModel lstAPIs1 = new ListApisModel();
            cboApis.DataSource = lstAPIs1.Apis;
            //Preenchendo combobox de apis 
            ListApisModel lstAPIs = FileUtil.ReadFileApisDefault("\\DefaultJson\\Apis\\DefaultAPIs.json");
            // Same API list rebuild as in LoadControl, but here the entry is picked by the path
            // the switch just wrote.
            if (lstAPIs.Apis.Count > 0 && comboBoxIntegrationType.SelectedItem != null)
            {
                lstAPIs.Apis = lstAPIs.Apis.Where(c => c.IntegrationType.ToUpper() == comboBoxIntegrationType.SelectedItem.ToString().ToUpper().Replace('-', '_').Replace('Ç', 'C')).ToList();
                cboApis.DataSource = lstAPIs.Apis;
                cboApis.DisplayMember = "Name";
                cboApis.ValueMember = "Path";
                // Selecting by Path raises cboApis_SelectedValueChanged, which copies the chosen
                // entry's Path back into the box.
                cboApis.SelectedValue = txtPathAPI.Text;
            }

            // The cast assumes the enum values follow the combo order starting at 1. The rows of
            // lstScheduleLocal are reset for that partner and redrawn, so Active flags changed by
            // hand in the grid are replaced.
            ActivateDefaultCanonical((EnumTypeParceiros)(comboBoxIntegrationType.SelectedIndex + 1));
            UpdateSchedulerGrid();
        }

        /// <summary>
        /// Rebinds the same list and redraws, since the flags were changed directly on the items.
        /// </summary>
        private void UpdateSchedulerGrid()
        {
            dgvSchedules.DataSource = lstScheduleLocal;
            dgvSchedules.Refresh();
        }

        /// <summary>
        /// Every row is switched off, then the partner's fixed list of canonical names is switched
        /// on. The first two partners share one five-name list, and the default partner has sixteen
        /// names. Any other value, such as the fourth combo item, leaves every row inactive.
        /// </summary>
        private void ActivateDefaultCanonical(EnumTypeParceiros enumTypeParceiros)
        {
            var lstAleph = new List<string>() { "feedback", "order", "price", "stock", "fulfillmentStatus" };
            var lstEPecas = new List<string>() { "feedback", "order", "price", "stock", "fulfillmentStatus" };
            var lstBeltaroEcommerce = new List<string>() { "feedback", "order", "product", "sku", "price", "stock", "productKit", "skuKit", "priceKit", "stockKit", "orderPayments", "fulfillmentStatus", "orderTreatment", "orderException", "location", "carrierOrderNotify" };

            DeactivateAllCanonicals();

            switch (enumTypeParceiros)
            {
                case EnumTypeParceiros.ALEPH:
                    ActivateCanonical(lstAleph, enumTypeParceiros);
                    break;
                case EnumTypeParceiros.E_PECAS:
                    ActivateCanonical(lstEPecas, enumTypeParceiros);
                    break;
                case EnumTypeParceiros.LINXECOMMERCE:
                    ActivateCanonical(lstBeltaroEcommerce, enumTypeParceiros);
                    break;
                default:
                    break;
            }
        }

        private void DeactivateAllCanonicals()
            => lstScheduleLocal.ForEach(s => s.Active = false);

        /// <summary>
        /// Names compare case-insensitively, and rows with a null CanonicalModel never match. Only
        /// the first row for each name changes, so a second row with the same canonical but another
        /// ExecutionSequence stays inactive. Activated rows get LimitRegisterSend 300 for the
        /// first-item partner and -1 for the others; choosing the first item sets the order row
        /// active with 300.
        /// </summary>
        private void ActivateCanonical(List<string> canonicalList, EnumTypeParceiros enumTypeParceiros)
        {
            foreach (var canonical in canonicalList)
                if (lstScheduleLocal.Any(s => s.CanonicalModel?.ToLower() == canonical.ToLower()))
                {
                    lstScheduleLocal.Where(s => s.CanonicalModel?.ToLower() == canonical.ToLower()).FirstOrDefault().Active = true;
                    //Ajuste parâmetros conectores alterar configurações para Aleph ou E-Peças
                    lstScheduleLocal.Where(s => s.CanonicalModel?.ToLower() == canonical.ToLower()).FirstOrDefault().LimitRegisterSend = enumTypeParceiros == EnumTypeParceiros.ALEPH ? 300 : -1;
                }
        }

        /// <summary>
        /// Mirror of ActivateCanonical that switches the first matching row off, with the same
        /// LimitRegisterSend rule.
        /// </summary>
        private void DeactivateCanonical(List<string> canonicalList, EnumTypeParceiros enumTypeParceiros)
        {
            foreach (var canonical in canonicalList)
                if (lstScheduleLocal.Any(s => s.CanonicalModel?.ToLower() == canonical.ToLower()))
                {
                    lstScheduleLocal.Where(s => s.CanonicalModel?.ToLower() == canonical.ToLower()).FirstOrDefault().Active = false;
                    lstScheduleLocal.Where(s => s.CanonicalModel?.ToLower() == canonical.ToLower()).FirstOrDefault().LimitRegisterSend = enumTypeParceiros == EnumTypeParceiros.ALEPH ? 300 : -1;
                }
        }

        private void dgvSchedules_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Copies the selected entry's path into txtPathAPI. While the combo is being bound and
        /// before ValueMember is set, SelectedValue is the ApisModel itself, so its Path is read;
        /// after that it is the Path string. A selected item with a null value empties the box, and
        /// index -1 leaves the box untouched.
        /// </summary>
        private void cboApis_SelectedValueChanged(object sender, EventArgs e)
        {
            if (cboApis.SelectedIndex > -1)
            {
                if (cboApis.SelectedValue != null && cboApis.SelectedValue.GetType() == typeof(ApisModel))
                    txtPathAPI.Text = ((ApisModel)cboApis.SelectedValue).Path;
                else
                {
                    if (cboApis.SelectedValue != null)
                    {
                        txtPathAPI.Text = cboApis.SelectedValue.ToString();
                    }
                    else
                    {
                        txtPathAPI.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// NodeMouseClick fires for the right button too, so right-clicking a node before its
        /// context menu opens records that node's path.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode nodeSelect = e.Node;
            // FullPath joins node Texts with the default "\" separator, for example
            // "order\SourceApplicationIds\abc", and the delete and add handlers split on it. It is
            // updated on mouse clicks, and Excluir_Click moves it to the removed node's parent.
            selectNode = nodeSelect.FullPath;
            
        }

        private void contextMenuDGVSchedule_Opening(object sender, CancelEventArgs e)
        {

        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Like the source-id handler, any clicked node under a root picks that root.
        /// </summary>
        private void AdicionarApplicationId_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(selectNode))
                ShowMyDialogBox("ApplicationId:", "");
            else
                MessageBoxUtil.MessageBoxCreate("Por favor selecionar a fila onde deseja incluir ApplicationId!!!!", EnumMessageBox.Information, null);
        }

        /// <summary>
        /// Opens frmMessageBoxByTextBox modally over this form, with question as the prompt and
        /// response as the starting text. The typed text is then routed by the question:
        /// lowercased, it must be "applicationid:" or "sourceapplicationid:" to choose the group,
        /// and any other question adds nothing.
        /// </summary>
        public void ShowMyDialogBox(string question, string response)
        {
            frmMessageBoxByTextBox form = new frmMessageBoxByTextBox();

            form.StartPosition = FormStartPosition.CenterScreen;
            form.InitControl(300, 800, question, response);
            DialogResult result = form.ShowDialog(this);
            // Determine if the OK button was clicked on the dialog box.
            if (result == DialogResult.OK)
            {
                // The typed value is read from the dialog's control named "txtQuestion", searched
                // through all nested controls. An empty value adds nothing, as with Cancel.
                var newControl = form.Controls.Find("txtQuestion", true).FirstOrDefault();
                if (newControl.GetType() == typeof(TextBox) && !string.IsNullOrEmpty(newControl.Text))
                {
                    var txtbox = (TextBox)newControl;
                    switch (question.ToLower())
                    {
                        case "applicationid:":
                            if (adicionaTreeNode("ApplicationIds", txtbox))
                                MessageBoxUtil.MessageBoxCreate("ApplicationId(" + txtbox.Text + ") adicionado com sucesso !!!!", EnumMessageBox.Information, null);
                            else
                                MessageBoxUtil.MessageBoxCreate("ApplicationId(" + txtbox.Text + ") já existente !!!!", EnumMessageBox.Information, null);

                            break;
                        case "sourceapplicationid:":
                            if (adicionaTreeNode("SourceApplicationIds", txtbox))
                                MessageBoxUtil.MessageBoxCreate("SourceApplicationId(" + txtbox.Text + ") adicionado com sucesso !!!!", EnumMessageBox.Information, null);
                            else
                                MessageBoxUtil.MessageBoxCreate("SourceApplicationId(" + txtbox.Text + ") já existente !!!!", EnumMessageBox.Information, null);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Dispose of the form object.
            form.Dispose();
        }

        private void Editar_Click(object sender, EventArgs e)
        {

        }
    }
}
