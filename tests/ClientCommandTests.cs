/*
 * Tests the board's flight menu, hot keys and simulator keys by driving the running client through
 * ClientBoardDriver and ClientCommandDriver. Each result is checked in the test simulator's call
 * log (named by STB_SIMCONNECT_LOG), in its state file (STB_SIMCONNECT_STATE), or on the board
 * itself. The state file is made of "[block]" headers followed by "name=value" lines. It is always
 * replaced through a ".new" file and a move, and then the test waits so the simulator can read it
 * again. The _seen cursor into the log is reset by Show and moved forward by Logged, so each test
 * finds its expected calls in the order it asks for them. Tests that add aircraft blocks or change
 * settings undo them in finally blocks, so the next test sees the same Heathrow boards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The flight commands run from the board started through its Main, against the SimConnect stand-in: each
    /// is read back from the stand-in's call log or state file, or from the board. G-STBA (object 101) sleeps
    /// at Heathrow, G-EUUA (102) is on its way there, flight 124 is predicted from the compiled schedule.
    /// </summary>
    [Collection("SimObjects")]
    public class ClientCommandTests : IClassFixture<ClientCommandTests.LoggedBoard>
    {
        /// <summary>The connected board with the stand-in's call log, and radios on the user and the test jet.</summary>
        public sealed class LoggedBoard : IDisposable
        {
            /// <summary>
            /// A new Guid in "N" format (32 hex digits, no hyphens) makes each fixture's log path
            /// unique, so the two test classes never read each other's calls.
            /// </summary>
            internal readonly string Log = Path.Combine(Path.GetTempPath(), "stb-commands-" + Guid.NewGuid().ToString("N") + ".log");
            internal readonly ConnectedBoard Board;
            internal readonly ClientCommandDriver Commands;

            public LoggedBoard()
            {
                // The variable is set before ConnectedBoard is built and cleared in Dispose, so
                // the log path stays in the process environment for this board's whole life.
                Environment.SetEnvironmentVariable("STB_SIMCONNECT_LOG", Log);
                Board = new ConnectedBoard();
                Commands = Board.Client.Open<ClientCommandDriver>();
                // COM1 118.00 on the user aircraft, 121.90 on the test jet (BCD16).
                string state = Environment.GetEnvironmentVariable("STB_SIMCONNECT_STATE");
                // SelectMany puts the COM line straight after each matching header, so it becomes
                // the first variable of that block. Every other line passes through unchanged, and
                // if a header is missing nothing is added for it.
                string[] lines = File.ReadAllLines(state).SelectMany(l => l == "[user 1]" ? new[] { l, "COM ACTIVE FREQUENCY:1=6144" }
                    : l == "[aircraft 101]" ? new[] { l, "COM ACTIVE FREQUENCY:1=8592" } : new[] { l }).ToArray();
                // The new content is written beside the state file and then moved over it, rather
                // than being written into the file in place; SetState and ArriveNow use the same
                // three steps.
                File.WriteAllLines(state + ".new", lines);
                File.Delete(state);
                File.Move(state + ".new", state);
                // This is the same 2.5 s pause SetState takes, so the simulator has read the
                // radios before the first test runs.
                Thread.Sleep(2500);
            }

            /// <summary>
            /// The board is disposed first; the finally block still clears the variable and deletes
            /// the log if that throws.
            /// </summary>
            public void Dispose()
            {
                try { Board.Dispose(); }
                finally { Environment.SetEnvironmentVariable("STB_SIMCONNECT_LOG", null); File.Delete(Log); }
            }
        }

        private readonly ClientBoardDriver _board;
        private readonly ClientCommandDriver _cmd;
        private readonly string _log;
        /// <summary>
        /// Counts the log lines already looked at. Logged searches only from this index onward, and
        /// Show sets it to the current end of the log.
        /// </summary>
        private int _seen;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the departures
        /// board at EGLL showing G-STBA and with _seen at the end of the log.
        /// </summary>
        public ClientCommandTests(LoggedBoard board)
        {
            _board = board.Board.Client.Driver;
            _cmd = board.Commands;
            _log = board.Log;
            Show("DeparturesControl", "G-STBA");
        }

        /// <summary>
        /// Waits for the airport and for the registration's row before reading the log length.
        /// Calls the board made while it was loading therefore fall behind _seen, and only calls
        /// made after this point are matched. If the log file does not exist yet, the count starts
        /// at 0.
        /// </summary>
        private void Show(string view, string registration, string airport = "EGLL")
        {
            _board.Check(view);
            _board.TypeAirport(airport);
            Assert.Equal(airport, _board.WaitForSelectedAirport(airport));
            Assert.Contains(registration, _board.WaitForRows("upperGrid", false, new[] { registration }, "ATC_ID"));
            _seen = File.Exists(_log) ? File.ReadAllLines(_log).Length : 0;
        }

        /// <summary>Runs the flight menu's item on the row, as a right click and a click on the item do.</summary>
        private string[] Run(string registration, string item)
        {
            // Returns the menu as shown before the command runs. Callers can therefore assert that
            // the item was there in its plain form, meaning enabled, rather than with the " (off)"
            // suffix.
            string[] menu = _cmd.RightClick("ATC_ID", registration);
            _cmd.Command(item);
            return menu;
        }

        /// <summary>Waits (up to 20 s) for the stand-in's log to get a line starting so since the last look, and gives it.</summary>
        private string Logged(string start) { return Logged(_log, ref _seen, start); }

        /// <summary>
        /// Rereads the whole log every 200 ms and looks for the first line at or after seen that
        /// starts with the given prefix (ordinal compare). A match moves seen just past it: for
        /// example, with seen 10 and a match at index 14, seen becomes 15. A second call with the
        /// same prefix therefore needs a newer line, as the zoom-in and zoom-out checks rely on. On
        /// timeout it returns null and leaves seen unchanged.
        /// </summary>
        internal static string Logged(string log, ref int seen, string start)
        {
            // The deadline is tested only after a read, so at least one read always happens.
            for (DateTime stop = DateTime.UtcNow.AddSeconds(20); ; Thread.Sleep(200))
            {
                string[] lines = File.ReadAllLines(log);
                int at = Array.FindIndex(lines, seen, l => l.StartsWith(start, StringComparison.Ordinal));
                if (at >= 0 || DateTime.UtcNow > stop)
                {
                    seen = at >= 0 ? at + 1 : seen;
                    return at >= 0 ? lines[at] : null;
                }
            }
        }

        /// <summary>
        /// Sets variables ("name=value") of a block of the stand-in's state, adding the block when it is missing,
        /// or with none given takes the block out; the file is rewritten in one step and read again by the stand-in.
        /// </summary>
        internal static void SetState(string block, params string[] values)
        {
            // The block is the header line exactly, such as "[user 1]". A missing block is
            // appended at the end of the file, so setting values creates it. Calling with no
            // values on a missing block adds it and then removes it again, leaving the file as it
            // was.
            string state = Environment.GetEnvironmentVariable("STB_SIMCONNECT_STATE");
            List<string> lines = File.ReadAllLines(state).ToList();
            int at = lines.IndexOf(block);
            if (at < 0)
            {
                lines.Add(block);
                at = lines.Count - 1;
            }
            // The block runs up to the next line that starts with "[", or to the end of the file
            // when it is the last block.
            int end = lines.FindIndex(at + 1, l => l.StartsWith("["));
            if (values.Length == 0)
                lines.RemoveRange(at, (end < 0 ? lines.Count : end) - at);
            foreach (string value in values)
            {
                // End is found again for each value because an insert in the previous pass moves
                // the next header down by one line.
                end = lines.FindIndex(at + 1, l => l.StartsWith("["));
                // The match is on "name=" up to and including the first '='. The count argument
                // limits the search to this block's own lines, so a variable of the same name in
                // another aircraft's block is left alone. For example, "Sim=1" replaces an
                // existing "Sim=0" in [sim]. A new name is inserted at the end of the block.
                int line = lines.FindIndex(at + 1, (end < 0 ? lines.Count : end) - at - 1, l => l.StartsWith(value.Substring(0, value.IndexOf('=') + 1)));
                if (line >= 0) lines[line] = value;
                else lines.Insert(end < 0 ? lines.Count : end, value);
            }
            File.WriteAllLines(state + ".new", lines);
            File.Delete(state);
            File.Move(state + ".new", state);
            // Every change waits 2.5 s so the simulator has read the new state before the caller
            // checks anything.
            Thread.Sleep(2500);
        }

        /// <summary>Right-clicks the row until its flight menu has the item enabled (up to 20 s), and gives the menu.</summary>
        private string[] WaitForItem(string column, string value, string item)
        {
            // Right-clicks once, then again every second until the menu holds the exact item text
            // (its enabled form) or 20 s pass. The last menu is returned either way so callers can
            // assert on it and print it.
            string[] menu = _cmd.RightClick(column, value);
            for (DateTime stop = DateTime.UtcNow.AddSeconds(20); !menu.Contains(item) && DateTime.UtcNow < stop; menu = _cmd.RightClick(column, value))
                Thread.Sleep(1000);
            return menu;
        }

        /// <summary>Waits (up to 20 s) until the object's variable in the stand-in's state meets the test, and gives it.</summary>
        internal static double StateValue(string block, string variable, Func<double, bool> test)
        {
            // Starts at NaN so tests such as v < 51.46 fail and the loop reads at least once. The
            // variable is looked up only between the block's header and the next header. The text
            // after "name=" is parsed with the invariant culture, so "PLANE LATITUDE=51.4705"
            // gives 51.4705. A missing line gives NaN, and on timeout the last value read is
            // returned for the caller's assertion.
            double value = double.NaN;
            for (DateTime stop = DateTime.UtcNow.AddSeconds(20); DateTime.UtcNow < stop && !test(value); Thread.Sleep(200))
            {
                string[] lines = File.ReadAllLines(Environment.GetEnvironmentVariable("STB_SIMCONNECT_STATE"));
                string line = lines.SkipWhile(l => l != block).Skip(1).TakeWhile(l => !l.StartsWith("[")).FirstOrDefault(l => l.StartsWith(variable + "="));
                value = line == null ? double.NaN : double.Parse(line.Substring(variable.Length + 1), System.Globalization.CultureInfo.InvariantCulture);
            }
            return value;
        }

        [Fact]
        public void FlightMenuAndHotKeyRefuseDepartNowOnAFlightUnderWay()
        {
            // G-EUUA is already under way, so the menu shows Order departure disabled with its
            // reason. F4 is then given DEPART_NOW live, to check that the hot key refuses the
            // command with a message too.
            Show("ArrivalsControl", "G-EUUA");
            string[] menu = _cmd.RightClick("ATC_ID", "G-EUUA");
            Assert.Contains("Order departure: Already Departed (off)", menu);
            Assert.Contains("Follow AI", menu);
            _cmd.SetLiveSetting("f4HotKeyCommand", "DEPART_NOW");
            _cmd.Key(Keys.F4);
            Assert.Equal("The Depart Now command cannot be sent to the simulator as the selected flight has already departed.", _cmd.Message());
            _cmd.SetLiveSetting("f4HotKeyCommand", "None");
        }

        [Fact]
        public void FollowAiFreezesTheUserBehindTheAiAndReturnToBaseRestoresIt()
        {
            // Object 0 in the logged event is the user aircraft: the user is frozen with 1, and
            // its latitude drops below Heathrow's 51.4705 to sit behind the AI.
            Run("G-STBA", "Follow AI");
            Assert.NotNull(Logged("TransmitClientEvent|0|FREEZE_COORDINATES|1"));
            Assert.InRange(StateValue("[user 1]", "PLANE LATITUDE", v => v < 51.46), 51.0, 51.46);
            Assert.Contains("Return To Base", _cmd.RightClick("ATC_ID", "G-STBA"));
            _cmd.Command("Return To Base");
            Assert.NotNull(Logged("TransmitClientEvent|0|FREEZE_COORDINATES|0"));
            // Return To Base unfreezes the user and puts the latitude back to exactly 51.4705. The
            // exact compare holds because the value is parsed from the same text each time.
            Assert.Equal(51.4705, StateValue("[user 1]", "PLANE LATITUDE", v => v == 51.4705));
        }

        [Fact]
        public void ChaseAiPutsTheUserJustBehindTheAiUntilReturnToBase()
        {
            // Chase places the user between 51.46 and 51.47, closer behind the AI than Follow's
            // upper bound of 51.46.
            Run("G-STBA", "Chase AI");
            Assert.NotNull(Logged("TransmitClientEvent|0|ACTIVATE_COCKPIT_CAMERA"));
            Assert.InRange(StateValue("[user 1]", "PLANE LATITUDE", v => v < 51.47), 51.46, 51.47);
            // Taken after the chase's latitude check, so the SLEW_ON check below covers every line
            // logged since then, including lines Logged skips while looking for SLEW_OFF.
            int returned = _seen;
            Run("G-STBA", "Return To Base");
            Assert.Equal(51.4705, StateValue("[user 1]", "PLANE LATITUDE", v => v == 51.4705));
            // The user aircraft is taken out of slew, and not put into it.
            Assert.NotNull(Logged("TransmitClientEvent|0|SLEW_OFF"));
            Assert.DoesNotContain(File.ReadAllLines(_log).Skip(returned), l => l.StartsWith("TransmitClientEvent|0|SLEW_ON"));
        }

        [Fact]
        public void ListenAiTunesTheUsersCom1ToTheAisAndRadioResetPutsItBack()
        {
            Run("G-STBA", "Listen to pilot");
            // Only the first four fields of the line are compared. 8592 is the test jet's COM1
            // value written by the fixture.
            Assert.Equal("TransmitClientEvent|0|SET_COM_RADIO|8592", string.Join("|", Logged("TransmitClientEvent|0|SET_COM_RADIO").Split('|').Take(4)));
            // The menu shown before Lock COM1 already offers Radio Off enabled. Radio Off then
            // tunes COM1 back to 6144, the user's own value from the fixture.
            Assert.Contains("COM1 Radio Off", Run("G-STBA", "Lock COM1"));
            Run("G-STBA", "COM1 Radio Off");
            Assert.Equal("TransmitClientEvent|0|SET_COM_RADIO|6144", string.Join("|", Logged("TransmitClientEvent|0|SET_COM_RADIO").Split('|').Take(4)));
        }

        [Fact]
        public void ViewAiCamerasAndObserversShowTheAiAndHotKeysZoomAndSwitchTheObserver()
        {
            // The user aircraft is the last of the simulator's aircraft.
            List<string> lines = File.ReadAllLines(Environment.GetEnvironmentVariable("STB_SIMCONNECT_STATE")).ToList();
            // Moves the [user 1] block to the end of the file. The new order is the lines before
            // it, then the blocks after it, then its own block. For example, [sim], [user 1],
            // [aircraft 101] becomes [sim], [aircraft 101], [user 1]. When it is already last,
            // next is -1 and the file is left as it is.
            int user = lines.IndexOf("[user 1]"), next = lines.FindIndex(user + 1, l => l.StartsWith("["));
            if (next >= 0)
            {
                ClientMenuTests.WriteState(lines.Take(user).Concat(lines.Skip(next)).Concat(lines.Skip(user).Take(next - user)));
                Thread.Sleep(2500);
            }
            Run("G-STBA", "View aircraft");
            // The simulator is paused before the view changes to AI Planes.
            Assert.NotNull(Logged("TransmitClientEvent|0|PAUSE_SET|1|"));
            Assert.NotNull(Logged("ChangeView|AI Planes"));
            Run("G-STBA", "AI Forward View");
            Assert.StartsWith("CreateCameraInstance|", Logged("CreateCameraInstance|"));
            Assert.NotNull(Logged("ChangeView|STB AI FORWARD CAMERA"));
            Run("G-STBA", "Observer View from Airport Centre");
            // Keeps the first field-of-view call after the airport observer starts. F2 must log a
            // different one, and F1 must log that same one again, so one step in and one step out
            // cancel out.
            string fieldOfView = Logged("SetObserverFieldOfView|");
            Assert.NotNull(Logged("ObserverTrackEntityOn|STB Observer|101"));
            Assert.NotNull(Logged("ChangeView|STB Observer"));
            // F2 zooms in (the default key map), F1 out.
            _cmd.Key(Keys.F2);
            Assert.NotEqual(fieldOfView, Logged("SetObserverFieldOfView|"));
            _cmd.Key(Keys.F1);
            Assert.Equal(fieldOfView, Logged("SetObserverFieldOfView|"));
        }

        [Fact]
        public void ViewAiCamerasGoOffOnAFlightNotInTheSimulatorAndBackOnForTheNextWithTheObserverTurnedOff()
        {
            // The observer setting is turned back on in finally so later tests see the menu with
            // it enabled.
            ObserverSetting(false);
            try
            {
                Show("ArrivalsControl", "G-EUUA");
                // Predicted flight 124 is not in the simulator, so its forward view is off. The
                // very next right-click, on G-EUUA, must show the view enabled again.
                Assert.Contains("AI Forward View (off)", _cmd.RightClick("TB_FLIGHT_NUMBER", "124"));
                Assert.Contains("AI Forward View", _cmd.RightClick("ATC_ID", "G-EUUA"));
            }
            finally
            {
                ObserverSetting(true);
            }
        }

        /// <summary>
        /// Opens the settings dialogue from the main menu, sets the observer checkbox, presses OK
        /// and waits for the dialogue to close, so the new setting is in force before the caller
        /// goes on.
        /// </summary>
        private void ObserverSetting(bool on)
        {
            _board.Menu("settingsToolStripMenuItem");
            Assert.True(_board.WaitForWindow("SettingsNotebook"));
            _board.SetChecked("SettingsNotebook", "EnableStbObserverCtrl", on);
            _board.Press("SettingsNotebook", "SettingsOKButton");
            _board.WaitForWindowClosed("SettingsNotebook");
        }

        [Fact]
        public void FlightMenuSlewAndDepartNowOnASleepingAi()
        {
            // The menu of a sleeping AI before anything else has run: departure and slew are
            // offered, while arrival commands and those needing a followed or listened-to flight
            // are off.
            string[] menu = _cmd.RightClick("ATC_ID", "G-STBA");
            Assert.Contains("Order departure", menu);
            Assert.Contains("Slew On", menu);
            Assert.Contains("Approach Now: Already in Simulator (off)", menu);
            Assert.Contains("Move to arrival stand: Not Departed (off)", menu);
            // Nothing is followed or listened to yet.
            Assert.Contains("Return To Base (off)", menu);
            Assert.Contains("Lock COM1 (off)", menu);
            Assert.Contains("Observer View from Runway: No Runway (off)", menu);

            Run("G-STBA", "Slew On");
            Assert.NotNull(Logged("TransmitClientEvent|101|SLEW_ON"));
            Run("G-STBA", "Slew Off");
            Assert.NotNull(Logged("TransmitClientEvent|101|SLEW_OFF"));
            Run("G-STBA", "Order departure");
            // The flight plan file named after object 101 is loaded into the AI to make it depart.
            Assert.EndsWith("_SuperTrafficBoard.101.pln|LOAD_FLIGHT_PLAN", Logged("AISetAircraftFlightPlan|101|"));
        }

        [Fact]
        public void ApproachNowCreatesTheFlightAirborneAndDeleteAiMovesItAwayOrTakesAPredictionOffTheBoard()
        {
            Show("ArrivalsControl", "G-EUUA");
            _cmd.RightClick("TB_FLIGHT_NUMBER", "124");
            // Approach Now opens a dialogue, given up to 10 for WaitForWindow, that must be
            // confirmed before the flight is made.
            _cmd.Command("Approach Now");
            Assert.True(_board.WaitForWindow("ApproachNowDialogue", 10));
            _board.Press("ApproachNowDialogue", "OKButton");
            Assert.StartsWith("Created STB Approach Now Flight TESTAIR 224 (TESTJET TJ1) EGCC Manchester Ringway to EGLL London Heathrow", _cmd.Message());
            // A registration of its own, flight number 224, the plan's folder and file.
            Assert.Matches(@"^AICreateEnrouteATCAircraft\|STB Test Jet\|G-ST..\|224\|STB.?_SuperTrafficBoard\.3000000048\.pln\|", Logged("AICreateEnrouteATCAircraft|"));
            // The board then holds both the predicted 124 row and the created 224 flight as object
            // 103, next to flight 1388 on object 102.
            Assert.Contains("224|103", _board.WaitForRows("upperGrid", false, new[] { "124|3000000048", "224|103", "1388|102" }, "TB_FLIGHT_NUMBER", "FS_OBJECT_ID"));

            // The created AI is live: it is moved to the other side of the earth; the prediction leaves the board.
            _cmd.RightClick("TB_FLIGHT_NUMBER", "224");
            _cmd.Command("Delete aircraft");
            // Deleting the live AI moves it to a southern latitude, while deleting prediction 124
            // only takes its row off the board.
            Assert.InRange(StateValue("[aircraft 103]", "PLANE LATITUDE", v => v < 0), -90, 0);
            _cmd.RightClick("TB_FLIGHT_NUMBER", "124");
            _cmd.Command("Delete aircraft");
            Assert.DoesNotContain("124", _board.WaitForRows("upperGrid", false, new[] { "224", "1388" }, "TB_FLIGHT_NUMBER"));
        }

        [Fact]
        public void ArriveNowTakesAFlightCloseToItsAirportOutOfTheSky()
        {
            Show("ArrivalsControl", "G-EUUA");
            // At its starting position G-EUUA is too far away for the command.
            Assert.Contains("Move to arrival stand: Too Far Away (off)", _cmd.RightClick("ATC_ID", "G-EUUA"));
            string state = Environment.GetEnvironmentVariable("STB_SIMCONNECT_STATE");
            // Lines are swapped by their exact text anywhere in the file, which moves G-EUUA close
            // to Heathrow. The 4 s pause is longer than SetState's.
            File.WriteAllLines(state + ".new", File.ReadAllLines(state).Select(l => l == "PLANE LONGITUDE=-0.80" ? "PLANE LONGITUDE=-0.52" : l == "PLANE LATITUDE=51.60" ? "PLANE LATITUDE=51.49" : l));
            File.Delete(state);
            File.Move(state + ".new", state);
            Thread.Sleep(4000);
            Run("G-EUUA", "Move to arrival stand");
            // The aircraft leaves the sky by being moved to a negative latitude.
            Assert.InRange(StateValue("[aircraft 102]", "PLANE LATITUDE", v => v < 0), -90, 0);
        }

        [Fact]
        public void DepartNowOnAPredictedFlightCreatesItParkedAtItsAirportOnceTheUserIsNear()
        {
            // Flight 124 leaves Manchester, 130 nm from the user at Heathrow.
            Show("ArrivalsControl", "G-EUUA");
            // Order departure is off for 124 while the user is at Heathrow.
            Assert.Contains("Order departure: Too far away (off)", _cmd.RightClick("TB_FLIGHT_NUMBER", "124"));
            // The user loads a flight at Manchester: the simulator stops and starts again there.
            MoveUser("PLANE LATITUDE=53.36", "PLANE LONGITUDE=-2.27");
            string created = null, again = null;
            try
            {
                Show("DeparturesControl", "G-STBA", "EGCC");
                // The item becomes enabled only some time after the simulator restarts, so the
                // menu is polled.
                string[] menu = WaitForItem("TB_FLIGHT_NUMBER", "124", "Order departure");
                Assert.True(menu.Contains("Order departure"), string.Join(", ", menu));
                _cmd.Command("Order departure");
                // A registration of its own.
                Assert.Matches(@"^AICreateParkedATCAircraft\|STB Test Jet\|G-ST..\|EGCC\|", Logged("AICreateParkedATCAircraft|"));
                // The flight plan line's second field is the created object's id, which finally
                // uses to remove that aircraft's block.
                created = Logged("AISetAircraftFlightPlan|");
                Assert.StartsWith("Created STB Depart Now Flight TESTAIR 224 (TESTJET TJ1) EGCC Manchester Ringway to EGLL London Heathrow", _cmd.Message());
                Assert.EndsWith("|LOAD_FLIGHT_PLAN", created);
                // The predicted flight keeps its own number: departing it again makes the same flight.
                Assert.Contains("Order departure", WaitForItem("TB_FLIGHT_NUMBER", "124", "Order departure"));
                _cmd.Command("Order departure");
                again = Logged("AISetAircraftFlightPlan|");
                Assert.StartsWith("Created STB Depart Now Flight TESTAIR 224 (TESTJET TJ1)", _cmd.Message(60));
            }
            finally
            {
                // Each aircraft created here has its block removed, and the user goes back to
                // 51.4705, -0.4545, the Heathrow position other tests compare against.
                foreach (string flightPlan in new[] { created, again }.Where(p => p != null))
                    SetState("[aircraft " + flightPlan.Split('|')[1] + "]");
                MoveUser("PLANE LATITUDE=51.4705", "PLANE LONGITUDE=-0.4545");
            }
        }

        /// <summary>Puts the user aircraft elsewhere as loading a flight does: the simulator stops and starts again.</summary>
        private void MoveUser(params string[] position)
        {
            // Three separate state rewrites, each with its own pause, so the simulator is seen to
            // stop and then start again. The board must then report SIMULATOR_FLYING before the
            // caller goes on.
            SetState("[user 1]", position);
            SetState("[sim]", "Sim=0");
            SetState("[sim]", "Sim=1");
            Assert.Equal("SIMULATOR_FLYING", _board.WaitForConnectionState("SIMULATOR_FLYING"));
        }

        [Fact]
        public void ShadowAiWaitsForTheStbServerThenShadowsTheAiUntilReturnToBase()
        {
            // Shadow AI stays off until the simulator reports the server online; it is then polled
            // until enabled.
            Assert.Contains("Shadow AI (off)", _cmd.RightClick("ATC_ID", "G-STBA"));
            // The STB plugin in the simulator says it is online (version 2.1, which cannot delete AI).
            SetState("[sim]", "Event=STB.SERVER_ONLINE " + 0x02010000);
            Assert.Contains("Shadow AI", WaitForItem("ATC_ID", "G-STBA", "Shadow AI"));
            _cmd.Command("Shadow AI");
            Assert.NotNull(Logged("TransmitClientEvent|0|SHADOW_AI_ON|101|"));
            Run("G-STBA", "Return To Base");
            // Return To Base sends SHADOW_AI_OFF for object 0, ending the shadowing.
            Assert.NotNull(Logged("TransmitClientEvent|0|SHADOW_AI_OFF|0|"));
        }

        [Fact]
        public void RunwayParkingAndFlybyObserversWatchTheAiAndZoomInOutAndSwitchSides()
        {
            // G-EUUB lands on 9L at Heathrow, then taxies to gate A 12.
            SetState("[aircraft 105]", "TITLE=Airbus A320", "ATC ID=G-EUUB", "ATC AIRLINE=SPEEDBIRD", "ATC FLIGHT NUMBER=1390", "ATC TYPE=AIRBUS",
                "ATC MODEL=A320", "AI TRAFFIC FROMAIRPORT=EGCC", "AI TRAFFIC TOAIRPORT=EGLL", "AI TRAFFIC STATE=landing", "AI TRAFFIC ASSIGNED RUNWAY=9L",
                "AI TRAFFIC ASSIGNED PARKING=Gate A 12", "AI TRAFFIC ETD=-3600", "AI TRAFFIC ETA=60", "PLANE LATITUDE=51.4775", "PLANE LONGITUDE=-0.50",
                "PLANE ALTITUDE=200", "AIRSPEED TRUE=140", "SIM ON GROUND=0");
            try
            {
                Show("ArrivalsControl", "G-EUUB");
                // Run gives the menu from before the command, showing the runway observer was
                // enabled for this landing flight.
                Assert.Contains("Observer View from Runway", Run("G-EUUB", "Observer View from Runway"));
                string fieldOfView = Logged("SetObserverFieldOfView|");
                Assert.NotNull(Logged("ObserverTrackEntityOn|STB Observer|105"));
                // F2 zooms in, F1 out (the default key map).
                _cmd.Key(Keys.F2);
                Assert.NotEqual(fieldOfView, Logged("SetObserverFieldOfView|"));
                _cmd.Key(Keys.F1);
                Assert.Equal(fieldOfView, Logged("SetObserverFieldOfView|"));

                // F3 puts the flyby observer on the flight's other side.
                Assert.Contains("Observer Flyby View", Run("G-EUUB", "Observer Flyby View"));
                Assert.NotNull(Logged("ObserverTrackEntityOn|STB Observer|105"));
                // Keeps the flyby position; F3 must log a different one.
                string side = Logged("SetObserverPosition|STB Observer|");
                _cmd.Key(Keys.F3);
                Assert.NotEqual(side, Logged("SetObserverPosition|STB Observer|"));

                // Once on the ground and taxiing in, the flight's parking observer becomes
                // available and is placed by the gate's position.
                SetState("[aircraft 105]", "AI TRAFFIC STATE=taxi in", "SIM ON GROUND=1", "PLANE ALTITUDE=83");
                Assert.Contains("Observer View from Parking", WaitForItem("ATC_ID", "G-EUUB", "Observer View from Parking"));
                _cmd.Command("Observer View from Parking");
                Assert.NotNull(Logged("SetObserverPosition|STB Observer|Latitude=51.47;Longitude=-0.4543"));
            }
            finally
            {
                SetState("[aircraft 105]");
            }
        }

        [Fact]
        public void FunctionKeysRunTheCommandsTheSettingsGiveThem()
        {
            // The commands and expected log prefixes are parallel arrays, with index key - 5 for
            // F5 to F12. TOGGLE_SLEW comes first and last, so G-STBA is slewed on and then off
            // again.
            string[] commands = { "TOGGLE_SLEW", "VIEW_AI", "VIEW_AI_EX_NOSE", "OBS_FLYBY", "OBS_ZOOM_IN", "OBS_SWITCH_SIDES", "OBS_AIRPORT", "TOGGLE_SLEW" };
            string[] results = { "TransmitClientEvent|101|SLEW_ON", "ChangeView|AI Planes", "ChangeView|STB AI NOSE", "ObserverTrackEntityOn|STB Observer|101",
                "SetObserverFieldOfView|STB Observer", "SetObserverPosition|STB Observer", "ObserverTrackEntityOn|STB Observer|101", "TransmitClientEvent|101|SLEW_OFF" };
            // The right-click selects G-STBA as the flight the hot keys act on.
            _cmd.RightClick("ATC_ID", "G-STBA");
            try
            {
                for (int key = 5; key <= 12; key++)
                {
                    _cmd.SetLiveSetting("f" + key + "HotKeyCommand", commands[key - 5]);
                    // Keys.F1 to Keys.F12 have consecutive values, so F1 + key - 1 is the function
                    // key numbered key, for example F1 + 4 for F5.
                    _cmd.Key(Keys.F1 + key - 1);
                    Assert.True(Logged(results[key - 5]) != null, "F" + key + " " + commands[key - 5]);
                }
            }
            finally
            {
                // Every key used here is set back to None even when an assertion fails.
                for (int key = 5; key <= 12; key++)
                    _cmd.SetLiveSetting("f" + key + "HotKeyCommand", "None");
            }
        }

        [Fact]
        public void SimulatorKeysSwitchArrivalsAndDepartures()
        {
            _cmd.SetLiveSetting("fsArrivalsKey", "Shift+A");
            _cmd.SetLiveSetting("fsDeparturesKey", "Shift+D");
            // The keys are mapped in the simulator when the board connects.
            _board.Press("STBClient", "ConnectButton");
            Assert.Equal("DISCONNECTED", _board.WaitForConnectionState("DISCONNECTED"));
            _board.Press("STBClient", "ConnectButton");
            Assert.Equal("SIMULATOR_FLYING", _board.WaitForConnectionState("SIMULATOR_FLYING"));
            Assert.NotNull(Logged("MapInputEventToClientEvent|KEY_FORWARDING|Shift+A|ARRIVALS"));
            Assert.NotNull(Logged("MapInputEventToClientEvent|KEY_FORWARDING|Shift+D|DEPARTURES"));
            Assert.NotNull(Logged("SetInputGroupState|KEY_FORWARDING|1"));
            Show("DeparturesControl", "G-STBA");
            // Each key press reaches the board within SetState's 2.5 s pause, as IsChecked is
            // asserted straight after it.
            SetState("[sim]", "KeyPress=Shift+A");
            Assert.True(_board.IsChecked("ArrivalsControl"));
            SetState("[sim]", "KeyPress=Shift+D");
            Assert.True(_board.IsChecked("DeparturesControl"));
        }

        [Fact]
        public void PageKeysAndTheSimulatorsPreviousNextKeysPageABoardWithoutScrollBars()
        {
            // Two A320s on a round trip from Manchester: its arrivals are two rows or more, whatever ran before, and
            // Heathrow's boards stay as the other tests know them.
            for (int id = 106; id <= 107; id++)
                SetState("[aircraft " + id + "]", "TITLE=Airbus A320", "ATC ID=G-EU" + id, "ATC AIRLINE=SPEEDBIRD", "ATC FLIGHT NUMBER=" + (1300 + id),
                    "ATC TYPE=AIRBUS", "ATC MODEL=A320", "AI TRAFFIC FROMAIRPORT=EGCC", "AI TRAFFIC TOAIRPORT=EGCC", "AI TRAFFIC STATE=enroute",
                    "AI TRAFFIC ETD=-1800", "AI TRAFFIC ETA=" + (10 * id), "PLANE LATITUDE=51.60", "PLANE LONGITUDE=-0.80", "PLANE ALTITUDE=6000", "AIRSPEED TRUE=250", "SIM ON GROUND=0");
            int height = 0;
            try
            {
                Show("ArrivalsControl", "G-EU107", "EGCC");
                string[] flights = _board.Rows("upperGrid", "ATC_ID");
                Assert.Contains("G-EU106", flights);
                // A board one row high with no scroll bars has a page per flight; the settings map the simulator's keys.
                height = _cmd.BoardHeight(0);
                _cmd.ApplySettings("areScrollBarsEnabled=False", "fsPreviousKey=Shift+P", "fsNextKey=Shift+N");
                // Paging gives "Page n of total|index": with three flights it reads "Page 1 of
                // 3|0", and after PageDown "Page 2 of 3|1". The simulator's next and previous keys
                // must page the same way.
                Assert.Equal("Page 1 of " + flights.Length + "|0", _cmd.Paging());
                _cmd.Key(Keys.PageDown);
                Assert.True(_cmd.WaitUntil("Paging", "Page 2 of " + flights.Length + "|1"), _cmd.Paging());
                _cmd.Key(Keys.PageUp);
                Assert.True(_cmd.WaitUntil("Paging", "Page 1 of " + flights.Length + "|0"), _cmd.Paging());
                SetState("[sim]", "KeyPress=Shift+N");
                Assert.True(_cmd.WaitUntil("Paging", "Page 2 of " + flights.Length + "|1"), _cmd.Paging());
                SetState("[sim]", "KeyPress=Shift+P");
                Assert.True(_cmd.WaitUntil("Paging", "Page 1 of " + flights.Length + "|0"), _cmd.Paging());
            }
            finally
            {
                // Restores the scroll bars, then the board height, then removes both added
                // aircraft, even after a failure.
                _cmd.ApplySettings("areScrollBarsEnabled=True");
                if (height > 0) _cmd.BoardHeight(height);
                SetState("[aircraft 106]");
                SetState("[aircraft 107]");
            }
        }

        [Fact]
        public void EscapeHidesAndShowsTheMenuStrip()
        {
            // Each Escape toggles the menu strip, so two presses leave it shown again.
            _cmd.Key(Keys.Escape);
            Assert.True(_cmd.WaitUntil("MenuStripShown", "False"));
            _cmd.Key(Keys.Escape);
            Assert.True(_cmd.WaitUntil("MenuStripShown", "True"));
        }
    }

    /// <summary>
    /// Arrive Now on a flight of the simulator's traffic files: the AI leaves the sky and a replacement flying its
    /// next leg waits parked at the arrival airport. The test jet is gone for good after it, so it has a board of its own.
    /// </summary>
    [Collection("SimObjects")]
    public class ClientArriveNowReplacementTests : IClassFixture<ClientCommandTests.LoggedBoard>
    {
        /// <summary>
        /// IClassFixture gives this class its own LoggedBoard, separate from ClientCommandTests'
        /// board, with its own log file.
        /// </summary>
        private readonly ClientCommandTests.LoggedBoard _fixture;

        public ClientArriveNowReplacementTests(ClientCommandTests.LoggedBoard fixture) { _fixture = fixture; }

        [Fact]
        public void ArriveNowReplacesATrafficFileFlightByItsNextLegParkedAtItsArrivalAirport()
        {
            ClientBoardDriver board = _fixture.Board.Client.Driver;
            // A local cursor, passed by ref to ClientCommandTests.Logged, makes calls logged
            // before this test invisible to it.
            int seen = File.ReadAllLines(_fixture.Log).Length;
            // Flight 123 has left Heathrow and is 4 nm from Manchester.
            ClientCommandTests.SetState("[aircraft 101]", "AI TRAFFIC STATE=enroute", "PLANE LATITUDE=53.41", "PLANE LONGITUDE=-2.30", "PLANE ALTITUDE=3000",
                "AIRSPEED TRUE=200", "SIM ON GROUND=0");
            board.Check("ArrivalsControl");
            board.TypeAirport("EGCC");
            Assert.Equal("EGCC", board.WaitForSelectedAirport("EGCC"));
            Assert.Equal(new[] { "123|G-STBA" }, board.WaitForRows("upperGrid", false, new[] { "123|G-STBA" }, "TB_FLIGHT_NUMBER", "ATC_ID"));
            string[] menu = _fixture.Commands.RightClick("ATC_ID", "G-STBA");
            // Polls the menu the same way WaitForItem does, until Move to arrival stand is enabled
            // or 20 s pass.
            for (DateTime stop = DateTime.UtcNow.AddSeconds(20); !menu.Contains("Move to arrival stand") && DateTime.UtcNow < stop; menu = _fixture.Commands.RightClick("ATC_ID", "G-STBA"))
                Thread.Sleep(1000);
            Assert.True(menu.Contains("Move to arrival stand"), string.Join(", ", menu));
            _fixture.Commands.Command("Move to arrival stand");

            string created = ClientCommandTests.Logged(_fixture.Log, ref seen, "AICreateParkedATCAircraft|");
            // The replacement is created parked at EGCC under G-STBA. It then shows on the
            // departures board as flight 124 on object 103.
            Assert.Equal("AICreateParkedATCAircraft|STB Test Jet|G-STBA|EGCC", string.Join("|", created.Split('|').Take(4)));
            board.Check("DeparturesControl");
            Assert.Contains("124|103", board.WaitForRows("upperGrid", false, new[] { "124|103" }, "TB_FLIGHT_NUMBER", "FS_OBJECT_ID"));

            // The simulator makes flight 124's own aircraft: the replacement takes another registration and flight number.
            ClientCommandTests.SetState("[aircraft 106]", "TITLE=" + SimObjectsTestSim.AircraftTitle, "ATC ID=" + SimObjectsTestSim.Registration,
                "ATC AIRLINE=TESTAIR", "ATC FLIGHT NUMBER=124", "ATC TYPE=TESTJET", "ATC MODEL=TJ1", "AI TRAFFIC FROMAIRPORT=EGCC", "AI TRAFFIC TOAIRPORT=EGLL",
                "AI TRAFFIC CURRENT AIRPORT=EGCC", "AI TRAFFIC STATE=sleep", "AI TRAFFIC ETD=9000", "AI TRAFFIC ETA=12600",
                "PLANE LATITUDE=53.36", "PLANE LONGITUDE=-2.27", "SIM ON GROUND=1");
            try
            {
                // Object 103 must now fly as 224, and the regex requires a G-ST registration whose
                // last two letters are anything except BA.
                Assert.Equal(224, ClientCommandTests.StateValue("[aircraft 103]", "ATC FLIGHT NUMBER", v => v == 224));
                Assert.Matches("^G-ST(?!BA$)..$", ClientMenuTests.StateValue("[aircraft 103]", "ATC ID"));
            }
            finally
            {
                ClientCommandTests.SetState("[aircraft 106]");
            }
        }
    }
}
