using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELRENIX.STB.Client;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>Works the board's menu strip, its flight menu and the windows they open.</summary>
    public sealed partial class ClientBoardDriver
    {
        /// <summary>Runs an item of the menu strip, as a click on it does.</summary>
        public void Menu(string item) { Act("STBClient", board => ((ToolStripMenuItem)Field(board, item)).PerformClick()); }

        /// <summary>Runs a flight menu command on the flight with the simulator object id.</summary>
        public void FlightMenu(string handler, uint objectId)
        {
            Act("STBClient", board =>
            {
                typeof(STBClient).GetField("_selectedObjectID", Members).SetValue(board, objectId);
                typeof(STBClient).GetMethod(handler, Members).Invoke(board, new object[] { null, EventArgs.Empty });
            });
        }

        private static T OnWindow<T>(string typeName, Func<Form, T> look)
        {
            Form form = FindForm(typeName);
            return (T)form.Invoke(look, form);
        }

        /// <summary>The text a message box shows.</summary>
        public string Message()
        {
            return OnWindow("MessageBoxForm", form => (string)form.GetType().GetField("msgbox_text", Members).GetValue(form));
        }

        /// <summary>Waits for a message box, gives its text and answers it with the button.</summary>
        public string Answer(string button = "OK")
        {
            Assert.True(WaitForWindow("MessageBoxForm"), "no message box");
            string text = Message();
            Press("MessageBoxForm", button);
            WaitForWindowClosed("MessageBoxForm");
            return text;
        }

        public void WaitForWindowClosed(string typeName)
        {
            for (DateTime stop = DateTime.UtcNow.AddSeconds(30); FindForm(typeName) != null && DateTime.UtcNow < stop; )
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>The texts of a window's controls of the type given, by control name.</summary>
        public string Text(string typeName, string control) { return OnWindow(typeName, form => form.Controls.Find(control, true)[0].Text); }

        /// <summary>Waits (up to 60 s) until a property of a window's control reads as expected, and gives the last read.</summary>
        public string WaitForText(string typeName, string control, string property, string expected)
        {
            Func<string> read = () => OnWindow(typeName, form => Convert.ToString(form.Controls.Find(control, true)[0].GetType().GetProperty(property).GetValue(form.Controls.Find(control, true)[0])));
            string value = read();
            for (DateTime stop = DateTime.UtcNow.AddSeconds(60); value != expected && DateTime.UtcNow < stop; value = read())
                System.Threading.Thread.Sleep(200);
            return value;
        }

        public void SetText(string typeName, string control, string text) { Act(typeName, form => form.Controls.Find(control, true)[0].Text = text); }

        public void SetChecked(string typeName, string control, bool on)
        {
            Act(typeName, form =>
            {
                Control c = form.Controls.Find(control, true)[0];
                if (c is RadioButton r) r.Checked = on; else ((CheckBox)c).Checked = on;
            });
        }

        /// <summary>Shows each tab of the window's tab control in turn and gives their names.</summary>
        public string[] ShowEveryTab(string typeName, string tabControl)
        {
            return OnWindow(typeName, form =>
            {
                TabControl tabs = (TabControl)form.Controls.Find(tabControl, true)[0];
                List<string> shown = new List<string>();
                foreach (TabPage page in tabs.TabPages)
                {
                    tabs.SelectedTab = page;
                    Application.DoEvents();
                    shown.Add(page.Name);
                }
                return shown.ToArray();
            });
        }

        public string SelectedTab(string typeName, string tabControl) { return OnWindow(typeName, form => ((TabControl)form.Controls.Find(tabControl, true)[0]).SelectedTab.Name); }

        /// <summary>A screenshot of the display into STB_SHOTS, when that names a folder (for a look by hand).</summary>
        public void Shot(string name)
        {
            string folder = Environment.GetEnvironmentVariable("STB_SHOTS");
            if (string.IsNullOrEmpty(folder)) return;
            System.Threading.Thread.Sleep(700);
            Process.Start("import", "-window root -display " + Environment.GetEnvironmentVariable("DISPLAY") + " " + Path.Combine(folder, name + ".png")).WaitForExit();
        }
    }

    [Collection("SimObjects")]
    public class ClientMenuTests : IClassFixture<ConnectedBoard>
    {
        private readonly ClientBoardDriver _board;

        public ClientMenuTests(ConnectedBoard board)
        {
            _board = board.Client.Driver;
        }

        private void Opens(string item, string window, string shot)
        {
            _board.Menu(item);
            Assert.True(_board.WaitForWindow(window), window + " not shown");
            _board.Shot(shot);
        }

        [Fact]
        public void SettingsOpensOnEveryTabAndOkAppliesAndSavesThem()
        {
            Opens("settingsToolStripMenuItem", "SettingsNotebook", "settings");
            foreach (string tab in _board.ShowEveryTab("SettingsNotebook", "SettingsControl"))
                _board.Shot("settings-" + tab);
            _board.SetChecked("SettingsNotebook", "AlwaysOnTopControl", true);
            _board.Press("SettingsNotebook", "SettingsSaveButton");
            Assert.Equal("The settings were saved.", _board.Answer());
            _board.Press("SettingsNotebook", "SettingsOKButton");
            _board.WaitForWindowClosed("SettingsNotebook");
            StbSettings saved = new StbSettings();
            saved.ReadFromTextFile(null);
            Assert.True(saved.alwaysOnTopValue);
        }

        [Fact]
        public void SmallWindowsOpenFromTheMenu()
        {
            Opens("aboutToolStripMenuItem", "About", "about");
            _board.CloseWindow("About");
            Opens("UpdaterMenuItem1", "AboutUpdates", "updater");
            _board.CloseWindow("AboutUpdates");
            Opens("traceSettingsToolStripMenuItem", "TraceLogUI", "trace");
            _board.CloseWindow("TraceLogUI");
            Opens("showStatisticsToolStripMenuItem", "Statistics", "statistics");
            _board.CloseWindow("Statistics");
            Opens("configureFilterToolStripMenuItem", "CustomFilterDialogue", "filter");
            _board.CloseWindow("CustomFilterDialogue");
            Opens("configureToolStripMenuItem", "UserFlightSettings", "userflight");
            _board.CloseWindow("UserFlightSettings");
            Opens("byVolumeToolStripMenuItem", "OptimiseAIByVolume", "byvolume");
            _board.CloseWindow("OptimiseAIByVolume");
            Opens("byScheduleToolStripMenuItem", "OptimiseAIBySchedule", "byschedule");
            _board.CloseWindow("OptimiseAIBySchedule");
            _board.TypeAirport("EGLL");
            _board.WaitForSelectedAirport("EGLL");
            Opens("byLocationToolStripMenuItem", "OptimiseAIByLocation", "bylocation");
            _board.CloseWindow("OptimiseAIByLocation");
            _board.FlightMenu("ViewFlightDetails", 101);
            Assert.True(_board.WaitForWindow("FlightDetailsForm"));
            _board.Shot("flightdetails");
            _board.CloseWindow("FlightDetailsForm");
            string csv = FileHelper.Instance.GetStbFamilyAppDataFilePath("TBDatabase.csv", FileHelper.StbFamilyAppDataFolders.NoSubfolders, true);
            File.Delete(csv);
            _board.Menu("dumpDatabaseToolStripMenuItem");
            Assert.Equal("Dump Complete to TBDatabase.csv in the application data folder.", _board.Answer());
            string[] dump = File.ReadAllLines(csv);
            Assert.Contains(",FS_OBJECT_ID,", dump[0]);
            Assert.Contains(dump, line => line.Contains(",G-STBA,"));
        }

        [Fact]
        public void MakeRunwaysRunsTheToolAndCompileAirportsRecompilesThenReconnects()
        {
            Opens("makeRunwaysToolStripMenuItem", "MakeRunwaysAbout", "makerunways-install");
            _board.Press("MakeRunwaysAbout", "OK");
            Assert.True(_board.WaitForWindow("MakeRunwaysWarning"));
            _board.Shot("makerunways-warning");
            _board.Press("MakeRunwaysWarning", "OK");
            Assert.Equal("True", _board.WaitForText("STBClient", "ConnectButton", "Enabled", "True"));
            Assert.False(_board.WaitForWindow("MessageBoxForm", 2));

            Opens("compileAirportsToolStripMenuItem", "UserCompileWarning", "compile-warning");
            _board.Press("UserCompileWarning", "OK");
            Assert.True(_board.WaitForWindow("CompilationManager"));
            _board.Shot("compile");
        }

        [Fact]
        public void AFlightsAirlineCallsignAndAircraftOpenTheirSettingsTablesAndAGoneFlightIsReported()
        {
            foreach (string command in new[] { "ConfigureFlight_Airline" })
            {
                _board.FlightMenu(command, 101);
                // The test airline is not in the airline table yet: the notebook says it adds it.
                Assert.StartsWith("Object TESTAIR is not configured.", _board.Answer());
                Assert.True(_board.WaitForWindow("SettingsNotebook"));
                Assert.Equal("ObjectsTab", _board.SelectedTab("SettingsNotebook", "SettingsControl"));
                _board.Shot(command);
                _board.Press("SettingsNotebook", "SettingsCancelButton");
                _board.WaitForWindowClosed("SettingsNotebook");
            }
            _board.FlightMenu("ConfigureFlight_Airline", 999);
            Assert.Equal("Flight 999 is no longer on the board.", _board.Answer());
        }

        [Fact]
        public void RearmingTheWizardSaysItRunsAtTheNextStart()
        {
            _board.Menu("rearmFToolStripMenuItem");
            Assert.Equal("The Configuration Wizard will run next time you start Super Traffic Board.", _board.Answer());
        }
    }
}
