using System.Windows.Forms;

namespace ConfigConectorWebApi.Class
{
    /// <summary>
    /// Field checks shared by the screens. Errors are left on the ErrorProvider, where the caller
    /// reads them back with GetError.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Sets the error on a blank box and clears it on a filled one.
        /// </summary>
        public static void ValidateRequiredTextBoxField(ErrorProvider errorProvider, TextBox textBox)
        {
            errorProvider.SetError(textBox, string.IsNullOrWhiteSpace(textBox.Text) ? "Por favor informar o campo obrigatório!!!!" : "");
        }

        /// <summary>
        /// Names, times and JSON keys: letters, digits and : . _ - / only.
        /// </summary>
        public static void Control_KeyPressString(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsControl(e.KeyChar) || char.IsLetterOrDigit(e.KeyChar) || ":._-/".IndexOf(e.KeyChar) >= 0);
        }

        public static void Control_KeyPressInt(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar));
        }

        /// <summary>
        /// Digits and a single decimal separator, comma or point.
        /// </summary>
        public static void Control_KeyPressDouble(object sender, KeyPressEventArgs e)
        {
            string text = (sender as Control)?.Text ?? "";
            bool separator = (e.KeyChar == ',' || e.KeyChar == '.') && text.IndexOfAny(new[] { ',', '.' }) < 0;
            e.Handled = !(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || separator);
        }
    }
}
