/*
 * Empty dashboard page with no controls of its own. Its borderless 1084x573 size and background
 * colour match frmConfig's container panel, which opens it on a logo click.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ConfigConectorWebApi
{
    public class frmDashboard : Form
    {
        private IContainer components = null;

        public frmDashboard()
        {
            InitializeComponent();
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
            this.SuspendLayout();
            // 
            // frmDashboard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(49, 66, 82);
            this.ClientSize = new Size(1084, 573);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmDashboard";
            this.Text = "Dashboard";
            this.ResumeLayout(false);
        }
    }
}
