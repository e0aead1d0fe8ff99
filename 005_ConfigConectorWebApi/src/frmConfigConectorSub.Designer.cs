namespace ConfigConectorWebApi
{
    partial class frmConfigConectorSub
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigConectorSub));
            this.contextMenuDGVSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.adicionarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExcluirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProviderConfigWebApi = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.cboApis = new System.Windows.Forms.ComboBox();
            this.lblApis = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.txtStartConectorReapeterTime = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtVerifyCheckListJobTime = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtVerifyJobTime = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.comboBoxIntegrationType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dgvSchedules = new System.Windows.Forms.DataGridView();
            this.panel4 = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStripTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AdicionarApplicationId = new System.Windows.Forms.ToolStripMenuItem();
            this.AdicionarSourceApplicationId = new System.Windows.Forms.ToolStripMenuItem();
            this.Editar = new System.Windows.Forms.ToolStripMenuItem();
            this.Excluir = new System.Windows.Forms.ToolStripMenuItem();
            this.txtSenhaMelbeVio = new System.Windows.Forms.TextBox();
            this.lblSenhaParceiros = new System.Windows.Forms.Label();
            this.txtUsuárioMelbeVio = new System.Windows.Forms.TextBox();
            this.lblUsuarioParceiros = new System.Windows.Forms.Label();
            this.txtPathAPI = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.txtSourceApplicationId = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.lblBarramento = new System.Windows.Forms.Label();
            this.txtApplicationId = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.txtVisibilityTimeout = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtDeliveryAttempts = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtHttpRequestTimeOut = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtCommandTimeout = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtConnectionTimeout = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtSenhaBancoDeDados = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtUsuarioBancoDeDados = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.chkTrustedConnection = new System.Windows.Forms.CheckBox();
            this.txtTtlIndexesExpirationHours = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtMaxConnectionPoolSize = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtNomeBancoDeDados = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtPortaServidor = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtHostServer = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtTipoDeServidor = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkActiveServices = new System.Windows.Forms.CheckBox();
            this.txtNomeDoConector = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtNomeDaAplicação = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtRevenda = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtEmpresa = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuDGVSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderConfigWebApi)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSchedules)).BeginInit();
            this.panel4.SuspendLayout();
            this.contextMenuStripTreeView.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuDGVSchedule
            // 
            this.contextMenuDGVSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.adicionarToolStripMenuItem,
            this.ExcluirToolStripMenuItem});
            this.contextMenuDGVSchedule.Name = "contextMenuDGVSchedule";
            this.contextMenuDGVSchedule.Size = new System.Drawing.Size(126, 48);
            this.contextMenuDGVSchedule.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuDGVSchedule_Opening);
            // 
            // adicionarToolStripMenuItem
            // 
            this.adicionarToolStripMenuItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.adicionarToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("adicionarToolStripMenuItem.Image")));
            this.adicionarToolStripMenuItem.Name = "adicionarToolStripMenuItem";
            this.adicionarToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.adicionarToolStripMenuItem.Text = "Adicionar";
            this.adicionarToolStripMenuItem.Click += new System.EventHandler(this.adicionarToolStripMenuItem_Click_1);
            // 
            // ExcluirToolStripMenuItem
            // 
            this.ExcluirToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ExcluirToolStripMenuItem.Image")));
            this.ExcluirToolStripMenuItem.Name = "ExcluirToolStripMenuItem";
            this.ExcluirToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.ExcluirToolStripMenuItem.Text = "Excluir";
            this.ExcluirToolStripMenuItem.Click += new System.EventHandler(this.ExcluirToolStripMenuItem_Click);
            // 
            // errorProviderConfigWebApi
            // 
            this.errorProviderConfigWebApi.ContainerControl = this;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.cboApis);
            this.panel2.Controls.Add(this.lblApis);
            this.panel2.Controls.Add(this.label29);
            this.panel2.Controls.Add(this.label28);
            this.panel2.Controls.Add(this.label27);
            this.panel2.Controls.Add(this.txtStartConectorReapeterTime);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.txtVerifyCheckListJobTime);
            this.panel2.Controls.Add(this.label25);
            this.panel2.Controls.Add(this.txtVerifyJobTime);
            this.panel2.Controls.Add(this.label26);
            this.panel2.Controls.Add(this.comboBoxIntegrationType);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.dgvSchedules);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.chkActive);
            this.panel2.Controls.Add(this.txtVisibilityTimeout);
            this.panel2.Controls.Add(this.label24);
            this.panel2.Controls.Add(this.txtDeliveryAttempts);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.txtHttpRequestTimeOut);
            this.panel2.Controls.Add(this.label22);
            this.panel2.Controls.Add(this.txtCommandTimeout);
            this.panel2.Controls.Add(this.label21);
            this.panel2.Controls.Add(this.txtConnectionTimeout);
            this.panel2.Controls.Add(this.label20);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.chkActiveServices);
            this.panel2.Controls.Add(this.txtNomeDoConector);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.txtNomeDaAplicação);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.txtRevenda);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.txtEmpresa);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.btnCancelar);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Location = new System.Drawing.Point(12, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1067, 617);
            this.panel2.TabIndex = 31;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // cboApis
            // 
            this.cboApis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboApis.FormattingEnabled = true;
            this.cboApis.Location = new System.Drawing.Point(381, 277);
            this.cboApis.Name = "cboApis";
            this.cboApis.Size = new System.Drawing.Size(121, 21);
            this.cboApis.TabIndex = 63;
            this.cboApis.SelectedValueChanged += new System.EventHandler(this.cboApis_SelectedValueChanged);
            // 
            // lblApis
            // 
            this.lblApis.AutoSize = true;
            this.lblApis.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApis.ForeColor = System.Drawing.Color.White;
            this.lblApis.Location = new System.Drawing.Point(338, 278);
            this.lblApis.Name = "lblApis";
            this.lblApis.Size = new System.Drawing.Size(37, 20);
            this.lblApis.TabIndex = 62;
            this.lblApis.Text = "Api:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.ForeColor = System.Drawing.Color.White;
            this.label29.Location = new System.Drawing.Point(261, 304);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(80, 20);
            this.label29.TabIndex = 61;
            this.label29.Text = "Segundos";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.ForeColor = System.Drawing.Color.White;
            this.label28.Location = new System.Drawing.Point(261, 330);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(80, 20);
            this.label28.TabIndex = 60;
            this.label28.Text = "Segundos";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.Color.White;
            this.label27.Location = new System.Drawing.Point(261, 356);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(80, 20);
            this.label27.TabIndex = 59;
            this.label27.Text = "Segundos";
            // 
            // txtStartConectorReapeterTime
            // 
            this.txtStartConectorReapeterTime.Location = new System.Drawing.Point(192, 356);
            this.txtStartConectorReapeterTime.Name = "txtStartConectorReapeterTime";
            this.txtStartConectorReapeterTime.Size = new System.Drawing.Size(63, 20);
            this.txtStartConectorReapeterTime.TabIndex = 58;
            this.txtStartConectorReapeterTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStartConectorReapeterTime_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(15, 353);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(138, 20);
            this.label6.TabIndex = 57;
            this.label6.Text = "Tempo repetir Ini.:";
            // 
            // txtVerifyCheckListJobTime
            // 
            this.txtVerifyCheckListJobTime.Location = new System.Drawing.Point(193, 330);
            this.txtVerifyCheckListJobTime.Name = "txtVerifyCheckListJobTime";
            this.txtVerifyCheckListJobTime.Size = new System.Drawing.Size(63, 20);
            this.txtVerifyCheckListJobTime.TabIndex = 56;
            this.txtVerifyCheckListJobTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVerifyCheckListJobTime_KeyPress);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label25.ForeColor = System.Drawing.Color.White;
            this.label25.Location = new System.Drawing.Point(15, 327);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(177, 20);
            this.label25.TabIndex = 55;
            this.label25.Text = "Tempo Verif. CheckList:";
            // 
            // txtVerifyJobTime
            // 
            this.txtVerifyJobTime.Location = new System.Drawing.Point(192, 304);
            this.txtVerifyJobTime.Name = "txtVerifyJobTime";
            this.txtVerifyJobTime.Size = new System.Drawing.Size(63, 20);
            this.txtVerifyJobTime.TabIndex = 54;
            this.txtVerifyJobTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVerifyJobTime_KeyPress);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = System.Drawing.Color.White;
            this.label26.Location = new System.Drawing.Point(15, 302);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(134, 20);
            this.label26.TabIndex = 53;
            this.label26.Text = "Tempo Verif. Job:";
            // 
            // comboBoxIntegrationType
            // 
            this.comboBoxIntegrationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIntegrationType.FormattingEnabled = true;
            this.comboBoxIntegrationType.Items.AddRange(new object[] {
            "ALEPH",
            "E_PECAS",
            "LINXECOMMERCE",
            "LINXECOMMERCEOMNI"});
            this.comboBoxIntegrationType.Location = new System.Drawing.Point(193, 277);
            this.comboBoxIntegrationType.Name = "comboBoxIntegrationType";
            this.comboBoxIntegrationType.Size = new System.Drawing.Size(148, 21);
            this.comboBoxIntegrationType.TabIndex = 52;
            this.comboBoxIntegrationType.SelectedValueChanged += new System.EventHandler(this.comboBoxIntegrationType_SelectedValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(16, 278);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(131, 20);
            this.label5.TabIndex = 51;
            this.label5.Text = "Integration Type:";
            // 
            // dgvSchedules
            // 
            this.dgvSchedules.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSchedules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSchedules.ContextMenuStrip = this.contextMenuDGVSchedule;
            this.dgvSchedules.Location = new System.Drawing.Point(9, 382);
            this.dgvSchedules.Name = "dgvSchedules";
            this.dgvSchedules.Size = new System.Drawing.Size(581, 174);
            this.dgvSchedules.TabIndex = 42;
            this.dgvSchedules.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSchedules_CellContentClick);
            this.dgvSchedules.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvSchedules_CellValidating);
            this.dgvSchedules.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvSchedules_EditingControlShowing);
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.treeView1);
            this.panel4.Controls.Add(this.txtSenhaMelbeVio);
            this.panel4.Controls.Add(this.lblSenhaParceiros);
            this.panel4.Controls.Add(this.txtUsuárioMelbeVio);
            this.panel4.Controls.Add(this.lblUsuarioParceiros);
            this.panel4.Controls.Add(this.txtPathAPI);
            this.panel4.Controls.Add(this.label30);
            this.panel4.Controls.Add(this.txtSourceApplicationId);
            this.panel4.Controls.Add(this.label31);
            this.panel4.Controls.Add(this.lblBarramento);
            this.panel4.Controls.Add(this.txtApplicationId);
            this.panel4.Controls.Add(this.label33);
            this.panel4.Location = new System.Drawing.Point(596, 284);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(462, 326);
            this.panel4.TabIndex = 38;
            // 
            // treeView1
            // 
            this.treeView1.ContextMenuStrip = this.contextMenuStripTreeView;
            this.treeView1.Location = new System.Drawing.Point(12, 154);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(412, 165);
            this.treeView1.TabIndex = 64;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // contextMenuStripTreeView
            // 
            this.contextMenuStripTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AdicionarApplicationId,
            this.AdicionarSourceApplicationId,
            this.Editar,
            this.Excluir});
            this.contextMenuStripTreeView.Name = "contextMenuDGVSchedule";
            this.contextMenuStripTreeView.Size = new System.Drawing.Size(243, 92);
            // 
            // AdicionarApplicationId
            // 
            this.AdicionarApplicationId.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.AdicionarApplicationId.Image = ((System.Drawing.Image)(resources.GetObject("AdicionarApplicationId.Image")));
            this.AdicionarApplicationId.Name = "AdicionarApplicationId";
            this.AdicionarApplicationId.Size = new System.Drawing.Size(242, 22);
            this.AdicionarApplicationId.Text = "Adicionar ApplicationId";
            this.AdicionarApplicationId.Click += new System.EventHandler(this.AdicionarApplicationId_Click);
            // 
            // AdicionarSourceApplicationId
            // 
            this.AdicionarSourceApplicationId.Image = ((System.Drawing.Image)(resources.GetObject("AdicionarSourceApplicationId.Image")));
            this.AdicionarSourceApplicationId.Name = "AdicionarSourceApplicationId";
            this.AdicionarSourceApplicationId.Size = new System.Drawing.Size(242, 22);
            this.AdicionarSourceApplicationId.Text = "Adicionar SourceApplicationdId";
            this.AdicionarSourceApplicationId.Click += new System.EventHandler(this.AdicionarSourceApplicationId_Click);
            // 
            // Editar
            // 
            this.Editar.Name = "Editar";
            this.Editar.Size = new System.Drawing.Size(242, 22);
            this.Editar.Text = "Editar";
            this.Editar.Visible = false;
            this.Editar.Click += new System.EventHandler(this.Editar_Click);
            // 
            // Excluir
            // 
            this.Excluir.Image = ((System.Drawing.Image)(resources.GetObject("Excluir.Image")));
            this.Excluir.Name = "Excluir";
            this.Excluir.Size = new System.Drawing.Size(242, 22);
            this.Excluir.Text = "Excluir";
            this.Excluir.Click += new System.EventHandler(this.Excluir_Click);
            // 
            // txtSenhaMelbeVio
            // 
            this.txtSenhaMelbeVio.Location = new System.Drawing.Point(204, 129);
            this.txtSenhaMelbeVio.Name = "txtSenhaMelbeVio";
            this.txtSenhaMelbeVio.Size = new System.Drawing.Size(220, 20);
            this.txtSenhaMelbeVio.TabIndex = 30;
            this.txtSenhaMelbeVio.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // lblSenhaParceiros
            // 
            this.lblSenhaParceiros.AutoSize = true;
            this.lblSenhaParceiros.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSenhaParceiros.ForeColor = System.Drawing.Color.White;
            this.lblSenhaParceiros.Location = new System.Drawing.Point(8, 131);
            this.lblSenhaParceiros.Name = "lblSenhaParceiros";
            this.lblSenhaParceiros.Size = new System.Drawing.Size(106, 20);
            this.lblSenhaParceiros.TabIndex = 29;
            this.lblSenhaParceiros.Text = "Senha MelbeVio:";
            // 
            // txtUsuárioMelbeVio
            // 
            this.txtUsuárioMelbeVio.Location = new System.Drawing.Point(204, 103);
            this.txtUsuárioMelbeVio.Name = "txtUsuárioMelbeVio";
            this.txtUsuárioMelbeVio.Size = new System.Drawing.Size(220, 20);
            this.txtUsuárioMelbeVio.TabIndex = 28;
            this.txtUsuárioMelbeVio.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // lblUsuarioParceiros
            // 
            this.lblUsuarioParceiros.AutoSize = true;
            this.lblUsuarioParceiros.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUsuarioParceiros.ForeColor = System.Drawing.Color.White;
            this.lblUsuarioParceiros.Location = new System.Drawing.Point(8, 105);
            this.lblUsuarioParceiros.Name = "lblUsuarioParceiros";
            this.lblUsuarioParceiros.Size = new System.Drawing.Size(115, 20);
            this.lblUsuarioParceiros.TabIndex = 27;
            this.lblUsuarioParceiros.Text = "Usuário MelbeVio:";
            // 
            // txtPathAPI
            // 
            this.txtPathAPI.Location = new System.Drawing.Point(204, 77);
            this.txtPathAPI.Name = "txtPathAPI";
            this.txtPathAPI.Size = new System.Drawing.Size(220, 20);
            this.txtPathAPI.TabIndex = 26;
            this.txtPathAPI.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.ForeColor = System.Drawing.Color.White;
            this.label30.Location = new System.Drawing.Point(8, 79);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(71, 20);
            this.label30.TabIndex = 25;
            this.label30.Text = "PathAPI:";
            // 
            // txtSourceApplicationId
            // 
            this.txtSourceApplicationId.Location = new System.Drawing.Point(204, 51);
            this.txtSourceApplicationId.Name = "txtSourceApplicationId";
            this.txtSourceApplicationId.Size = new System.Drawing.Size(220, 20);
            this.txtSourceApplicationId.TabIndex = 24;
            this.txtSourceApplicationId.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.ForeColor = System.Drawing.Color.White;
            this.label31.Location = new System.Drawing.Point(8, 53);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(163, 20);
            this.label31.TabIndex = 23;
            this.label31.Text = "SourceApplicationId:";
            // 
            // lblBarramento
            // 
            this.lblBarramento.AutoSize = true;
            this.lblBarramento.Font = new System.Drawing.Font("Century Gothic", 14.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBarramento.ForeColor = System.Drawing.Color.White;
            this.lblBarramento.Location = new System.Drawing.Point(7, 0);
            this.lblBarramento.Name = "lblBarramento";
            this.lblBarramento.Size = new System.Drawing.Size(193, 22);
            this.lblBarramento.TabIndex = 22;
            this.lblBarramento.Text = "MelbeVio (Barramento)";
            // 
            // txtApplicationId
            // 
            this.txtApplicationId.Location = new System.Drawing.Point(204, 25);
            this.txtApplicationId.Name = "txtApplicationId";
            this.txtApplicationId.Size = new System.Drawing.Size(220, 20);
            this.txtApplicationId.TabIndex = 21;
            this.txtApplicationId.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.ForeColor = System.Drawing.Color.White;
            this.label33.Location = new System.Drawing.Point(8, 27);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(112, 20);
            this.label33.TabIndex = 20;
            this.label33.Text = "ApplicationId:";
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkActive.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkActive.ForeColor = System.Drawing.Color.White;
            this.chkActive.Location = new System.Drawing.Point(255, 117);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(142, 24);
            this.chkActive.TabIndex = 43;
            this.chkActive.Text = "Ativo Conector";
            this.chkActive.UseVisualStyleBackColor = true;
            // 
            // txtVisibilityTimeout
            // 
            this.txtVisibilityTimeout.Location = new System.Drawing.Point(193, 252);
            this.txtVisibilityTimeout.Name = "txtVisibilityTimeout";
            this.txtVisibilityTimeout.Size = new System.Drawing.Size(63, 20);
            this.txtVisibilityTimeout.TabIndex = 41;
            this.txtVisibilityTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txtVisibilityTimeout.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.White;
            this.label24.Location = new System.Drawing.Point(16, 252);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(171, 20);
            this.label24.TabIndex = 40;
            this.label24.Text = "VisibilityTimeout MelbeVio:";
            // 
            // txtDeliveryAttempts
            // 
            this.txtDeliveryAttempts.Location = new System.Drawing.Point(193, 226);
            this.txtDeliveryAttempts.Name = "txtDeliveryAttempts";
            this.txtDeliveryAttempts.Size = new System.Drawing.Size(63, 20);
            this.txtDeliveryAttempts.TabIndex = 39;
            this.txtDeliveryAttempts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txtDeliveryAttempts.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = System.Drawing.Color.White;
            this.label23.Location = new System.Drawing.Point(16, 223);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(138, 20);
            this.label23.TabIndex = 38;
            this.label23.Text = "DeliveryAttempts:";
            // 
            // txtHttpRequestTimeOut
            // 
            this.txtHttpRequestTimeOut.Location = new System.Drawing.Point(193, 200);
            this.txtHttpRequestTimeOut.Name = "txtHttpRequestTimeOut";
            this.txtHttpRequestTimeOut.Size = new System.Drawing.Size(63, 20);
            this.txtHttpRequestTimeOut.TabIndex = 37;
            this.txtHttpRequestTimeOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txtHttpRequestTimeOut.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(16, 197);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(160, 20);
            this.label22.TabIndex = 36;
            this.label22.Text = "HttpRequestTimeOut:";
            // 
            // txtCommandTimeout
            // 
            this.txtCommandTimeout.Location = new System.Drawing.Point(193, 174);
            this.txtCommandTimeout.Name = "txtCommandTimeout";
            this.txtCommandTimeout.Size = new System.Drawing.Size(63, 20);
            this.txtCommandTimeout.TabIndex = 35;
            this.txtCommandTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txtCommandTimeout.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(16, 171);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(145, 20);
            this.label21.TabIndex = 34;
            this.label21.Text = "CommandTimeout:";
            // 
            // txtConnectionTimeout
            // 
            this.txtConnectionTimeout.Location = new System.Drawing.Point(193, 148);
            this.txtConnectionTimeout.Name = "txtConnectionTimeout";
            this.txtConnectionTimeout.Size = new System.Drawing.Size(63, 20);
            this.txtConnectionTimeout.TabIndex = 33;
            this.txtConnectionTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txtConnectionTimeout.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(16, 145);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(155, 20);
            this.label20.TabIndex = 32;
            this.label20.Text = "ConnectionTimeout:";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.txtSenhaBancoDeDados);
            this.panel3.Controls.Add(this.label19);
            this.panel3.Controls.Add(this.txtUsuarioBancoDeDados);
            this.panel3.Controls.Add(this.label18);
            this.panel3.Controls.Add(this.chkTrustedConnection);
            this.panel3.Controls.Add(this.txtTtlIndexesExpirationHours);
            this.panel3.Controls.Add(this.label17);
            this.panel3.Controls.Add(this.txtMaxConnectionPoolSize);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Controls.Add(this.txtNomeBancoDeDados);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.txtPortaServidor);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.txtHostServer);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.txtTipoDeServidor);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Location = new System.Drawing.Point(596, 12);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(462, 261);
            this.panel3.TabIndex = 31;
            // 
            // txtSenhaBancoDeDados
            // 
            this.txtSenhaBancoDeDados.Location = new System.Drawing.Point(204, 223);
            this.txtSenhaBancoDeDados.Name = "txtSenhaBancoDeDados";
            this.txtSenhaBancoDeDados.Size = new System.Drawing.Size(220, 20);
            this.txtSenhaBancoDeDados.TabIndex = 37;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(8, 225);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(185, 20);
            this.label19.TabIndex = 36;
            this.label19.Text = "Senha Banco de Dados:";
            // 
            // txtUsuarioBancoDeDados
            // 
            this.txtUsuarioBancoDeDados.Location = new System.Drawing.Point(204, 197);
            this.txtUsuarioBancoDeDados.Name = "txtUsuarioBancoDeDados";
            this.txtUsuarioBancoDeDados.Size = new System.Drawing.Size(220, 20);
            this.txtUsuarioBancoDeDados.TabIndex = 35;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(8, 199);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(194, 20);
            this.label18.TabIndex = 34;
            this.label18.Text = "Usuário Banco de Dados:";
            // 
            // chkTrustedConnection
            // 
            this.chkTrustedConnection.AutoSize = true;
            this.chkTrustedConnection.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTrustedConnection.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTrustedConnection.ForeColor = System.Drawing.Color.White;
            this.chkTrustedConnection.Location = new System.Drawing.Point(7, 175);
            this.chkTrustedConnection.Name = "chkTrustedConnection";
            this.chkTrustedConnection.Size = new System.Drawing.Size(169, 24);
            this.chkTrustedConnection.TabIndex = 33;
            this.chkTrustedConnection.Text = "TrustedConnection:";
            this.chkTrustedConnection.UseVisualStyleBackColor = true;
            // 
            // txtTtlIndexesExpirationHours
            // 
            this.txtTtlIndexesExpirationHours.Location = new System.Drawing.Point(204, 153);
            this.txtTtlIndexesExpirationHours.Name = "txtTtlIndexesExpirationHours";
            this.txtTtlIndexesExpirationHours.Size = new System.Drawing.Size(79, 20);
            this.txtTtlIndexesExpirationHours.TabIndex = 32;
            this.txtTtlIndexesExpirationHours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txtTtlIndexesExpirationHours.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(8, 155);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(193, 20);
            this.label17.TabIndex = 31;
            this.label17.Text = "TtlIndexesExpirationHours:";
            // 
            // txtMaxConnectionPoolSize
            // 
            this.txtMaxConnectionPoolSize.Location = new System.Drawing.Point(204, 128);
            this.txtMaxConnectionPoolSize.Name = "txtMaxConnectionPoolSize";
            this.txtMaxConnectionPoolSize.Size = new System.Drawing.Size(79, 20);
            this.txtMaxConnectionPoolSize.TabIndex = 30;
            this.txtMaxConnectionPoolSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this.txtMaxConnectionPoolSize.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(8, 130);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(190, 20);
            this.label16.TabIndex = 29;
            this.label16.Text = "MaxConnectionPoolSize:";
            // 
            // txtNomeBancoDeDados
            // 
            this.txtNomeBancoDeDados.Location = new System.Drawing.Point(204, 102);
            this.txtNomeBancoDeDados.Name = "txtNomeBancoDeDados";
            this.txtNomeBancoDeDados.Size = new System.Drawing.Size(220, 20);
            this.txtNomeBancoDeDados.TabIndex = 28;
            this.txtNomeBancoDeDados.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(8, 104);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(184, 20);
            this.label15.TabIndex = 27;
            this.label15.Text = "Nome Banco de Dados:";
            // 
            // txtPortaServidor
            // 
            this.txtPortaServidor.Location = new System.Drawing.Point(204, 76);
            this.txtPortaServidor.Name = "txtPortaServidor";
            this.txtPortaServidor.Size = new System.Drawing.Size(220, 20);
            this.txtPortaServidor.TabIndex = 26;
            this.txtPortaServidor.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(8, 78);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(106, 20);
            this.label14.TabIndex = 25;
            this.label14.Text = "Port Servidor:";
            // 
            // txtHostServer
            // 
            this.txtHostServer.Location = new System.Drawing.Point(204, 50);
            this.txtHostServer.Name = "txtHostServer";
            this.txtHostServer.Size = new System.Drawing.Size(220, 20);
            this.txtHostServer.TabIndex = 24;
            this.txtHostServer.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(8, 52);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(108, 20);
            this.label13.TabIndex = 23;
            this.label13.Text = "Host Servidor:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Century Gothic", 14.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(7, 1);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(163, 22);
            this.label12.TabIndex = 22;
            this.label12.Text = "Banco de dados";
            this.label12.Click += new System.EventHandler(this.label12_Click);
            // 
            // txtTipoDeServidor
            // 
            this.txtTipoDeServidor.Location = new System.Drawing.Point(204, 24);
            this.txtTipoDeServidor.Name = "txtTipoDeServidor";
            this.txtTipoDeServidor.Size = new System.Drawing.Size(220, 20);
            this.txtTipoDeServidor.TabIndex = 21;
            this.txtTipoDeServidor.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(8, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(129, 20);
            this.label9.TabIndex = 20;
            this.label9.Text = "Tipo de Servidor:";
            // 
            // chkActiveServices
            // 
            this.chkActiveServices.AutoSize = true;
            this.chkActiveServices.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkActiveServices.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkActiveServices.ForeColor = System.Drawing.Color.White;
            this.chkActiveServices.Location = new System.Drawing.Point(19, 115);
            this.chkActiveServices.Name = "chkActiveServices";
            this.chkActiveServices.Size = new System.Drawing.Size(230, 24);
            this.chkActiveServices.TabIndex = 30;
            this.chkActiveServices.Text = "Ativo Serviços no Conector";
            this.chkActiveServices.UseVisualStyleBackColor = true;
            // 
            // txtNomeDoConector
            // 
            this.txtNomeDoConector.Location = new System.Drawing.Point(193, 92);
            this.txtNomeDoConector.Name = "txtNomeDoConector";
            this.txtNomeDoConector.Size = new System.Drawing.Size(231, 20);
            this.txtNomeDoConector.TabIndex = 25;
            this.txtNomeDoConector.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(16, 89);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(156, 20);
            this.label7.TabIndex = 24;
            this.label7.Text = "Nome do Conector:";
            // 
            // txtNomeDaAplicação
            // 
            this.txtNomeDaAplicação.Location = new System.Drawing.Point(193, 66);
            this.txtNomeDaAplicação.Name = "txtNomeDaAplicação";
            this.txtNomeDaAplicação.Size = new System.Drawing.Size(231, 20);
            this.txtNomeDaAplicação.TabIndex = 23;
            this.txtNomeDaAplicação.Validating += new System.ComponentModel.CancelEventHandler(this.txtRequiredField_Validating);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(16, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(162, 20);
            this.label8.TabIndex = 22;
            this.label8.Text = "Nome da Aplicação:";
            // 
            // txtRevenda
            // 
            this.txtRevenda.Location = new System.Drawing.Point(193, 40);
            this.txtRevenda.MaxLength = 2;
            this.txtRevenda.Name = "txtRevenda";
            this.txtRevenda.Size = new System.Drawing.Size(62, 20);
            this.txtRevenda.TabIndex = 19;
            this.txtRevenda.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(16, 38);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(81, 20);
            this.label10.TabIndex = 18;
            this.label10.Text = "Revenda:";
            // 
            // txtEmpresa
            // 
            this.txtEmpresa.Location = new System.Drawing.Point(193, 14);
            this.txtEmpresa.MaxLength = 2;
            this.txtEmpresa.Name = "txtEmpresa";
            this.txtEmpresa.Size = new System.Drawing.Size(62, 20);
            this.txtEmpresa.TabIndex = 17;
            this.txtEmpresa.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(16, 12);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(75, 20);
            this.label11.TabIndex = 16;
            this.label11.Text = "Empresa:";
            // 
            // btnCancelar
            // 
            this.btnCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancelar.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelar.ForeColor = System.Drawing.Color.White;
            this.btnCancelar.Location = new System.Drawing.Point(458, 562);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(83, 32);
            this.btnCancelar.TabIndex = 15;
            this.btnCancelar.Text = "Cancelar";
            this.btnCancelar.UseVisualStyleBackColor = true;
            this.btnCancelar.Click += new System.EventHandler(this.btnCancelar_Click);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Century Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(369, 562);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(83, 32);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Salvar";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Century Gothic", 14.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(8, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(262, 22);
            this.label1.TabIndex = 32;
            this.label1.Text = "Configuração do Conector";
            // 
            // frmConfigConectorSub
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(49, 66, 82);
            this.ClientSize = new System.Drawing.Size(1084, 661);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmConfigConectorSub";
            this.Text = "frmConfigConectorSub";
            this.Load += new System.EventHandler(this.frmConfigConectorSub_Load);
            this.contextMenuDGVSchedule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderConfigWebApi)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSchedules)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.contextMenuStripTreeView.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuDGVSchedule;
        private System.Windows.Forms.ToolStripMenuItem adicionarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExcluirToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider errorProviderConfigWebApi;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox txtSenhaMelbeVio;
        private System.Windows.Forms.Label lblSenhaParceiros;
        private System.Windows.Forms.TextBox txtUsuárioMelbeVio;
        private System.Windows.Forms.Label lblUsuarioParceiros;
        private System.Windows.Forms.TextBox txtPathAPI;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox txtSourceApplicationId;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lblBarramento;
        private System.Windows.Forms.TextBox txtApplicationId;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox txtVisibilityTimeout;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtDeliveryAttempts;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtHttpRequestTimeOut;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtCommandTimeout;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtConnectionTimeout;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtSenhaBancoDeDados;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtUsuarioBancoDeDados;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox chkTrustedConnection;
        private System.Windows.Forms.TextBox txtTtlIndexesExpirationHours;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtMaxConnectionPoolSize;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtNomeBancoDeDados;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtPortaServidor;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtHostServer;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtTipoDeServidor;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkActiveServices;
        private System.Windows.Forms.TextBox txtNomeDoConector;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtNomeDaAplicação;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtRevenda;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtEmpresa;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.DataGridView dgvSchedules;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkActive;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxIntegrationType;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txtStartConectorReapeterTime;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtVerifyCheckListJobTime;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox txtVerifyJobTime;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cboApis;
        private System.Windows.Forms.Label lblApis;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTreeView;
        private System.Windows.Forms.ToolStripMenuItem AdicionarApplicationId;
        private System.Windows.Forms.ToolStripMenuItem Excluir;
        private System.Windows.Forms.ToolStripMenuItem AdicionarSourceApplicationId;
        private System.Windows.Forms.ToolStripMenuItem Editar;
    }
}
