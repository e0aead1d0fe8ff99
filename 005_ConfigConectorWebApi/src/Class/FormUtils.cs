using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConfigConectorWebApi.Class
{
    public static class FormUtils
    {
        /// <summary>
        /// Shows a screen inside a panel in place of the one it held. The screen replaced is not
        /// disposed, since it may be the caller still running its own click handler.
        /// </summary>
        public static void AbrirFormChildrenbyPanel(Form form, Panel panel)
        {
            if (panel.Controls.Count > 0)
                panel.Controls.RemoveAt(0);
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            panel.Controls.Add(form);
            panel.Tag = form;
            form.Show();
        }

        /// <summary>
        /// The look shared by the screens shown in frmConfig's panel.
        /// </summary>
        public static void InitScreen(Form form, string name)
        {
            form.AutoScaleDimensions = new SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.BackColor = Color.FromArgb(49, 66, 82);
            form.ClientSize = new Size(1084, 573);
            form.FormBorderStyle = FormBorderStyle.None;
            form.Name = name;
            form.Text = name;
        }

        public static void AddTitle(Form form, string text, int x)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Font = new Font("Century Gothic", 14.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            label.ForeColor = Color.White;
            label.Location = new Point(x, 7);
            label.Text = text;
            form.Controls.Add(label);
        }

        /// <summary>
        /// A button of the row at the screen's foot.
        /// </summary>
        public static void AddButton(Form form, string name, string text, int x, EventHandler click)
        {
            Button button = new Button();
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button.FlatStyle = FlatStyle.Flat;
            button.Font = new Font("Century Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button.ForeColor = Color.White;
            button.Location = new Point(x, 524);
            button.Name = name;
            button.Size = new Size(100, 32);
            button.Text = text;
            button.Click += click;
            form.Controls.Add(button);
        }
    }
}
