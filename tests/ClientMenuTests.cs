using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELRENIX.STB.Client;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>Works the board's menu strip, its flight menu and the windows they open.</summary>
    public sealed partial class ClientBoardDriver
    {
        /// <summary>Runs an item of the menu strip, as a click on it does.</summary>
        public void Menu(string item) { Act("STBClient", board => ((ToolStripMenuItem)Field(board, item)).PerformClick()); }

        /// <summary>Whether an item of the menu strip is offered (shown when its menu opens).</summary>
        public bool Offered(string item) { return Look(board => ((ToolStripMenuItem)Field(board, item)).Available); }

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

        /// <summary>The cells of a window's grid's current row joined with '|', or null when it has none.</summary>
        public string CurrentGridRow(string typeName, string grid)
        {
            return OnWindow(typeName, form =>
            {
                DataGridViewRow row = ((DataGridView)form.Controls.Find(grid, true)[0]).CurrentRow;
                return row == null ? null : RowText(row);
            });
        }

        /// <summary>A window's grid as it shows it: its column headings, then each row (not the new-row placeholder), joined with '|'.</summary>
        public string[] GridLines(string typeName, string grid)
        {
            return OnWindow(typeName, form =>
            {
                DataGridView view = (DataGridView)form.Controls.Find(grid, true)[0];
                return new[] { string.Join("|", view.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)) }
                    .Concat(view.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(RowText)).ToArray();
            });
        }

        /// <summary>Writes a cell of a window's grid's current row, as typing into it does.</summary>
        public void SetCurrentGridCell(string typeName, string grid, int column, string value)
        {
            Act(typeName, form => ((DataGridView)form.Controls.Find(grid, true)[0]).CurrentRow.Cells[column].Value = value);
        }

        /// <summary>Types into a cell of a window's grid's current row through its editing control, then leaves the cell, as a user does.</summary>
        public void TypeIntoCurrentGridCell(string typeName, string grid, int column, string value)
        {
            Act(typeName, form =>
            {
                DataGridView view = (DataGridView)form.Controls.Find(grid, true)[0];
                view.CurrentCell = view.CurrentRow.Cells[column];
                view.BeginEdit(true);
                view.EditingControl.Text = value;
                view.EndEdit();
            });
        }

        private static string RowText(DataGridViewRow row) { return string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue))); }

        public string SelectedTab(string typeName, string tabControl) { return OnWindow(typeName, form => ((TabControl)form.Controls.Find(tabControl, true)[0]).SelectedTab.Name); }

        /// <summary>A flight's row by its simulator object id (the given columns' values joined with '|'), or null while it is not on the board.</summary>
        public string Flight(uint objectId, params string[] columns)
        {
            return Look(board =>
            {
                System.Data.DataRow row = ((System.Data.DataTable)Field(board, "_aiDataTable")).Rows.Find(objectId);
                return row == null ? null : string.Join("|", columns.Select(c => Convert.ToString(row[c])));
            });
        }

        public string WaitForFlight(uint objectId, string expected, params string[] columns)
        {
            string value = Flight(objectId, columns);
            for (DateTime stop = DateTime.UtcNow.AddSeconds(30); value != expected && DateTime.UtcNow < stop; value = Flight(objectId, columns))
                System.Threading.Thread.Sleep(200);
            return value;
        }

        /// <summary>The user flight's row, as Flight gives it (null also while the user aircraft has no object id).</summary>
        public string UserFlight(params string[] columns) { return UserAircraft.simObjectId.HasValue ? Flight(UserAircraft.simObjectId.Value, columns) : null; }

        public string WaitForUserFlight(string expected, params string[] columns)
        {
            string value = UserFlight(columns);
            for (DateTime stop = DateTime.UtcNow.AddSeconds(30); value != expected && DateTime.UtcNow < stop; value = UserFlight(columns))
                System.Threading.Thread.Sleep(200);
            return value;
        }

        /// <summary>Picks the item shown with the text in a window's list or drop-down, as a click on it does.</summary>
        public void Choose(string typeName, string control, string item)
        {
            Act(typeName, form =>
            {
                ListControl list = (ListControl)form.Controls.Find(control, true)[0];
                list.SelectedIndex = Array.IndexOf(ItemsOf(list), item);
            });
        }

        /// <summary>The items of a window's list or drop-down as it shows them.</summary>
        public string[] Items(string typeName, string control) { return OnWindow(typeName, form => ItemsOf((ListControl)form.Controls.Find(control, true)[0])); }

        private static string[] ItemsOf(ListControl list)
        {
            System.Collections.IList items = list is ComboBox box ? (System.Collections.IList)box.Items : ((ListBox)list).Items;
            return items.Cast<object>().Select(list.GetItemText).ToArray();
        }

        /// <summary>Sets a property of a window's control, as the user's hand on it does.</summary>
        public void Act(string typeName, string control, string property, object value)
        {
            Act(typeName, form => { Control c = form.Controls.Find(control, true)[0]; c.GetType().GetProperty(property).SetValue(c, value); });
        }

        public bool IsTicked(string typeName, string control) { return OnWindow(typeName, form => ((CheckBox)form.Controls.Find(control, true)[0]).Checked); }

        /// <summary>Shows the page of a window's tab control by the page's name.</summary>
        public void ShowTab(string typeName, string tabControl, string page)
        {
            Act(typeName, form => { TabControl tabs = (TabControl)form.Controls.Find(tabControl, true)[0]; tabs.SelectedTab = tabs.TabPages[page]; });
        }

        /// <summary>Clicks a window's control (an icon or a label), as the mouse does.</summary>
        public void Click(string typeName, string control) { Act(typeName, form => Raise(form.Controls.Find(control, true)[0], "OnClick")); }

        /// <summary>Waits for the long message's window, gives its text and closes it with OK.</summary>
        public string AnswerLong()
        {
            Assert.True(WaitForWindow("ScrollableDialogue"), "no long message");
            string text = ScrollableText();
            Press("ScrollableDialogue", "OK");
            WaitForWindowClosed("ScrollableDialogue");
            return text;
        }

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
    public class ClientMenuTests : IClassFixture<ClientMenuTests.VerboseBoard>
    {
        /// <summary>
        /// The connected board started with verbose tracing in the client's exe.config (as Trace Settings... saves
        /// it), which offers Dump Database and Unit Tests; the level is put back once the board has read it.
        /// </summary>
        public sealed class VerboseBoard : IDisposable
        {
            internal readonly ConnectedBoard Board;

            public VerboseBoard()
            {
                TraceConfigFile config = new TraceConfigFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrafficBoardFrontEnd.exe.config"));
                string level = config.GetTraceLevel();
                config.UpdateTraceLevel("Verbose", true);
                try { Board = new ConnectedBoard(); }
                finally { config.UpdateTraceLevel(level, true); }
            }

            public void Dispose() { Board.Dispose(); }
        }

        private readonly ClientBoardDriver _board;

        public ClientMenuTests(VerboseBoard board)
        {
            _board = board.Board.Client.Driver;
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
            Assert.True(_board.Offered("dumpDatabaseToolStripMenuItem"));
            _board.Menu("dumpDatabaseToolStripMenuItem");
            Assert.Equal("Dump Complete to TBDatabase.csv in the application data folder.", _board.Answer());
            string[] dump = File.ReadAllLines(csv);
            Assert.Contains(",FS_OBJECT_ID,", dump[0]);
            Assert.Contains(dump, line => line.Contains(",G-STBA,"));
        }

        [Fact]
        public void MakeRunwaysRunsTheToolAndCompileAirportsRecompilesThenReconnects()
        {
            // Make Runways is installed into the simulator on its first run (About), then run (Warning).
            _board.Menu("makeRunwaysToolStripMenuItem");
            if (_board.WaitForWindow("MakeRunwaysAbout", 10))
            {
                _board.Shot("makerunways-install");
                _board.Press("MakeRunwaysAbout", "OK");
            }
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
            // The test jet's airline, title and aircraft are in none of the tables: each opens its own table on a new row
            // keyed by it, with the defaults of a new row.
            foreach (string[] command in new[] { new[] { "ConfigureFlight_Airline", "EditAirlinesChoice", "TESTAIR", "TESTAIR||||PASSENGER" },
                new[] { "ConfigureFlight_Callsign", "EditCallsignOverridesChoice", SimObjectsTestSim.AircraftTitle, SimObjectsTestSim.AircraftTitle + "|" },
                new[] { "ConfigureFlight_Aircraft", "EditAircraftChoice", "TESTJET TJ1", "TESTJET TJ1||3|10000|300" } })
            {
                _board.FlightMenu(command[0], 101);
                Assert.Equal("Object " + command[2] + " is not configured.  Adding a new row", _board.Answer());
                Assert.True(_board.WaitForWindow("SettingsNotebook"));
                Assert.Equal("ObjectsTab", _board.SelectedTab("SettingsNotebook", "SettingsControl"));
                string chosen = _board.WaitForText("SettingsNotebook", command[1], "Checked", "True");
                string row = _board.CurrentGridRow("SettingsNotebook", "TextGrid");
                _board.Shot(command[0]);
                _board.Press("SettingsNotebook", "SettingsCancelButton");
                _board.WaitForWindowClosed("SettingsNotebook");
                Assert.Equal("True", chosen);
                Assert.Equal(command[3], row);
            }
            _board.FlightMenu("ConfigureFlight_Airline", 999);
            Assert.Equal("Flight 999 is no longer on the board.", _board.Answer());
        }

        [Fact]
        public void AnAircraftSavedInTheNotebookIsWhatTheAircraftLoaderReadsBack()
        {
            string saved = FileHelper.Instance.GetStbFamilyAppDataFilePath(PELRENIX.Simulator.Objects.Aircraft.AIRCRAFT_FILE, FileHelper.StbFamilyAppDataFolders.DATA, true);
            try
            {
                _board.FlightMenu("ConfigureFlight_Aircraft", 101);
                _board.Answer();
                Assert.True(_board.WaitForWindow("SettingsNotebook"));
                // A comma is refused and the cell keeps what it held.
                _board.TypeIntoCurrentGridCell("SettingsNotebook", "TextGrid", 1, "Test, Jet");
                Assert.Equal("Commas cannot be used in these texts.", _board.Answer());
                Assert.Equal("TESTJET TJ1||3|10000|300", _board.CurrentGridRow("SettingsNotebook", "TextGrid"));
                _board.SetCurrentGridCell("SettingsNotebook", "TextGrid", 1, "Test Jet");
                _board.Press("SettingsNotebook", "SettingsSaveButton");
                Assert.Equal("The settings were saved.", _board.Answer());
                var read = new Dictionary<string, PELRENIX.Simulator.Objects.Aircraft.CONFIGURATION_DATA>();
                PELRENIX.Simulator.Objects.Aircraft.LoadAircraftData(read);
                Assert.Equal("Test Jet 10000", read["TESTJET TJ1"].name + " " + read["TESTJET TJ1"].cruiseAltitude);
            }
            finally
            {
                if (_board.WaitForWindow("SettingsNotebook", 0))
                    _board.Press("SettingsNotebook", "SettingsCancelButton");
                _board.WaitForWindowClosed("SettingsNotebook");
                File.Delete(saved);
            }
        }

        [Fact]
        public void EveryObjectsTableShowsItsOwnColumnsAndRowsWhicheverTableWasShownBefore()
        {
            // Each table's headings, row count and first row; the object tables are empty here, the others hold the shipped texts.
            var tables = new Dictionary<string, string[]>
            {
                { "EditAirlinesChoice", new[] { "ICAO|Airline Name|IATA Code|ICAO Code|Operation Type", "0", null } },
                { "EditAircraftChoice", new[] { "Aircraft Type|Registration|Category|Maximum Level|Climb Rate", "0", null } },
                { "EditCallsignOverridesChoice", new[] { "ATC Identifier|Simulator Call Sign", "0", null } },
                { "EditArrivalStatesChoice", new[] { "Flight Type|State|State Text", "40", "PASSENGER|NO_VALUE|" } },
                { "EditDepartureStatesChoice", new[] { "Flight Type|State|State Text", "60", "PASSENGER|NO_VALUE|" } },
                { "EditHeadingsChoice", new[] { "Code|Heading Text", "39", "AIRCRAFT_TITLE|Title" } },
            };
            Opens("settingsToolStripMenuItem", "SettingsNotebook", "objects");
            try
            {
                _board.ShowTab("SettingsNotebook", "SettingsControl", "ObjectsTab");
                foreach (string choice in tables.Keys.Concat(new[] { "EditAirlinesChoice", "EditHeadingsChoice", "EditCallsignOverridesChoice", "EditArrivalStatesChoice" }))
                {
                    _board.SetChecked("SettingsNotebook", choice, true);
                    string[] grid = _board.GridLines("SettingsNotebook", "TextGrid");
                    Assert.Equal(tables[choice], new[] { grid[0], (grid.Length - 1).ToString(), grid.Skip(1).FirstOrDefault() });
                }
            }
            finally
            {
                _board.Press("SettingsNotebook", "SettingsCancelButton");
                _board.WaitForWindowClosed("SettingsNotebook");
            }
        }

        /// <summary>
        /// Gives the user flight the test airports (the simulator has no flight plan) and a 60
        /// minute flight through its dialogue, once: its row then has both airports and times.
        /// </summary>
        private void UserFlightFromHeathrowToManchester()
        {
            string[] route = { "DEPARTURE_AIRPORT_ICAO", "ARRIVAL_AIRPORT_ICAO" };
            if (_board.WaitForUserFlight("EGLL|EGCC", route) == "EGLL|EGCC") return;
            Opens("configureToolStripMenuItem", "UserFlightSettings", "userflight-airports");
            _board.SetChecked("UserFlightSettings", "UserCodeChoice", true);
            _board.SetText("UserFlightSettings", "DepartureIcao", "egll");
            _board.SetText("UserFlightSettings", "ArrivalIcao", "EGCC");
            _board.SetChecked("UserFlightSettings", "FlightTimeChoice", true);
            _board.SetText("UserFlightSettings", "FlightTime", "60");
            _board.Press("UserFlightSettings", "OKButton");
            Assert.Equal("EGLL|EGCC", _board.WaitForUserFlight("EGLL|EGCC", route));
        }

        [Fact]
        public void UserFlightScheduleIsTenMinutesOutThenTheChosenDepartureOffset()
        {
            UserFlightFromHeathrowToManchester();
            string[] times = { "SCHEDULED_DEPARTURE_LOCAL_TIME", "SCHEDULED_ARRIVAL_LOCAL_TIME" };
            _board.Menu("RecalculateUiScheduleMI");
            // 07:30 now: STB's departure is ten minutes on, arrival the 60 minute flight after it.
            Assert.Equal("07:40|08:40", _board.WaitForUserFlight("07:40|08:40", times));

            // A schedule change alone recalculates the schedule (the description stays).
            Opens("configureToolStripMenuItem", "UserFlightSettings", "userflight-schedule");
            _board.SetChecked("UserFlightSettings", "DepartureTimeChoice", true);
            _board.SetText("UserFlightSettings", "DepartureTime", "20");
            _board.Press("UserFlightSettings", "OKButton");
            Assert.Equal("07:50|08:50", _board.WaitForUserFlight("07:50|08:50", times));
            _board.Menu("RecalculateUiScheduleMI");
            Assert.Equal("07:50|08:50", _board.WaitForUserFlight("07:50|08:50", times));
        }

        [Fact]
        public void DescribedUserStateShowsTheSwitchesAndAnOverrideHoldsUntilRecalculated()
        {
            UserFlightFromHeathrowToManchester();
            string remark = _board.UserFlight("DEPARTURE_STATE_DESCRIPTION");
            Opens("DescribeUserStateMI", "UserStateValuesDlg", "userstate");
            // The simulator has the aircraft on the ground with the parking brake set, engines off.
            Assert.True(_board.IsTicked("UserStateValuesDlg", "onGround"));
            Assert.True(_board.IsTicked("UserStateValuesDlg", "parkingBrakeOn"));
            Assert.False(_board.IsTicked("UserStateValuesDlg", "enginesRunning"));
            Assert.Equal(remark, _board.Text("UserStateValuesDlg", "departureRemark"));

            _board.Choose("UserStateValuesDlg", "stateOverride", "Push Back 1");
            string pushBack = _board.Text("UserStateValuesDlg", "departureRemark");
            Assert.NotEqual(remark, pushBack);
            _board.Press("UserStateValuesDlg", "ok_button");
            Assert.Equal(pushBack, _board.WaitForUserFlight(pushBack, "DEPARTURE_STATE_DESCRIPTION"));

            _board.Menu("RecalculateUserStateMI");
            Assert.Equal(remark, _board.WaitForUserFlight(remark, "DEPARTURE_STATE_DESCRIPTION"));
        }

        [Fact]
        public void UserRunwayAndParkingAreTheNearestOrTheOnesChosen()
        {
            UserFlightFromHeathrowToManchester();
            // At Heathrow: 27R is nearer but closed to take-off, the aircraft stands at gate A 12.
            _board.Menu("automaticToolStripMenuItem");
            Assert.Equal("9L", _board.WaitForUserFlight("9L", "DEPARTURE_RUNWAY"));
            _board.Menu("automaticToolStripMenuItem1");
            Assert.Equal("Gate A 12", _board.WaitForUserFlight("Gate A 12", "DEPARTURE_PARKING"));

            Opens("userSpecifiedToolStripMenuItem", "UserRunwayDialogue", "userrunway");
            Assert.Equal(new[] { "9L" }, _board.Items("UserRunwayDialogue", "ObjectList"));
            _board.Press("UserRunwayDialogue", "OKButton");
            _board.WaitForWindowClosed("UserRunwayDialogue");
            Assert.Equal("9L", _board.UserFlight("DEPARTURE_RUNWAY"));

            // Parking is chosen for the arrival at Manchester.
            Opens("userSpecifiedToolStripMenuItem1", "UserParkingDialogue", "userparking");
            Assert.Equal(new[] { "Ramp 1" }, _board.Items("UserParkingDialogue", "ObjectList"));
            _board.Choose("UserParkingDialogue", "ObjectList", "Ramp 1");
            _board.Press("UserParkingDialogue", "OKButton");
            _board.WaitForWindowClosed("UserParkingDialogue");
            Assert.Equal("Gate A 12", _board.UserFlight("DEPARTURE_PARKING"));
        }

        [Fact]
        public void CustomFilterConfiguredInItsDialogueFiltersTheBoardOnceActivated()
        {
            string[] flight = { "TB_FLIGHT_NUMBER", "ATC_ID" }, arrivals = { "124|G-STBA", "1388|G-EUUA" };
            _board.Check("ArrivalsControl");
            _board.TypeAirport("EGLL");
            _board.WaitForSelectedAirport("EGLL");
            Assert.Equal(arrivals, _board.WaitForRows("upperGrid", false, arrivals, flight));

            // Cargo only: no airline is configured, so every flight counts as a passenger flight.
            Opens("configureFilterToolStripMenuItem", "CustomFilterDialogue", "filter-configure");
            _board.SetChecked("CustomFilterDialogue", "FlightCategoryControl", true);
            _board.SetChecked("CustomFilterDialogue", "PassengerFilter", false);
            _board.SetChecked("CustomFilterDialogue", "CargoFilter", true);
            _board.Press("CustomFilterDialogue", "okButton");
            _board.WaitForWindowClosed("CustomFilterDialogue");
            Assert.Equal(arrivals, _board.WaitForRows("upperGrid", false, arrivals, flight));
            _board.Menu("ActivateCustomFilterControl");
            Assert.Empty(_board.WaitForRows("upperGrid", false, new string[0], flight));
            _board.Shot("filter-active");

            // A change made while the filter is on applies at once.
            Opens("configureFilterToolStripMenuItem", "CustomFilterDialogue", "filter-configure-2");
            _board.SetChecked("CustomFilterDialogue", "PassengerFilter", true);
            _board.Press("CustomFilterDialogue", "okButton");
            Assert.Equal(arrivals, _board.WaitForRows("upperGrid", false, arrivals, flight));
            _board.Menu("ActivateCustomFilterControl");
        }

        /// <summary>The stand-in's state file: its [block] lines and their name=value lines.</summary>
        private static string StateFile { get { return Environment.GetEnvironmentVariable("STB_SIMCONNECT_STATE"); } }

        internal static string StateValue(string block, string name)
        {
            string[] lines = File.ReadAllLines(StateFile);
            int start = Array.IndexOf(lines, block);
            return start < 0 ? null : lines.Skip(start + 1).TakeWhile(l => !l.StartsWith("[")).Where(l => l.StartsWith(name + "=")).Select(l => l.Substring(name.Length + 1)).FirstOrDefault();
        }

        /// <summary>Rewrites the state file in one step, as the stand-in asks.</summary>
        internal static void WriteState(IEnumerable<string> lines)
        {
            string temporary = StateFile + ".new";
            File.WriteAllLines(temporary, lines);
            File.Copy(temporary, StateFile, true);
            File.Delete(temporary);
        }

        /// <summary>
        /// Adds a second departure from Heathrow for the optimise commands (an A320 sleeping at
        /// stand 3, off at 08:05) and takes it out of the simulator again when the action is done.
        /// </summary>
        private void WithASecondHeathrowDeparture(Action action)
        {
            WriteState(File.ReadAllLines(StateFile).Concat(new[] {
                "[aircraft 103]", "TITLE=Airbus A320", "ATC ID=G-EUUB", "ATC AIRLINE=SPEEDBIRD", "ATC FLIGHT NUMBER=1390", "ATC TYPE=AIRBUS",
                "ATC MODEL=A320", "AI TRAFFIC FROMAIRPORT=EGLL", "AI TRAFFIC TOAIRPORT=EGCC", "AI TRAFFIC CURRENT AIRPORT=EGLL", "AI TRAFFIC STATE=sleep",
                "AI TRAFFIC ETD=2100", "AI TRAFFIC ETA=5700", "PLANE LATITUDE=51.4710", "PLANE LONGITUDE=-0.4550", "SIM ON GROUND=1" }));
            try
            {
                Assert.Equal("G-EUUB", _board.WaitForFlight(103, "G-EUUB", "ATC_ID"));
                _board.TypeAirport("EGLL");
                _board.WaitForSelectedAirport("EGLL");
                action();
            }
            finally
            {
                string[] lines = File.ReadAllLines(StateFile);
                int start = Array.IndexOf(lines, "[aircraft 103]");
                WriteState(lines.Take(start).Concat(lines.Skip(start + 1).SkipWhile(l => !l.StartsWith("["))));
                _board.WaitForFlight(103, null, "ATC_ID");
            }
        }

        [Fact]
        public void OptimiseByLocationDeletesTheLocalDeparturesLaterThanTheMinutesGiven()
        {
            WithASecondHeathrowDeparture(() =>
            {
                Opens("byLocationToolStripMenuItem", "OptimiseAIByLocation", "bylocation-set");
                _board.SetChecked("OptimiseAIByLocation", "DeleteLocalParkedAI", true);
                _board.SetChecked("OptimiseAIByLocation", "DeleteLocalTaxis", false);
                _board.SetChecked("OptimiseAIByLocation", "DeleteRemoteParkedAi", false);
                _board.SetChecked("OptimiseAIByLocation", "DeleteRemoteTaxiAi", false);
                // 07:30 now: 32 minutes on keeps the 08:00 departure and takes the 08:05 one.
                _board.SetText("OptimiseAIByLocation", "LocalDepartureMinutes", "32");
                _board.Press("OptimiseAIByLocation", "OKButton");
                // (A flight the board keeps after its end counts as well.)
                Assert.EndsWith(" AI aircraft at London Heathrow and 0 at other airports will be deleted.  Press OK to delete them.", _board.Answer("OK"));
                // Deleted: moved to the far side of the world.
                for (DateTime stop = DateTime.UtcNow.AddSeconds(30); StateValue("[aircraft 103]", "PLANE LATITUDE") == "51.4710" && DateTime.UtcNow < stop; )
                    System.Threading.Thread.Sleep(200);
                Assert.Equal(-51.471, double.Parse(StateValue("[aircraft 103]", "PLANE LATITUDE"), System.Globalization.CultureInfo.InvariantCulture), 3);
                Assert.Equal("51.4700", StateValue("[aircraft 101]", "PLANE LATITUDE"));
            });
        }

        [Fact]
        public void OptimiseByScheduleDeletesTheDepartureTooCloseToTheOneBefore()
        {
            WithASecondHeathrowDeparture(() =>
            {
                Opens("byScheduleToolStripMenuItem", "OptimiseAIBySchedule", "byschedule-set");
                _board.SetText("OptimiseAIBySchedule", "GapCtrl", "10");
                _board.Press("OptimiseAIBySchedule", "OKButton");
                Assert.StartsWith("07:30 Deleted 1 departures at London Heathrow", _board.Answer());
                Assert.Equal(-51.471, double.Parse(StateValue("[aircraft 103]", "PLANE LATITUDE"), System.Globalization.CultureInfo.InvariantCulture), 3);
                Assert.Equal("51.4700", StateValue("[aircraft 101]", "PLANE LATITUDE"));
            });
        }

        [Fact]
        public void OptimiseByVolumeAsksBeforeDeletingAndCancelKeepsEveryAircraft()
        {
            Opens("byVolumeToolStripMenuItem", "OptimiseAIByVolume", "byvolume-set");
            _board.Act("OptimiseAIByVolume", "VolumeCtrl", "Value", 50);
            _board.Press("OptimiseAIByVolume", "OKButton");
            Assert.Matches("^[0-9]+ of the [0-9]+ AI aircraft will be deleted.  Press OK to delete them.$", _board.Answer("Cancel"));
            Assert.Equal("51.4700", StateValue("[aircraft 101]", "PLANE LATITUDE"));
            Assert.Equal("51.60", StateValue("[aircraft 102]", "PLANE LATITUDE"));
        }

        /// <summary>
        /// The Deployment tab's buttons (pressed with the tab shown: a button on a hidden tab does not
        /// click): the View AI camera is installed into the simulator's camera file after the backup
        /// notice and then shows as installed but not removable, with the reason behind its icon;
        /// the common simulator content is installed into the add-ons folder and removed again.
        /// </summary>
        [Fact]
        public void DeploymentTabInstallsTheViewAiCameraAndTheCommonContentAndShowsTheirState()
        {
            string camera = ClientBoardSession.CameraFile, addOns = FileHelper.Instance.GetSimDocumentsAddOnsPath();
            string common = Path.Combine(addOns, "SuperTrafficBoard Common");
            byte[] boardCamera = File.ReadAllBytes(camera);
            bool madeAddOns = !Directory.Exists(addOns), hadCommon = Directory.Exists(common);
            // The AI camera with no hot key yet (the board's has key 3); the simulator's add-ons folder.
            File.WriteAllLines(camera, new[] { "[CameraDefinition.001]", "Title=AI Planes", "Guid={75A8357E-AB58-4294-9416-90C73FAFDD90}", "CycleHidden=No" });
            Directory.CreateDirectory(addOns);
            try
            {
                _board.Menu("settingsToolStripMenuItem");
                Assert.True(_board.WaitForWindow("SettingsNotebook"));
                _board.ShowTab("SettingsNotebook", "SettingsControl", "DeploymentTab");
                Assert.Equal("Install", _board.WaitForText("SettingsNotebook", "ViewAiActionButton", "Text", "Install"));
                Assert.Equal("Install", _board.WaitForText("SettingsNotebook", "SimContentActionButton", "Text", "Install"));
                _board.Shot("deployment");
                _board.Press("SettingsNotebook", "ViewAiActionButton");
                Assert.StartsWith("STB is about to make a change to your ", _board.AnswerLong());
                Assert.Equal("Uninstall", _board.WaitForText("SettingsNotebook", "ViewAiActionButton", "Text", "Uninstall"));
                Assert.Contains("HotKeySelect=1", File.ReadAllText(camera));
                Assert.Equal("False", _board.WaitForText("SettingsNotebook", "ViewAiActionButton", "Enabled", "False"));
                Assert.Equal("True", _board.WaitForText("SettingsNotebook", "RestartFSLabel", "Visible", "True"));
                _board.Click("SettingsNotebook", "ViewAiUnremovableIcon");
                Assert.StartsWith("Other add-ons may depend on the ", _board.Answer());

                _board.Press("SettingsNotebook", "SimContentActionButton");
                Assert.Equal("Uninstall", _board.WaitForText("SettingsNotebook", "SimContentActionButton", "Text", "Uninstall"));
                Assert.True(File.Exists(Path.Combine(common, "add-on.xml")));
                _board.Shot("deployment-installed");
                _board.Press("SettingsNotebook", "SimContentActionButton");
                Assert.Equal("Install", _board.WaitForText("SettingsNotebook", "SimContentActionButton", "Text", "Install"));
                Assert.False(Directory.Exists(common));
            }
            finally
            {
                if (_board.WaitForWindow("SettingsNotebook", 0))
                    _board.CloseWindow("SettingsNotebook");
                _board.WaitForWindowClosed("SettingsNotebook");
                File.WriteAllBytes(camera, boardCamera);
                foreach (string backup in Directory.GetFiles(Path.GetDirectoryName(camera), Path.GetFileName(camera) + ".*.bak"))
                    File.Delete(backup);
                if (!hadCommon && Directory.Exists(common)) Directory.Delete(common, true);
                if (madeAddOns) Directory.Delete(addOns);
            }
        }

        /// <summary>
        /// With a SimConnect.cfg (the simulator on another computer) the tab's data server group is
        /// open, and Load takes the simulator computer's name from the file.
        /// </summary>
        [Fact]
        public void DeploymentTabLoadsTheSimulatorComputerNameFromSimConnectCfg()
        {
            string simConnectCfg = FileHelper.GetGlobalSimConnectPath();
            Assert.False(File.Exists(simConnectCfg));
            File.WriteAllLines(simConnectCfg, new[] { "[SimConnect]", "Protocol=IPv4", "Address=simpc", "Port=2024" });
            try
            {
                _board.Menu("settingsToolStripMenuItem");
                Assert.True(_board.WaitForWindow("SettingsNotebook"));
                _board.ShowTab("SettingsNotebook", "SettingsControl", "DeploymentTab");
                Assert.Equal("True", _board.WaitForText("SettingsNotebook", "LoadSimConnectCfgButton", "Enabled", "True"));
                _board.Press("SettingsNotebook", "LoadSimConnectCfgButton");
                Assert.Equal("simpc", _board.WaitForText("SettingsNotebook", "SimHostNameCtrl", "Text", "simpc"));
            }
            finally
            {
                if (_board.WaitForWindow("MessageBoxForm", 0))
                    _board.Answer();
                if (_board.WaitForWindow("SettingsNotebook", 0))
                    _board.CloseWindow("SettingsNotebook");
                _board.WaitForWindowClosed("SettingsNotebook");
                File.Delete(simConnectCfg);
            }
        }

        /// <summary>The user guide is not installed here: the menu item says it cannot be opened.</summary>
        [Fact]
        public void UserGuideNotInstalledSaysItCannotBeOpened()
        {
            Assert.False(File.Exists(Path.Combine("Documentation", "User Guide.pdf")));
            _board.Menu("userGuideToolStripMenuItem");
            string message = _board.AnswerLong();
            Assert.StartsWith("Unable to open the user guide.  Please check you have a PDF reader such as Acrobat correctly installed.", message);
        }

        [Fact]
        public void RearmingTheWizardSaysItRunsAtTheNextStart()
        {
            _board.Menu("rearmFToolStripMenuItem");
            Assert.Equal("The Configuration Wizard will run next time you start Super Traffic Board.", _board.Answer());
        }
    }
}
