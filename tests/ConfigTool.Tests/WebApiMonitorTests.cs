/*
 * Drives the configuration tool's forms through the Ui helpers and checks the JSON files they
 * write. Each test opens the main form, reaches a settings screen from its submenu, checks the
 * values it loaded, edits some fields and presses save. The files are read only after both using
 * blocks have disposed the forms and the Dialogs scope. Each test asserts on edited values and on
 * values no one typed, so a save that drops untouched settings fails.
 */
using ConfigConectorWebApi;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The web API's and the monitor's settings screens, opened from frmConfig's submenu.
    /// </summary>
    public class WebApiMonitorTests
    {
        /// <summary>
        /// btnConfig is clicked before the screen's own button. Ui.Screen then finds the opened
        /// form of type T from the main form.
        /// </summary>
        private static T OpenFromMenu<T>(frmConfig main, string button) where T : Form
        {
            Ui.Click(main, "btnConfig");
            Ui.Click(main, button);
            return Ui.Screen<T>(main);
        }

        [Fact]
        public void WebApiScreenLoadsAndSavesBothFiles()
        {
            using (frmConfig main = Ui.Open())
            using (new Ui.Dialogs())
            {
                frmConfigConectorWebApi screen = OpenFromMenu<frmConfigConectorWebApi>(main, "btnConfigConectorWebApi");
                // "aud" and the single scheduler row come from the files the screen loads, so
                // these checks fail if loading breaks.
                Assert.Equal("aud", screen.Controls.Find("txtAudience", true)[0].Text);
                Assert.Equal(1, Ui.Get<DataGridView>(screen, "dgvSchedulers").Rows.Count);
                Ui.Type(screen, "txtAudience", "aud2");
                Ui.Type(screen, "txtApplicationName", "Monitor");
                Ui.Click(screen, "btnSalvar");
            }
            JObject appSettings = Ui.ReadJson("appsettings.json");
            JObject clientSettings = Ui.ReadJson("clientSettings.json");
            Assert.Equal("aud2", (string)appSettings["TokenClients"]["Audience"]);
            // "u1" and "kept" were never typed on the screen, so these lines check that saving
            // keeps fields the screen did not edit.
            Assert.Equal("u1", (string)appSettings["TokenClients"]["TokenConfigurations"][0]["UserToken"]);
            Assert.Equal("kept", (string)appSettings["TokenClients"]["Secret"]);
            Assert.Equal("Monitor", (string)clientSettings["Plugin"]["ApplicationName"]);
            // The scheduler's interval of 60 was not edited either and must come back unchanged
            // from clientSettings.json.
            Assert.Equal(60, (int)clientSettings["Plugin"]["Schedulers"][0]["IntervalToRun"]["TimeIntervalMonitorService"]);
        }

        [Fact]
        public void MonitorScreenLoadsAndSavesItsClients()
        {
            using (frmConfig main = Ui.Open())
            using (new Ui.Dialogs())
            {
                frmConfigMonitorador screen = OpenFromMenu<frmConfigMonitorador>(main, "btnConfigMonitorador");
                DataGridView grid = Ui.Get<DataGridView>(screen, "dgvClientes");
                Assert.Equal("Cliente 1", grid.Rows[0].Cells["Nome"].Value);
                grid.Rows[0].Cells["Nome"].Value = "Cliente 2";
                Ui.Click(screen, "btnSalvar");
            }
            // Single() throws unless the file holds exactly one client, so the renamed row must
            // replace "Cliente 1" rather than be added beside it.
            JToken cliente = Ui.ReadJson("AppConfig/SettingsClient.json")["Cliente"].Single();
            Assert.Equal("Cliente 2", (string)cliente["Nome"]);
            // The client's UserToken was not edited and must survive the save.
            Assert.Equal("u1", (string)cliente["ConectorApollo"]["UserToken"]);
        }
    }
}
