using System.Windows.Forms;

namespace ConfigConectorWebApi.Utils
{
    public static class DataGridViewUtil
    {
        /// <summary>
        /// Unbinds the grid, so binding the same list again after it changed shows its rows anew.
        /// </summary>
        public static void ClearGrid(DataGridView grid)
        {
            grid.DataSource = null;
            grid.Rows.Clear();
        }
    }
}
