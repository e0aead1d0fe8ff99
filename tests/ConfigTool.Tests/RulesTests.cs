/*
 * Checks the tool's input rules: the Validation key-press handlers, the defaults that a partner
 * choice writes into the schedule grid, and how the grid's cell editor and a stored engine's
 * values behave. Key rules are tested through Refused, where a KeyPress left with Handled set
 * counts as refused. The grid tests read the rows straight from the DataGridView's DataSource
 * list.
 */
using ConfigConectorWebApi;
using ConfigConectorWebApi.Class;
using ConfigConectorWebApi.Model.Conector;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ConfigTool.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The handler receives a TextBox as sender, holding the given text, so rules that look at
        /// the current text can be exercised, such as refusing a second decimal separator.
        /// </summary>
        private static bool Refused(KeyPressEventHandler handler, string text, char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            handler(new TextBox { Text = text }, e);
            return e.Handled;
        }

        [Fact]
        public void KeyPressRules()
        {
            // Int refuses letters and takes digits. Double takes ',' after "1" but refuses it
            // after "1.5", which already has a separator. String takes ':' but refuses a space.
            Assert.True(Refused(Validation.Control_KeyPressInt, "", 'a'));
            Assert.False(Refused(Validation.Control_KeyPressInt, "", '7'));
            Assert.False(Refused(Validation.Control_KeyPressDouble, "1", ','));
            Assert.True(Refused(Validation.Control_KeyPressDouble, "1.5", ','));
            Assert.False(Refused(Validation.Control_KeyPressString, "", ':'));
            Assert.True(Refused(Validation.Control_KeyPressString, "", ' '));
        }

        /// <summary>
        /// The DataSource is the live row list, so each call sees the changes the combo handler has
        /// just made.
        /// </summary>
        private static List<SchedulerSubGrid> Rows(frmConfigConectorSub sub)
        {
            return (List<SchedulerSubGrid>)Ui.Get<DataGridView>(sub, "dgvSchedules").DataSource;
        }

        /// <summary>
        /// A new entry starts on its default partner with every row active and LimitRegisterSend at
        /// -1. Index 0 then sets the partner's path and label and activates five models, each with
        /// a limit of 300. Index 3 activates none.
        /// </summary>
        [Fact]
        public void IntegrationTypeSetsPathAndActiveModels()
        {
            using (frmConfig main = Ui.Open())
            {
                Ui.Click(Ui.Screen<frmConfigConector>(main), "btnAdicionar");
                frmConfigConectorSub sub = Ui.Screen<frmConfigConectorSub>(main);
                ComboBox type = Ui.Get<ComboBox>(sub, "comboBoxIntegrationType");
                Assert.Equal("LINXECOMMERCE", type.SelectedItem);
                Assert.Equal("https://api.bus.example/v1", sub.Controls.Find("txtPathAPI", true)[0].Text);
                Assert.All(Rows(sub), r => Assert.True(r.Active && r.LimitRegisterSend == -1));

                type.SelectedIndex = 0;
                Assert.Equal("https://crm.partner-a.example/v2/bus", sub.Controls.Find("txtPathAPI", true)[0].Text);
                Assert.Equal("Aleph (Barramento)", Ui.Get<Label>(sub, "lblBarramento").Text);
                Assert.Equal(new[] { "feedback", "order", "price", "stock", "fulfillmentStatus" }, Rows(sub).Where(r => r.Active).Select(r => r.CanonicalModel));
                Assert.All(Rows(sub).Where(r => r.Active), r => Assert.Equal(300, r.LimitRegisterSend));

                type.SelectedIndex = 3;
                Assert.DoesNotContain(Rows(sub), r => r.Active);
            }
        }

        /// <summary>
        /// The grid reuses one editor TextBox. The handler runs first for the integer column
        /// Threads, then for the text column CanonicalModelVersion. A '.' must still be accepted
        /// afterwards, so the key rule attached for Threads has to be detached when the next column
        /// takes the editor.
        /// </summary>
        [Fact]
        public void AScheduleCellEditorKeepsNoKeyRuleOfAnotherColumn()
        {
            using (frmConfig main = Ui.Open())
            {
                frmConfigConectorSub sub = Ui.Edit(main);
                DataGridView grid = Ui.Get<DataGridView>(sub, "dgvSchedules");
                TextBox editor = new TextBox();
                foreach (string column in new[] { "Threads", "CanonicalModelVersion" })
                {
                    grid.CurrentCell = grid.Rows[0].Cells[column];
                    Ui.Call(sub, "dgvSchedules_EditingControlShowing", grid, new DataGridViewEditingControlShowingEventArgs(editor, grid.DefaultCellStyle));
                }

                KeyPressEventArgs point = new KeyPressEventArgs('.');
                // OnKeyPress is protected, so reflection raises KeyPress on the editor as real
                // typing would.
                typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(editor, new object[] { point });
                Assert.False(point.Handled);
            }
        }

        /// <summary>
        /// The stored engine opens on its own partner, and its stock row shows that partner's
        /// values: 65 for DeliveryRepeatTime, 3 for DeliveryAttempts and 300 for LimitRegisterSend.
        /// </summary>
        [Fact]
        public void StoredEngineOfAnotherPartnerGetsItsZeroDefaults()
        {
            using (frmConfig main = Ui.Open())
            {
                frmConfigConectorSub sub = Ui.Edit(main);
                SchedulerSubGrid stock = Rows(sub).Single(r => r.CanonicalModel == "stock");
                Assert.Equal("ALEPH", Ui.Get<ComboBox>(sub, "comboBoxIntegrationType").SelectedItem);
                Assert.Equal(65, stock.DeliveryRepeatTime);
                Assert.Equal(3, stock.DeliveryAttempts);
                Assert.Equal(300, stock.LimitRegisterSend);

                // A blank row added to the grid has no model yet; a partner change leaves it as it is.
                Ui.Get<ToolStripMenuItem>(sub, "adicionarToolStripMenuItem").PerformClick();
                // Index 2 activates only order and stock. The blank row added above stays inactive
                // because it has no model to match.
                Ui.Get<ComboBox>(sub, "comboBoxIntegrationType").SelectedIndex = 2;
                Assert.Equal(new[] { "order", "stock" }, Rows(sub).Where(r => r.Active).Select(r => r.CanonicalModel));
            }
        }
    }
}
