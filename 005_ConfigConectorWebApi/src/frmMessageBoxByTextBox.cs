/*
 * A modal prompt for one text value. InitControl sets the window size, the question and the
 * default answer. OK and Cancel close the dialog with their DialogResult, and Enter and Esc do the
 * same.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfigConectorWebApi
{
    /// <summary>
    /// Asks for one value. The caller reads the answer from the TextBox named "txtQuestion" once
    /// ShowDialog returns OK.
    /// </summary>
    public class frmMessageBoxByTextBox : Form
    {
        private Label lblQuestion;
        private TextBox txtQuestion;
        private Button btnOk;
        private Button btnCancelar;

        public frmMessageBoxByTextBox()
        {
            InitializeComponent();
        }

        public void InitControl(int height, int width, string question, string response)
        {
            // Replaces the 480x140 client size set in InitializeComponent, and Size includes the
            // border and title bar.
            Size = new Size(width, height);
            lblQuestion.Text = question;
            txtQuestion.Text = response;
        }

        private void InitializeComponent()
        {
            this.lblQuestion = new Label();
            this.txtQuestion = new TextBox();
            this.btnOk = new Button();
            this.btnCancelar = new Button();
            this.SuspendLayout();
            // 
            // lblQuestion
            // 
            this.lblQuestion.AutoSize = true;
            this.lblQuestion.Font = new Font("Century Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblQuestion.ForeColor = Color.White;
            this.lblQuestion.Location = new Point(16, 20);
            this.lblQuestion.Name = "lblQuestion";
            // 
            // txtQuestion
            // 
            this.txtQuestion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtQuestion.Location = new Point(20, 50);
            this.txtQuestion.Name = "txtQuestion";
            this.txtQuestion.Size = new Size(440, 20);
            this.txtQuestion.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(20, 90);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(83, 32);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = DialogResult.Cancel;
            this.btnCancelar.FlatStyle = FlatStyle.Flat;
            this.btnCancelar.ForeColor = Color.White;
            this.btnCancelar.Location = new Point(109, 90);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new Size(83, 32);
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.Text = "Cancelar";
            // 
            // frmMessageBoxByTextBox
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancelar;
            this.BackColor = Color.FromArgb(49, 66, 82);
            this.ClientSize = new Size(480, 140);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.txtQuestion);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancelar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageBoxByTextBox";
            this.Text = "Configurador ConectorWebApi";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
