/*
 * Shows every dialog of the tool under one caption and maps EnumMessageBox to buttons and an icon,
 * returning the button pressed.
 */
using ConfigConectorWebApi.Enums;
using System.Windows.Forms;

namespace ConfigConectorWebApi.Utils
{
    public static class MessageBoxUtil
    {
        /// <summary>
        /// A question gets Yes and No; information and warning get OK.
        /// </summary>
        public static DialogResult MessageBoxCreate(string message, EnumMessageBox type, IWin32Window owner)
        {
            switch (type)
            {
                case EnumMessageBox.Question:
                    return MessageBox.Show(owner, message, "Configurador ConectorWebApi", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                case EnumMessageBox.Warning:
                    return MessageBox.Show(owner, message, "Configurador ConectorWebApi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Information, and any value not matched above, ends here with an OK button.
                default:
                    return MessageBox.Show(owner, message, "Configurador ConectorWebApi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
