/*
 * Drives the configuration tool's connector screens through Ui. Each test opens the main window on
 * the data files copied into the working directory, works private controls by name, and checks the
 * grid or the settings.json read back after a save. Modal prompts and message boxes are answered
 * by a Ui.Dialogs timer, so a test that expects them wraps its steps in one and reads its Messages
 * afterwards. Saving takes two clicks: the sub screen's btnSave hands the entry back to the list,
 * and SavedEngines then presses the list's btnSalvar before reading the file.
 */
using ConfigConectorWebApi;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The connector's engines as frmConfig opens them: list, add, edit, schedule delete, save.
    /// </summary>
    public class ConectorTests
    {
        /// <summary>
        /// The list screen must be the current screen in pnlConteiner here, so call this only after
        /// the sub screen has saved. Otherwise the cast inside Ui.Screen fails.
        /// </summary>
        private static JToken SavedEngines(frmConfig main)
        {
            Ui.Click(Ui.Screen<frmConfigConector>(main), "btnSalvar");
            return Ui.ReadJson("settings.json")["Engines"];
        }

        /// <summary>
        /// The stored data holds one engine, so the grid shows a single row whose IntegrationType
        /// cell is the stored partner's key.
        /// </summary>
        [Fact]
        public void MainWindowOpensOnTheEnginesOfSettings()
        {
            using (frmConfig main = Ui.Open())
            {
                DataGridView grid = Ui.Get<DataGridView>(Ui.Screen<frmConfigConector>(main), "dgvEngines");
                Assert.True(main.Visible);
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("aleph", grid.Rows[0].Cells["IntegrationType"].Value);
            }
        }

        /// <summary>
        /// The tree's right-click handler is called directly to pick the node that the context menu
        /// acts on. Each menu click shows the text prompt, and the test sets Ui.Dialogs.Input just
        /// before each click.
        /// </summary>
        [Fact]
        public void AddedEngineWithAnApplicationIdIsSaved()
        {
            using (frmConfig main = Ui.Open())
            using (Ui.Dialogs dialogs = new Ui.Dialogs())
            {
                Ui.Click(Ui.Screen<frmConfigConector>(main), "btnAdicionar");
                frmConfigConectorSub sub = Ui.Screen<frmConfigConectorSub>(main);
                Ui.Type(sub, "txtEmpresa", "2");
                Ui.Type(sub, "txtRevenda", "3");
                TreeView tree = Ui.Get<TreeView>(sub, "treeView1");
                Ui.Call(sub, "treeView1_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes["order"], MouseButtons.Right, 1, 0, 0));
                dialogs.Input = "";
                Ui.Get<ToolStripMenuItem>(sub, "AdicionarApplicationId").PerformClick();
                dialogs.Input = "app-new";
                Ui.Get<ToolStripMenuItem>(sub, "AdicionarApplicationId").PerformClick();
                dialogs.Input = "app-gone";
                Ui.Get<ToolStripMenuItem>(sub, "AdicionarApplicationId").PerformClick();
                Ui.Call(sub, "treeView1_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(tree.Nodes["order"].Nodes["ApplicationIds"].Nodes["app-gone"], MouseButtons.Right, 1, 0, 0));
                Ui.Get<ToolStripMenuItem>(sub, "Excluir").PerformClick();
                Ui.Get<ToolStripMenuItem>(sub, "Excluir").PerformClick();
                Ui.Click(sub, "btnSave");

                // Index 1 because the new engine is appended after the one engine already stored.
                JToken added = SavedEngines(main)[1];
                Assert.Equal(2, (int)added["Empresa"]);
                Assert.Equal("linxecommerce", (string)added["IntegrationType"]);
                // All 16 schedule rows of a new entry are saved, not only the active ones, and the
                // ApplicationIds sit on the row whose CanonicalModel is order.
                Assert.Equal(16, added["Plugin"]["Schedulers"].Count());
                Assert.Equal(new[] { "app-new" }, added["Plugin"]["Schedulers"].Single(s => (string)s["CanonicalModel"] == "order")["ApplicationIds"].Select(a => (string)a["ApplicationId"]));
            }
        }

        /// <summary>
        /// Single() proves that the edit replaces the stored engine instead of appending a copy.
        /// The Application check proves that sections outside Engines are written back unchanged.
        /// </summary>
        [Fact]
        public void EditedEngineIsSavedInPlaceKeepingOtherSections()
        {
            using (frmConfig main = Ui.Open())
            using (new Ui.Dialogs())
            {
                frmConfigConectorSub sub = Ui.Edit(main);
                Ui.Type(sub, "txtNomeDoConector", "Storex");
                Ui.Click(sub, "btnSave");

                JToken engines = SavedEngines(main);
                Assert.Equal("Storex", (string)engines.Single()["ConnectorName"]);
                Assert.Equal("Conector", (string)Ui.ReadJson("settings.json")["Application"]["Name"]);
            }
        }

        [Fact]
        public void DeletedScheduleRowLeavesTheSavedEngine()
        {
            using (frmConfig main = Ui.Open())
            using (Ui.Dialogs dialogs = new Ui.Dialogs())
            {
                frmConfigConectorSub sub = Ui.Edit(main);
                // On opening an edit, the grid's first row is selected, so this deletes it. Of the
                // stored engine's schedules, only stock must remain.
                Ui.Get<ToolStripMenuItem>(sub, "ExcluirToolStripMenuItem").PerformClick();
                Ui.Click(sub, "btnSave");

                JToken schedulers = SavedEngines(main)[0]["Plugin"]["Schedulers"];
                Assert.Equal(new[] { "stock" }, schedulers.Select(s => (string)s["CanonicalModel"]));

                // A new entry's first row, selected from the start, is not in any saved engine.
                Ui.Click(Ui.Screen<frmConfigConector>(main), "btnAdicionar");
                // A new entry's rows exist only on screen, so the delete finds no match in the
                // stored engines and reports the not-found message instead of removing anything.
                Ui.Get<ToolStripMenuItem>(Ui.Screen<frmConfigConectorSub>(main), "ExcluirToolStripMenuItem").PerformClick();
                Assert.EndsWith("não encontrado!!!!!", dialogs.Messages.Last());
            }
        }

        /// <summary>
        /// Three refusals are checked in order: an empty connector name, Empresa 0, and a new entry
        /// whose Empresa, Revenda and partner equal those of the stored engine.
        /// </summary>
        [Fact]
        public void EmptyRequiredFieldZeroEmpresaAndTakenKeyAreRefused()
        {
            using (frmConfig main = Ui.Open())
            using (Ui.Dialogs dialogs = new Ui.Dialogs())
            {
                frmConfigConectorSub sub = Ui.Edit(main);
                Ui.Type(sub, "txtNomeDoConector", "");
                Ui.Click(sub, "btnSave");
                Ui.Type(sub, "txtNomeDoConector", "Apollo");
                Ui.Type(sub, "txtEmpresa", "0");
                Ui.Click(sub, "btnSave");
                // A refused save leaves the sub screen showing, which is why the second attempt
                // can keep typing into the same form.
                Assert.Same(sub, Ui.Screen<Form>(main));

                Ui.Click(sub, "btnCancelar");
                Ui.Click(Ui.Screen<frmConfigConector>(main), "btnAdicionar");
                frmConfigConectorSub insert = Ui.Screen<frmConfigConectorSub>(main);
                Ui.Type(insert, "txtEmpresa", "1");
                Ui.Type(insert, "txtRevenda", "1");
                // Index 0 is the partner of the stored engine, so with Empresa 1 and Revenda 1 the
                // key is already taken.
                Ui.Get<ComboBox>(insert, "comboBoxIntegrationType").SelectedIndex = 0;
                Ui.Click(insert, "btnSave");

                // The empty-name message comes first and the zero-Empresa message second. The
                // duplicate-key message is the last one, and settings.json still has its single
                // engine because no refused entry reached the file.
                Assert.Equal(new[] { "Por favor informar o campo obrigatório!!!!", "Por favor informar uma empresa maior que Zero!!!!" }, dialogs.Messages.Take(2));
                Assert.StartsWith("Por favor informar outra Empresa: 1 e Revenda: 1 para este Parceiro: ALEPH", dialogs.Messages.Last());
                Assert.Single(Ui.ReadJson("settings.json")["Engines"]);
            }
        }
    }
}
