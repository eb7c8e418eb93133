using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PELRENIX.STB.Client;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The client as a user starts it: its own Main, run in an application domain of its own so that
    /// the client is the entry assembly (the product name picks the registry, StartupPath finds the
    /// exe.config), on a window thread of its own. The board is worked through ClientBoardDriver.
    /// </summary>
    internal sealed class ClientBoardSession : IDisposable
    {
        private readonly AppDomain _domain;
        private readonly Thread _windowThread;
        private Exception _mainFailure;
        public readonly ClientBoardDriver Driver;

        /// <param name="userRegistry">The folder of Mono's user registry store for the client: the
        /// first-run flag lives there.</param>
        /// <param name="wizardHasRun">Sets the flag the setup wizard leaves before the start.</param>
        public ClientBoardSession(string userRegistry, bool wizardHasRun)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            PutClientInTestHostFolder(false);
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "TrafficBoardFrontEnd.exe.config") };
            _domain = AppDomain.CreateDomain("STB Client", null, setup);
            Driver = (ClientBoardDriver)_domain.CreateInstanceAndUnwrap(typeof(ClientBoardDriver).Assembly.FullName, typeof(ClientBoardDriver).FullName);
            Driver.UseUserRegistry(userRegistry, wizardHasRun);
            _windowThread = new Thread(() =>
            {
                try { _domain.ExecuteAssembly(Path.Combine(folder, "TrafficBoardFrontEnd.exe")); }
                catch (Exception e) { _mainFailure = e; }
            });
            _windowThread.SetApartmentState(ApartmentState.STA);
            _windowThread.Start();
        }

        /// <summary>
        /// The exe.config editors (PELRENIX.STB.ExeConfigurator) open the client's exe.config in Application.StartupPath, the test host's folder:
        /// the client's exe and its exe.config go there (a fresh copy of the config when asked).
        /// </summary>
        internal static void PutClientInTestHostFolder(bool freshConfig)
        {
            string hostExe = Path.Combine(System.Windows.Forms.Application.StartupPath, "TrafficBoardFrontEnd.exe");
            if (!File.Exists(hostExe)) File.WriteAllText(hostExe, "");
            if (freshConfig || !File.Exists(hostExe + ".config"))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrafficBoardFrontEnd.exe.config"), hostExe + ".config", true);
        }

        /// <summary>
        /// Runs a test of a client started afresh: it gets a user registry folder and a data home (user.config) of its
        /// own; the data home is put back after.
        /// </summary>
        internal static void OnOwnHome(string name, Action<string> test)
        {
            UtilitiesTestEnvironment.Init();
            string registry = Path.Combine(UtilitiesTestEnvironment.Root, name + "-" + Guid.NewGuid().ToString("N"));
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", registry + "-local");
            try { test(registry); }
            finally { Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome); }
        }

        /// <summary>Makes another driver of the board inside the client's application domain.</summary>
        public T Open<T>() where T : MarshalByRefObject { return (T)_domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName); }

        /// <summary>
        /// Closes the board (as its window's close does), leaving changed settings unsaved when it
        /// asks, and waits for Main to end.
        /// </summary>
        public void Dispose()
        {
            if (_windowThread.IsAlive)
                Driver.CloseBoard();
            if (!_windowThread.Join(TimeSpan.FromSeconds(3)) && Driver.WaitForWindow("SaveBeforeExit", 5))
                Driver.Press("SaveBeforeExit", "DiscardButton");
            bool ended = _windowThread.Join(TimeSpan.FromSeconds(30));
            AppDomain.Unload(_domain);
            Assert.True(ended, "the client's Main did not return");
            Assert.Null(_mainFailure);
        }

        /// <summary>The simulator's camera file (other tests read it: remove it when done).</summary>
        public static string CameraFile
        {
            get { return FileHelper.Instance.GetSimAppDataFilePath(FileHelper.SIM_APP_DATA_FILES.CameraConfig); }
        }

        /// <summary>
        /// The simulator for the board: the test simulator folder compiled, its camera file with the
        /// View AI camera deployed, a stand-in state file and a fresh place for the client's
        /// per-user settings (user.config). Returns the state file's path.
        /// </summary>
        public static string MakeSimulator(SimObjectsTestSim sim)
        {
            sim.WriteSimulator();
            Assert.Equal(PELRENIX.Simulator.Objects.CompilationManager.SUCCESS_MESSAGE, SimObjectsCompileTests.Compile());
            File.WriteAllLines(CameraFile, new[] {
                "[CameraDefinition.001]", "Title=AI Planes", "Guid={75A8357E-AB58-4294-9416-90C73FAFDD90}", "HotKeySelect=3", "CycleHidden=No" });
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(sim.Root, "local-" + Guid.NewGuid().ToString("N")));

            // 07:30 on a Monday: the test jet (G-STBA) waits at Heathrow for its 08:00 flight 123 to
            // Manchester, an A320 from Manchester is 15 minutes out; the jet's 10:00 flight 124
            // back from Manchester is only in the compiled schedule.
            string state = Path.Combine(sim.Root, "state-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(state, new[] {
                "[sim]", "ApplicationName=Lockheed Martin® Prepar3D® v5", "ApplicationVersion=5.3.17.28160", "SimConnectVersion=5.3.0.0",
                "Sim=1", "Pause=0", "ZULU TIME=27000", "LOCAL TIME=27000", "ZULU DAY OF WEEK=1", "LOCAL DAY OF WEEK=1",
                "ABSOLUTE TIME=63852996600", "TIME ZONE OFFSET=0", "AirlineDensity=100", "GADensity=100",
                "[user 1]", "TITLE=User Plane", "PLANE LATITUDE=51.4705", "PLANE LONGITUDE=-0.4545", "SIM ON GROUND=1", "BRAKE PARKING POSITION=1", "PUSHBACK STATE=3",
                "[aircraft 101]", "TITLE=" + SimObjectsTestSim.AircraftTitle, "ATC ID=" + SimObjectsTestSim.Registration, "ATC AIRLINE=TESTAIR",
                "ATC FLIGHT NUMBER=123", "ATC TYPE=TESTJET", "ATC MODEL=TJ1", "AI TRAFFIC FROMAIRPORT=EGLL", "AI TRAFFIC TOAIRPORT=EGCC",
                "AI TRAFFIC CURRENT AIRPORT=EGLL", "AI TRAFFIC STATE=sleep", "AI TRAFFIC ETD=1800", "AI TRAFFIC ETA=5400",
                "PLANE LATITUDE=51.4700", "PLANE LONGITUDE=-0.4543", "SIM ON GROUND=1",
                "[aircraft 102]", "TITLE=Airbus A320", "ATC ID=G-EUUA", "ATC AIRLINE=SPEEDBIRD", "ATC FLIGHT NUMBER=1388", "ATC TYPE=AIRBUS",
                "ATC MODEL=A320", "AI TRAFFIC FROMAIRPORT=EGCC", "AI TRAFFIC TOAIRPORT=EGLL", "AI TRAFFIC STATE=enroute",
                "AI TRAFFIC ETD=-1800", "AI TRAFFIC ETA=900", "PLANE LATITUDE=51.60", "PLANE LONGITUDE=-0.80", "PLANE ALTITUDE=6000",
                "AIRSPEED TRUE=250", "SIM ON GROUND=0" });
            Environment.SetEnvironmentVariable("STB_SIMCONNECT_STATE", state);
            return state;
        }

    }

    /// <summary>
    /// Works the board from inside the client's application domain: every look and every action
    /// runs on the board's window thread; actions are posted, so a window they open does not hold
    /// the test.
    /// </summary>
    public sealed partial class ClientBoardDriver : MarshalByRefObject
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public override object InitializeLifetimeService() { return null; }

        /// <summary>
        /// Mono fixes its user registry store from HOME once per domain; this points the client's at
        /// the folder, and sets the first-run flag there when asked.
        /// </summary>
        public void UseUserRegistry(string folder, bool wizardHasRun)
        {
            Type keyHandler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            keyHandler.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, folder);
            if (wizardHasRun)
                RegistryFactory.Vend(RegistryFactory.StbFamilyRegType.STB).Set(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
        }

        private static Form FindForm(string typeName)
        {
            for (int i = 0; i < Application.OpenForms.Count; i++)
            {
                Form form = Application.OpenForms[i];
                for (Type type = form.GetType(); type != null; type = type.BaseType)
                    if (type.Name == typeName && form.Visible && form.IsHandleCreated)
                        return form;
            }
            return null;
        }

        private static Form Board { get { return FindForm("STBClient"); } }

        /// <summary>Waits (up to 30 s unless given) until a window of the type is shown.</summary>
        public bool WaitForWindow(string typeName, int seconds = 30)
        {
            DateTime stop = DateTime.UtcNow.AddSeconds(seconds);
            while (FindForm(typeName) == null && DateTime.UtcNow < stop)
                Thread.Sleep(100);
            return FindForm(typeName) != null;
        }

        /// <summary>Waits (up to 30 s) until the read value is the one expected, and gives the last one read.</summary>
        private static T WaitFor<T>(T expected, Func<T> read, Func<T, T, bool> same)
        {
            T value = read();
            for (DateTime stop = DateTime.UtcNow.AddSeconds(30); !same(expected, value) && DateTime.UtcNow < stop; value = read())
                Thread.Sleep(200);
            return value;
        }

        public string WaitForConnectionState(string expected) { return WaitFor(expected, ConnectionState, string.Equals); }

        public string WaitForSelectedAirport(string expected) { return WaitFor(expected, SelectedAirport, string.Equals); }

        /// <summary>
        /// Waits until the grid shows the rows given (see Rows), in that order or in any, and gives
        /// the rows last shown (sorted when the order does not count).
        /// </summary>
        public string[] WaitForRows(string grid, bool inOrder, string[] expected, params string[] columns)
        {
            Func<string[]> read = () => inOrder ? Rows(grid, columns) : Rows(grid, columns).OrderBy(r => r, StringComparer.Ordinal).ToArray();
            return WaitFor(inOrder ? expected : expected.OrderBy(r => r, StringComparer.Ordinal).ToArray(), read, (a, b) => a.SequenceEqual(b));
        }

        private static T Look<T>(Func<Form, T> look)
        {
            Form board = Board;
            return (T)board.Invoke(look, board);
        }

        private static void Act(string typeName, Action<Form> action)
        {
            Form form = FindForm(typeName);
            form.BeginInvoke(action, form);
        }

        private static Control Find(Form board, string name) { return board.Controls.Find(name, true)[0]; }

        private static object Field(Form board, string name) { return typeof(STBClient).GetField(name, Members).GetValue(board); }

        private static void Raise(Control control, string onEvent) { control.GetType().GetMethod(onEvent, Members).Invoke(control, new object[] { EventArgs.Empty }); }

        public string Title() { return Look(board => board.Text); }

        public string ConnectionState() { return Look(board => Field(board, "_fsConnectionState").ToString()); }

        public string SelectedAirport() { return Look(board => (string)Field(board, "_selectedAirportCode")); }

        /// <summary>Presses a button of a window: the board's Connect button, or a dialog's by its text.</summary>
        public void Press(string typeName, string button)
        {
            Act(typeName, form => ((Button)form.Controls.Find(button, true).FirstOrDefault()
                ?? form.Controls.OfType<Control>().SelectMany(AllControls).OfType<Button>().First(b => b.Text == button)).PerformClick());
        }

        private static IEnumerable<Control> AllControls(Control control)
        {
            yield return control;
            foreach (Control child in control.Controls)
                foreach (Control descendant in AllControls(child))
                    yield return descendant;
        }

        public void CloseWindow(string typeName) { Act(typeName, form => form.Close()); }

        public void CloseBoard() { Act("STBClient", board => board.Close()); }

        /// <summary>Types an ICAO code into the airport box, as the keyboard does.</summary>
        public void TypeAirport(string icao)
        {
            Act("STBClient", board =>
            {
                ComboBox airports = (ComboBox)Find(board, "AirportSelectionControl");
                airports.Text = icao;
                Raise(airports, "OnTextUpdate");
            });
        }

        /// <summary>Opens the airport list and picks the airport with the code.</summary>
        public void PickAirport(string code)
        {
            Act("STBClient", board =>
            {
                ComboBox airports = (ComboBox)Find(board, "AirportSelectionControl");
                Raise(airports, "OnDropDown");
                airports.SelectedItem = airports.Items.Cast<AirportSummary>().First(a => a.Code == code);
                Raise(airports, "OnSelectionChangeCommitted");
            });
        }

        /// <summary>The airport list as the drop-down shows it (codes).</summary>
        public string[] AirportList()
        {
            return Look(board =>
            {
                ComboBox airports = (ComboBox)Find(board, "AirportSelectionControl");
                Raise(airports, "OnDropDown");
                return airports.Items.Cast<AirportSummary>().Select(a => a.Code).ToArray();
            });
        }

        public void ClickLabel(string name) { Act("STBClient", board => Raise(Find(board, name), "OnClick")); }

        public void Check(string radio) { Act("STBClient", board => ((RadioButton)Find(board, radio)).Checked = true); }

        public bool IsChecked(string radio) { return Look(board => ((RadioButton)Find(board, radio)).Checked); }

        /// <summary>The grid's rows in display order, each the given columns' shown text joined with '|'.</summary>
        public string[] Rows(string grid, params string[] columns)
        {
            return Look(board => ((DataGridView)Find(board, grid)).Rows.Cast<DataGridViewRow>()
                .Select(row => string.Join("|", columns.Select(c => Convert.ToString(row.Cells[c].FormattedValue)))).ToArray());
        }

        public bool LowerGridShown() { return Look(board => !((SplitContainer)Find(board, "splitContainer1")).Panel2Collapsed); }

        /// <summary>Sorts the grid on a column as a click on its heading does.</summary>
        public void SortBy(string grid, string column, bool descending)
        {
            Act("STBClient", board =>
            {
                DataGridView view = (DataGridView)Find(board, grid);
                view.Sort(view.Columns[column], descending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
            });
        }

        /// <summary>Runs an item of a heading's right-click menu (0 hide column, 1 show default columns) on the column.</summary>
        public void HeadingMenu(string menu, int item, string grid, string column)
        {
            Act("STBClient", board =>
            {
                typeof(STBClient).GetField("_selectedColumnIndex", Members).SetValue(board, ((DataGridView)Find(board, grid)).Columns[column].Index);
                ((ContextMenu)Field(board, menu)).MenuItems[item].PerformClick();
            });
        }

        /// <summary>
        /// Sets the custom filter's flight types (as its dialogue leaves them in the settings) and
        /// turns the filter on or off with its menu item.
        /// </summary>
        public void UseCustomFilter(bool on, bool passengers, bool cargo)
        {
            Act("STBClient", board =>
            {
                PELRENIX.STB.Client.Properties.Settings settings = PELRENIX.STB.Client.Properties.Settings.Default;
                settings.CustomFilter_SameATC = false;
                settings.CustomFilter_FlightType = true;
                settings.CustomFilter_IsPaxEnabled = passengers;
                settings.CustomFilter_IsCargoEnabled = cargo;
                settings.CustomFilter_IsMilitaryEnabled = settings.CustomFilter_IsGaEnabled = false;
                typeof(STBClient).GetField("_customFilterProperties", Members).SetValue(board, new CustomFilterProperties());
                ToolStripMenuItem menuItem = (ToolStripMenuItem)Field(board, "ActivateCustomFilterControl");
                if (menuItem.Checked)
                    menuItem.PerformClick();
                if (on)
                    menuItem.PerformClick();
            });
        }

        public bool ColumnShown(string grid, string column) { return Look(board => ((DataGridView)Find(board, grid)).Columns[column].Visible); }

        public bool WaitForColumnShown(string grid, string column, bool expected) { return WaitFor(expected, () => ColumnShown(grid, column), (a, b) => a == b); }

        public void Place(int x, int y, int width, int height) { Act("STBClient", board => board.Bounds = new System.Drawing.Rectangle(x, y, width, height)); }

        public string Placement() { return Look(board => board.Bounds.ToString()); }
    }
}
