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
    }
}
