/*
 * Main borderless window of the configurator, with a title bar holding custom window buttons, a
 * left menu and a container panel. FormUtils.AbrirFormChildrenbyPanel places each page form inside
 * that container. The Conector page opens on load. The Configurações button toggles a submenu, and
 * each of its three buttons hides the submenu and then opens its page. The logo image opens the
 * dashboard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ConfigConectorWebApi.Class;

namespace ConfigConectorWebApi
{
    public class frmConfig : Form
    {
        private DataGridViewTextBoxColumn Empresa;
        private DataGridViewTextBoxColumn Revenda;
        private DataGridViewTextBoxColumn ConectorApolloName;
        private DataGridViewTextBoxColumn UserToken;
        private DataGridViewTextBoxColumn PassWordToken;
        private Panel pnlBarraTitle;
        private Panel pnlMenuVertical;
        /// <summary>
        /// Hosts every page opened from this form; frmConfigConector also receives it in its
        /// constructor.
        /// </summary>
        private Panel pnlConteiner;
        private PictureBox btnClose;
        private PictureBox btnMinimizar;
        /// <summary>
        /// Shares its location with btnRestaurar, and the click handlers keep exactly one of the
        /// two visible.
        /// </summary>
        private PictureBox btnMaximizar;
        private PictureBox btnRestaurar;
        private PictureBox pictureBox1;
        private Panel panel1;
        private Button btnConfig;
        private PictureBox btnSair;
        /// <summary>
        /// Starts hidden. btnConfig flips its visibility, and each submenu button hides it again
        /// before opening a page.
        /// </summary>
        private Panel pnlSubMenuConfig;
        private Panel panel2;
        private Button btnConfigConectorWebApi;
        private Panel panel3;
        private Button btnConfigConector;
        private Panel panel4;
        private Button btnConfigMonitorador;
        private IContainer components = null;

        public frmConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the same page as btnConfigConector, so the container is not empty at start.
        /// </summary>
        private void frmConfig_Load(object sender, EventArgs e)
        {
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConector(pnlConteiner), pnlConteiner);
        }

        /// <summary>
        /// Ends the whole application rather than only closing this form; btnSair does the same.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnMaximizar_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
            btnMaximizar.Visible = false;
            btnRestaurar.Visible = true;
        }

        private void btnMinimizar_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void btnRestaurar_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
            btnRestaurar.Visible = false;
            btnMaximizar.Visible = true;
        }

        [System.Runtime.InteropServices.DllImport("user32.DLL", EntryPoint = "ReleaseCapture")]
        private extern static void RealeaseCapture();

        [System.Runtime.InteropServices.DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private extern static void SendMessage(System.IntPtr hwnd, int wMsg, int wParam, int lparam);

        /// <summary>
        /// Runs on mouse-down in the title panel. Mouse capture is released first, then the fixed
        /// message is sent to this form's own handle.
        /// </summary>
        private void pnlBarraTitle_MouseDown(object sender, MouseEventArgs e)
        {
            RealeaseCapture();
            SendMessage(this.Handle, 0x112, 0xf012, 0);
        }

        private void btnSair_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            // Toggling means a second click on the menu button closes the submenu without opening
            // any page.
            pnlSubMenuConfig.Visible = !pnlSubMenuConfig.Visible;
        }

        private void btnConfigConectorWebApi_Click(object sender, EventArgs e)
        {
            pnlSubMenuConfig.Visible = false;
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConectorWebApi(), pnlConteiner);
        }

        private void btnConfigConector_Click(object sender, EventArgs e)
        {
            pnlSubMenuConfig.Visible = false;
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigConector(pnlConteiner), pnlConteiner);
        }

        private void btnConfigMonitorador_Click(object sender, EventArgs e)
        {
            pnlSubMenuConfig.Visible = false;
            FormUtils.AbrirFormChildrenbyPanel(new frmConfigMonitorador(), pnlConteiner);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            FormUtils.AbrirFormChildrenbyPanel(new frmDashboard(), pnlConteiner);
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
        /// The title bar is docked to the top at 38 px high and the menu is docked to the left at
        /// 200 px wide. The container sits at (200, 38) with a size of 1084x573, which exactly
        /// fills the rest of the 1284x611 client area. It is anchored on all sides so it grows with
        /// the window.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmConfig));
            this.pnlBarraTitle = new Panel();
            this.btnRestaurar = new PictureBox();
            this.btnMinimizar = new PictureBox();
            this.btnMaximizar = new PictureBox();
            this.btnClose = new PictureBox();
            this.pnlMenuVertical = new Panel();
            this.pictureBox1 = new PictureBox();
            this.pnlSubMenuConfig = new Panel();
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.btnConfigMonitorador = new Button();
            this.panel2 = new Panel();
            this.btnConfigConector = new Button();
            this.btnConfigConectorWebApi = new Button();
            this.btnSair = new PictureBox();
            this.panel1 = new Panel();
            this.btnConfig = new Button();
            this.pnlConteiner = new Panel();
            this.pnlBarraTitle.SuspendLayout();
            ((ISupportInitialize)(this.btnRestaurar)).BeginInit();
            ((ISupportInitialize)(this.btnMinimizar)).BeginInit();
            ((ISupportInitialize)(this.btnMaximizar)).BeginInit();
            ((ISupportInitialize)(this.btnClose)).BeginInit();
            this.pnlMenuVertical.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlSubMenuConfig.SuspendLayout();
            ((ISupportInitialize)(this.btnSair)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBarraTitle
            // 
            this.pnlBarraTitle.BackColor = Color.FromArgb(0, 80, 200);
            this.pnlBarraTitle.Controls.Add(this.btnRestaurar);
            this.pnlBarraTitle.Controls.Add(this.btnMinimizar);
            this.pnlBarraTitle.Controls.Add(this.btnMaximizar);
            this.pnlBarraTitle.Controls.Add(this.btnClose);
            this.pnlBarraTitle.Dock = DockStyle.Top;
            this.pnlBarraTitle.Location = new Point(0, 0);
            this.pnlBarraTitle.Name = "pnlBarraTitle";
            this.pnlBarraTitle.Size = new Size(1284, 38);
            this.pnlBarraTitle.TabIndex = 0;
            this.pnlBarraTitle.MouseDown += new MouseEventHandler(this.pnlBarraTitle_MouseDown);
            // 
            // btnRestaurar
            // 
            this.btnRestaurar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRestaurar.Cursor = Cursors.Hand;
            this.btnRestaurar.Image = (Image)resources.GetObject("btnRestaurar.Image");
            this.btnRestaurar.Location = new Point(1216, 7);
            this.btnRestaurar.Name = "btnRestaurar";
            this.btnRestaurar.Size = new Size(25, 25);
            this.btnRestaurar.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnRestaurar.TabIndex = 3;
            this.btnRestaurar.TabStop = false;
            this.btnRestaurar.Visible = false;
            this.btnRestaurar.Click += new EventHandler(this.btnRestaurar_Click);
            // 
            // btnMinimizar
            // 
            this.btnMinimizar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMinimizar.Cursor = Cursors.Hand;
            this.btnMinimizar.Image = (Image)resources.GetObject("btnMinimizar.Image");
            this.btnMinimizar.Location = new Point(1185, 7);
            this.btnMinimizar.Name = "btnMinimizar";
            this.btnMinimizar.Size = new Size(25, 25);
            this.btnMinimizar.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnMinimizar.TabIndex = 2;
            this.btnMinimizar.TabStop = false;
            this.btnMinimizar.Click += new EventHandler(this.btnMinimizar_Click);
            // 
            // btnMaximizar
            // 
            this.btnMaximizar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMaximizar.Cursor = Cursors.Hand;
            this.btnMaximizar.Image = (Image)resources.GetObject("btnMaximizar.Image");
            this.btnMaximizar.Location = new Point(1216, 7);
            this.btnMaximizar.Name = "btnMaximizar";
            this.btnMaximizar.Size = new Size(25, 25);
            this.btnMaximizar.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnMaximizar.TabIndex = 1;
            this.btnMaximizar.TabStop = false;
            this.btnMaximizar.Click += new EventHandler(this.btnMaximizar_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Cursor = Cursors.Hand;
            this.btnClose.Image = (Image)resources.GetObject("btnClose.Image");
            this.btnClose.Location = new Point(1247, 7);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(25, 25);
            this.btnClose.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnClose.TabIndex = 0;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // pnlMenuVertical
            // 
            this.pnlMenuVertical.BackColor = Color.FromArgb(26, 32, 40);
            this.pnlMenuVertical.Controls.Add(this.pictureBox1);
            this.pnlMenuVertical.Controls.Add(this.pnlSubMenuConfig);
            this.pnlMenuVertical.Controls.Add(this.btnSair);
            this.pnlMenuVertical.Controls.Add(this.panel1);
            this.pnlMenuVertical.Controls.Add(this.btnConfig);
            this.pnlMenuVertical.Dock = DockStyle.Left;
            this.pnlMenuVertical.Location = new Point(0, 38);
            this.pnlMenuVertical.Name = "pnlMenuVertical";
            this.pnlMenuVertical.Size = new Size(200, 573);
            this.pnlMenuVertical.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(200, 79);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // pnlSubMenuConfig
            // 
            this.pnlSubMenuConfig.Controls.Add(this.panel4);
            this.pnlSubMenuConfig.Controls.Add(this.panel3);
            this.pnlSubMenuConfig.Controls.Add(this.btnConfigMonitorador);
            this.pnlSubMenuConfig.Controls.Add(this.panel2);
            this.pnlSubMenuConfig.Controls.Add(this.btnConfigConector);
            this.pnlSubMenuConfig.Controls.Add(this.btnConfigConectorWebApi);
            this.pnlSubMenuConfig.Location = new Point(43, 123);
            this.pnlSubMenuConfig.Name = "pnlSubMenuConfig";
            this.pnlSubMenuConfig.Size = new Size(151, 99);
            this.pnlSubMenuConfig.TabIndex = 0;
            this.pnlSubMenuConfig.Visible = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = Color.FromArgb(0, 80, 200);
            this.panel4.Location = new Point(0, 68);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(5, 28);
            this.panel4.TabIndex = 6;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(0, 80, 200);
            this.panel3.Location = new Point(0, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(5, 28);
            this.panel3.TabIndex = 4;
            // 
            // btnConfigMonitorador
            // 
            this.btnConfigMonitorador.BackColor = Color.FromArgb(26, 32, 40);
            this.btnConfigMonitorador.Cursor = Cursors.Hand;
            this.btnConfigMonitorador.FlatAppearance.BorderSize = 0;
            this.btnConfigMonitorador.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 80, 200);
            this.btnConfigMonitorador.FlatStyle = FlatStyle.Flat;
            this.btnConfigMonitorador.Font = new Font("Century Gothic", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfigMonitorador.ForeColor = Color.White;
            this.btnConfigMonitorador.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnConfigMonitorador.Location = new Point(0, 68);
            this.btnConfigMonitorador.Name = "btnConfigMonitorador";
            this.btnConfigMonitorador.Size = new Size(151, 28);
            this.btnConfigMonitorador.TabIndex = 5;
            this.btnConfigMonitorador.Text = "Monitorador";
            this.btnConfigMonitorador.UseVisualStyleBackColor = false;
            this.btnConfigMonitorador.Click += new EventHandler(this.btnConfigMonitorador_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(0, 80, 200);
            this.panel2.Location = new Point(0, 37);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(5, 28);
            this.panel2.TabIndex = 2;
            // 
            // btnConfigConector
            // 
            this.btnConfigConector.BackColor = Color.FromArgb(26, 32, 40);
            this.btnConfigConector.Cursor = Cursors.Hand;
            this.btnConfigConector.FlatAppearance.BorderSize = 0;
            this.btnConfigConector.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 80, 200);
            this.btnConfigConector.FlatStyle = FlatStyle.Flat;
            this.btnConfigConector.Font = new Font("Century Gothic", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfigConector.ForeColor = Color.White;
            this.btnConfigConector.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnConfigConector.Location = new Point(0, 3);
            this.btnConfigConector.Name = "btnConfigConector";
            this.btnConfigConector.Size = new Size(151, 28);
            this.btnConfigConector.TabIndex = 3;
            this.btnConfigConector.Text = "Conector";
            this.btnConfigConector.UseVisualStyleBackColor = false;
            this.btnConfigConector.Click += new EventHandler(this.btnConfigConector_Click);
            // 
            // btnConfigConectorWebApi
            // 
            this.btnConfigConectorWebApi.BackColor = Color.FromArgb(26, 32, 40);
            this.btnConfigConectorWebApi.Cursor = Cursors.Hand;
            this.btnConfigConectorWebApi.FlatAppearance.BorderSize = 0;
            this.btnConfigConectorWebApi.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 80, 200);
            this.btnConfigConectorWebApi.FlatStyle = FlatStyle.Flat;
            this.btnConfigConectorWebApi.Font = new Font("Century Gothic", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfigConectorWebApi.ForeColor = Color.White;
            this.btnConfigConectorWebApi.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnConfigConectorWebApi.Location = new Point(0, 37);
            this.btnConfigConectorWebApi.Name = "btnConfigConectorWebApi";
            this.btnConfigConectorWebApi.Size = new Size(151, 28);
            this.btnConfigConectorWebApi.TabIndex = 1;
            this.btnConfigConectorWebApi.Text = "ConectorWebApi";
            this.btnConfigConectorWebApi.UseVisualStyleBackColor = false;
            this.btnConfigConectorWebApi.Click += new EventHandler(this.btnConfigConectorWebApi_Click);
            // 
            // btnSair
            // 
            this.btnSair.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnSair.Cursor = Cursors.Hand;
            this.btnSair.Image = (Image)resources.GetObject("btnSair.Image");
            this.btnSair.Location = new Point(12, 511);
            this.btnSair.Name = "btnSair";
            this.btnSair.Size = new Size(49, 50);
            this.btnSair.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnSair.TabIndex = 0;
            this.btnSair.TabStop = false;
            this.btnSair.Click += new EventHandler(this.btnSair_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(0, 80, 200);
            this.panel1.Location = new Point(0, 85);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(5, 32);
            this.panel1.TabIndex = 1;
            // 
            // btnConfig
            // 
            this.btnConfig.BackColor = Color.FromArgb(26, 32, 40);
            this.btnConfig.Cursor = Cursors.Hand;
            this.btnConfig.FlatAppearance.BorderSize = 0;
            this.btnConfig.FlatAppearance.MouseOverBackColor = Color.FromArgb(0, 80, 200);
            this.btnConfig.FlatStyle = FlatStyle.Flat;
            this.btnConfig.Font = new Font("Century Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnConfig.ForeColor = Color.White;
            this.btnConfig.Image = (Image)resources.GetObject("btnConfig.Image");
            this.btnConfig.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnConfig.Location = new Point(0, 85);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new Size(200, 32);
            this.btnConfig.TabIndex = 0;
            this.btnConfig.Text = "Configurações";
            this.btnConfig.UseVisualStyleBackColor = false;
            this.btnConfig.Click += new EventHandler(this.btnConfig_Click);
            // 
            // pnlConteiner
            // 
            this.pnlConteiner.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlConteiner.BackColor = Color.FromArgb(49, 66, 82);
            this.pnlConteiner.Cursor = Cursors.Default;
            this.pnlConteiner.Location = new Point(200, 38);
            this.pnlConteiner.Name = "pnlConteiner";
            this.pnlConteiner.Size = new Size(1084, 573);
            this.pnlConteiner.TabIndex = 2;
            // 
            // frmConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1284, 611);
            this.Controls.Add(this.pnlConteiner);
            this.Controls.Add(this.pnlMenuVertical);
            this.Controls.Add(this.pnlBarraTitle);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "frmConfig";
            this.Text = "Configurador ConectorWebApi";
            this.Load += new EventHandler(this.frmConfig_Load);
            this.pnlBarraTitle.ResumeLayout(false);
            ((ISupportInitialize)(this.btnRestaurar)).EndInit();
            ((ISupportInitialize)(this.btnMinimizar)).EndInit();
            ((ISupportInitialize)(this.btnMaximizar)).EndInit();
            ((ISupportInitialize)(this.btnClose)).EndInit();
            this.pnlMenuVertical.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlSubMenuConfig.ResumeLayout(false);
            ((ISupportInitialize)(this.btnSair)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
