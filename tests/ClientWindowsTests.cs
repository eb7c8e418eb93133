/*
 * Tests that open the client's windows in-process, set their controls by name, press their buttons
 * and check the values they return, the settings they write and the messages they show. Each test
 * class instance sets up the simulator folders and the client's test host folder before any window
 * opens, and disposes the simulator afterwards. Message boxes and wizard steps are answered from
 * WinForms timers: their ticks run while the modal window's own message loop runs, so the blocking
 * click can finish. Filter-string and whole-program exit tests sit beside them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Client;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The client's windows as the board opens them: the settings notebook and its handlers, the
    /// optimise and approach-now dialogues, the statistics window and the setup wizard.
    /// </summary>
    [Collection("SimFolders")]
    public class ClientWindowsTests : IDisposable
    {
        // The windows ask FileHelper for the simulator's install path, which it reads from the
        // registry once; the test simulator puts it where the other tests expect it.
        private readonly SimObjectsTestSim _sim;

        /// <summary>
        /// The order matters: support is initialised first, then the simulator is created, and the
        /// client is placed only after both, before any window reads its config.
        /// </summary>
        public ClientWindowsTests()
        {
            DeployerTestSupport.Init();
            _sim = new SimObjectsTestSim();
            // The notebook reads the client's exe.config (StbExeConfigFile) beside the running program.
            ClientBoardSession.PutClientInTestHostFolder(true);
        }

        /// <summary>
        /// Runs once per test, because xUnit builds a new instance of the class for each test.
        /// </summary>
        public void Dispose()
        {
            _sim.Dispose();
        }

        /// <summary>
        /// The settings object is handed in directly, so the tests can check the notebook writing
        /// back into the same instance. ApplySettingsToForm runs before Show, and
        /// TheNotebookShowsTheSettingsWithoutMarkingThemUnsaved relies on that filling not setting
        /// unSavedValues.
        /// </summary>
        private static SettingsNotebook OpenNotebook(StbSettings settings)
        {
            var notebook = new SettingsNotebook(settings, new Aircraft.ConfigurationDatabase(),
                new Dictionary<string, Airline.CONFIGURATION_DATA>(), new Hashtable(),
                new string[2, Enum.GetValues(typeof(Aircraft.FLIGHT_TYPE)).Length, 40], new Dictionary<string, string>(),
                SettingsNotebook.TEXT_TABLES.NO_VALUE, null, new List<string> { "View AI" }, true);
            notebook.ApplySettingsToForm();
            notebook.Show();
            return notebook;
        }

        /// <summary>
        /// Searches every nested control and takes the first match. A missing name fails with an
        /// index error, and a control of another type fails with a cast error.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// unSavedValues is cleared after SetDefaults so that a test sees only the changes made
        /// through the notebook.
        /// </summary>
        private static StbSettings Defaults()
        {
            var settings = new StbSettings();
            settings.SetDefaults();
            settings.unSavedValues = false;
            return settings;
        }

        /// <summary>
        /// Five different kinds of control are changed, then Save is pressed, and settings.txt is
        /// read back into a fresh object once the notebook is disposed.
        /// </summary>
        [Fact]
        public void SettingsChangedOnTheNotebookAreSavedAndLoadAtTheNextStart()
        {
            using (SettingsNotebook notebook = OpenNotebook(Defaults()))
            {
                Find<CheckBox>(notebook, "AlwaysOnTopControl").Checked = true;
                Find<TrackBar>(notebook, "TransparencySlider").Value = 70;
                Find<RadioButton>(notebook, "orbxLogosCtrl").Checked = true;
                Find<CheckBox>(notebook, "ShowArrFsIdCtrl").Checked = true;
                Find<NumericUpDown>(notebook, "FlybyGroundAltOffsetCtrl").Value = 120;
                // Any one of the control changes above is enough to mark the committed settings
                // unsaved.
                Assert.True(notebook.getCommittedSettings().unSavedValues);

                // Save stores the text boxes and the flyby values, writes settings.txt and says so.
                Assert.Equal(1, DeployerTestSupport.AnsweringDialogues(() => Find<Button>(notebook, "SettingsSaveButton").PerformClick()));
                // The assertion holds if the notebook has closed or if the unsaved marker has
                // gone.
                Assert.False(notebook.Visible && Find<Label>(notebook, "UnsavedValuesLabel1").Visible);
            }

            var loaded = new StbSettings();
            // A null argument makes it read the same settings.txt that Save wrote.
            loaded.ReadFromTextFile(null);
            Assert.True(loaded.alwaysOnTopValue);
            // The slider's 70 comes back as the fraction 0.7, compared to three decimal places.
            Assert.Equal(0.7f, loaded.transparency, 3);
            Assert.Equal(StbSettings.AI_PACKAGE.ORBX_FTX, loaded.aiPackage);
            // Column visibility is kept per column, indexed by the table-column enum, so the FS
            // object id checkbox maps to that single entry.
            Assert.True(((AIColumnProperties)loaded.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]).visible);
            Assert.Equal(120, loaded.flybyGroundAltitudeOffset);
        }

        [Fact]
        public void TheNotebookShowsTheSettingsWithoutMarkingThemUnsaved()
        {
            StbSettings settings = Defaults();
            settings.displayMode = StbSettings.DISPLAY_MODE.SUMMARY;
            settings.aiPackage = StbSettings.AI_PACKAGE.TRAFFIC_X;
            // The period is stored in seconds, 25 * 60 = 1500, and the notebook shows it in
            // minutes as "25".
            settings.notInServicePeriod = 25 * 60;

            using (SettingsNotebook notebook = OpenNotebook(settings))
            {
                Assert.True(Find<RadioButton>(notebook, "SummaryModeButton").Checked);
                Assert.True(Find<RadioButton>(notebook, "trafficXLogosCtrl").Checked);
                Assert.Equal("25", Find<RichTextBox>(notebook, "NotInServicePeriodControl").Text);
                // The prediction period only applies in prediction mode.
                Assert.False(Find<ComboBox>(notebook, "PredictionPeriodControl").Enabled);
                Assert.False(settings.unSavedValues);

                // Checking the radio button writes the display mode straight into the settings
                // object and sets displayModeChanged, without any save.
                Find<RadioButton>(notebook, "PredictionModeButton").Checked = true;
                Assert.True(Find<ComboBox>(notebook, "PredictionPeriodControl").Enabled);
                Assert.Equal(StbSettings.DISPLAY_MODE.PREDICTIONS, settings.displayMode);
                Assert.True(notebook.displayModeChanged);
            }
        }

        /// <summary>
        /// The setting is flipped away from its default first, so the reset can be seen in both the
        /// checkbox and the settings object.
        /// </summary>
        [Fact]
        public void ResetPutsTheDefaultsBackOnTheNotebook()
        {
            StbSettings settings = Defaults();
            settings.alwaysOnTopValue = !settings.alwaysOnTopValue;
            bool defaultAlwaysOnTop = !settings.alwaysOnTopValue;

            using (SettingsNotebook notebook = OpenNotebook(settings))
            {
                Find<Button>(notebook, "SettingsResetButton").PerformClick();
                Assert.Equal(defaultAlwaysOnTop, Find<CheckBox>(notebook, "AlwaysOnTopControl").Checked);
                Assert.Equal(defaultAlwaysOnTop, settings.alwaysOnTopValue);
                // Reset counts as a change, so the values need saving again.
                Assert.True(settings.unSavedValues);
            }
        }

        [Fact]
        public void SaveBeforeExitWritesTheSettingsFile()
        {
            // autoConnect is changed on the object before the notebook opens, so only
            // SaveBeforeExit's Save can have put it into the file read below.
            StbSettings settings = Defaults();
            settings.autoConnect = true;
            using (SettingsNotebook notebook = OpenNotebook(settings))
            using (var dialog = new SaveBeforeExit(notebook))
            {
                dialog.Show();
                Find<Button>(dialog, "SaveButton").PerformClick();
                Assert.Equal(SaveBeforeExit.OUTCOME.SAVE, dialog.GetOutcome());
            }
            var loaded = new StbSettings();
            loaded.ReadFromTextFile(null);
            Assert.True(loaded.autoConnect);
        }

        [Fact]
        public void OptimiseByScheduleAndByVolumeReturnTheChosenValues()
        {
            using (var schedule = new OptimiseAIBySchedule("EGLL"))
            {
                schedule.Show();
                // GetGap returns the text parsed as an unsigned whole number, so "7" becomes 7u.
                Find<TextBox>(schedule, "GapCtrl").Text = "7";
                Find<Button>(schedule, "OKButton").PerformClick();
                Assert.True(schedule.DidClickOk());
                Assert.Equal(7u, schedule.GetGap());
            }
            using (var volume = new OptimiseAIByVolume())
            {
                volume.Show();
                // The trackbar value is copied unchanged into trafficVolume once OK commits.
                Find<TrackBar>(volume, "VolumeCtrl").Value = 40;
                Find<Button>(volume, "OKButton").PerformClick();
                Assert.True(volume.changesCommitted);
                Assert.Equal(40, volume.trafficVolume);
            }
        }

        [Fact]
        public void AnInvalidGapKeepsTheScheduleDialogueOpen()
        {
            using (var schedule = new OptimiseAIBySchedule("EGLL"))
            {
                schedule.Show();
                // Zero is refused; the message text checked further down asks for a whole number
                // greater than zero.
                Find<TextBox>(schedule, "GapCtrl").Text = "0";
                // The click returns only after one message box has been answered.
                int answered = DeployerTestSupport.AnsweringDialogues(() => Find<Button>(schedule, "OKButton").PerformClick());
                Assert.Equal(1, answered);
                Assert.False(schedule.DidClickOk());
                Assert.True(schedule.Visible);
            }
        }

        [Fact]
        public void ApproachNowPlacesTheAircraftOnTheLegAtTheChosenDistance()
        {
            // Coordinates and elevations are passed as strings; LFPG's "392" is the field
            // elevation that the altitude check below adds to.
            var departure = new Airport("EGLL", "London Heathrow", "51.4775", "-0.4614", "83");
            var arrival = new Airport("LFPG", "Paris Charles de Gaulle", "49.0097", "2.5479", "392");
            using (var dialogue = new ApproachNowDialogue(departure, arrival, new Aircraft.SIMPLE_VECTOR()))
            {
                dialogue.Show();
                Find<TextBox>(dialogue, "DistanceCtrl").Text = "50";
                Find<Button>(dialogue, "OKButton").PerformClick();

                Assert.True(dialogue.okClicked);
                FlightPlanner planner = dialogue.FlightPlanner;
                Assert.Equal(50, planner.distanceToArrival);
                // position is the fraction of the leg already flown. For a 200 nm leg, 50 nm out
                // gives (200 - 50) / 200 = 0.75.
                Assert.Equal((planner.totalDistance - 50) / planner.totalDistance, ((FlightPlannerBase)planner).position, 6);
                // A 2 degree glide slope 50 nm out: about 10600 ft above the field.
                Assert.InRange(int.Parse(planner.cruiseAltitude), 392 + 10500, 392 + 10700);
            }
        }

        [Fact]
        public void ApproachNowRefusesADistanceUnderTwentyMiles()
        {
            var departure = new Airport("EGLL", "London Heathrow", "51.4775", "-0.4614", "83");
            var arrival = new Airport("LFPG", "Paris Charles de Gaulle", "49.0097", "2.5479", "392");
            using (var dialogue = new ApproachNowDialogue(departure, arrival, new Aircraft.SIMPLE_VECTOR()))
            {
                dialogue.Show();
                // 19 is one below the 20 nm minimum named in the dialogue's message.
                Find<TextBox>(dialogue, "DistanceCtrl").Text = "19";
                Assert.Equal(1, DeployerTestSupport.AnsweringDialogues(() => Find<Button>(dialogue, "OKButton").PerformClick()));
                Assert.False(dialogue.okClicked);
            }
        }

        [Fact]
        public void ClosingTheStatisticsWindowHidesItForTheNextShow()
        {
            using (var statistics = new Statistics())
            {
                // Two increments and one decrement leave a count of 1, which the window shows as
                // text.
                statistics.aiCounter.Increment();
                statistics.aiCounter.Increment();
                statistics.aiCounter.Decrement();
                statistics.Show();
                Assert.Equal("1", Find<TextBox>(statistics, "AiCountCtrl").Text);

                // Close leaves the form undisposed, so the same instance can be shown again.
                statistics.Close();
                Assert.False(statistics.IsDisposed);
                statistics.Show();
                Assert.True(statistics.Visible);
            }
        }

        [Fact]
        public void TheUserFlightSettingsAreKeptForTheNextOpening()
        {
            using (var settings = new UserFlightSettings())
            {
                settings.Show();
                Find<RadioButton>(settings, "CargoChoice").Checked = true;
                Find<RadioButton>(settings, "FlightTimeChoice").Checked = true;
                // Found as Control rather than a concrete type, so the test only depends on its
                // Text.
                Find<Control>(settings, "FlightTime").Text = "95";
                Find<Button>(settings, "OKButton").PerformClick();
                Assert.True(settings.OkPressed);
            }
            // A new instance, never shown, already holds the cargo choice and the 95 minutes
            // chosen in the first one.
            using (var again = new UserFlightSettings())
            {
                Assert.Equal(Aircraft.FLIGHT_TYPE.CARGO, again.GetFlightType());
                Assert.Equal("95", Find<Control>(again, "FlightTime").Text);
            }
        }

        [Fact]
        public void AFlightTimeThatIsNoWholeNumberOfMinutesKeepsTheUserFlightSettingsOpen()
        {
            using (var settings = new UserFlightSettings())
            {
                settings.Show();
                // A negative value is refused like a non-number, and the window stays open.
                Find<Control>(settings, "FlightTime").Text = "-5";
                Assert.Equal(1, DeployerTestSupport.AnsweringDialogues(() => Find<Button>(settings, "OKButton").PerformClick()));
                Assert.False(settings.OkPressed);
                Assert.True(settings.Visible);
            }
        }

        /// <summary>
        /// Runs an action that shows message boxes, answers each with its accept button and gives
        /// their texts.
        /// </summary>
        private static List<string> MessagesOf(Action action)
        {
            // The timer is a WinForms timer, so its ticks run on the UI thread inside the modal
            // box's message loop. Each tick answers at most one box, because of the break. The
            // using block stops the timer once the action returns.
            var texts = new List<string>();
            using (var timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // Picks only modal forms whose runtime type is named MessageBoxForm, and
                        // reads their private msgbox_text field by reflection. This ties the
                        // helper to those exact internal names.
                        if (!form.Modal || form.GetType().Name != "MessageBoxForm") continue;
                        texts.Add((string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form));
                        form.AcceptButton.PerformClick();
                        break;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        [Fact]
        public void HarmlessMistakesInTheDialoguesAreReportedAsTheCodeWordsThem()
        {
            var messages = new List<string>();
            using (var settings = new UserFlightSettings())
            {
                settings.Show();
                Find<Control>(settings, "DepartureTime").Text = "soon";
                messages.AddRange(MessagesOf(() => Find<Button>(settings, "OKButton").PerformClick()));
            }
            using (var location = new OptimiseAIByLocation())
            {
                location.Show();
                // The minutes box is only checked with the parked-AI deletion on, so it is turned
                // on to make the bad "ten" count.
                location.DeleteLocalParkedAI.Checked = true;
                location.LocalDepartureMinutes.Text = "ten";
                messages.AddRange(MessagesOf(() => Find<Button>(location, "OKButton").PerformClick()));
                Assert.False(location.changesCommitted);
            }
            using (var schedule = new OptimiseAIBySchedule("EGLL"))
            {
                schedule.Show();
                Find<TextBox>(schedule, "GapCtrl").Text = "0";
                messages.AddRange(MessagesOf(() => Find<Button>(schedule, "OKButton").PerformClick()));
            }
            var departure = new Airport("EGLL", "London Heathrow", "51.4775", "-0.4614", "83");
            var arrival = new Airport("LFPG", "Paris Charles de Gaulle", "49.0097", "2.5479", "392");
            using (var approach = new ApproachNowDialogue(departure, arrival, new Aircraft.SIMPLE_VECTOR()))
            {
                approach.Show();
                Find<TextBox>(approach, "DistanceCtrl").Text = "19";
                messages.AddRange(MessagesOf(() => Find<Button>(approach, "OKButton").PerformClick()));
            }
            Assert.Equal(new[] {
                "Please enter the departure time as a whole number of minutes.",
                "Please enter the minutes as a whole number.",
                "Please enter the minimum gap between departures as a whole number of minutes greater than zero.",
                "Please enter the distance from LFPG as a whole number of nautical miles, at least 20." }, messages.ToArray());
        }

        [Fact]
        public void TheWizardSkipsTheConnectionStepForALocalSimulatorAndReportsNotTried()
        {
            // seen keeps each modal form's name once per run of consecutive ticks, giving the
            // order of the wizard steps.
            var seen = new List<string>();
            using (var owner = new Form())
            using (var timer = new Timer())
            {
                owner.Show();
                var manager = new WizardManager(owner);
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // Hidden modal forms are skipped, so a step is recorded only while it is
                        // on screen.
                        if (!form.Modal || !form.Visible) continue;
                        if (seen.Count == 0 || seen[seen.Count - 1] != form.Name) seen.Add(form.Name);
                        if (form.Name == "WizardModeSelector")
                            Find<RadioButton>(form, "LocalSimCtrl").Checked = true;
                        // Next through the steps, then Finish without deploying.
                        Control[] next = form.Controls.Find(form.Name == "WizardStatus" ? "FinishButton" : "NextButton", true);
                        if (next.Length > 0) ((Button)next[0]).PerformClick();
                        break;
                    }
                };
                timer.Start();
                // The assertions right after this rely on Show returning only once the timer has
                // clicked through to Finish.
                manager.Show();

                // With the local simulator chosen, the connection step never appears between the
                // configurator and the status step.
                Assert.Equal(new[] { "WizardModeSelector", "WizardConfigurator", "WizardStatus" }, seen.ToArray());
                Assert.Equal(WizardManager.Outcome.NotTried, manager.GetOutcome());
                Assert.False(manager.IsStbRestartRequired());
            }
        }
    }

    /// <summary>The row filters the board builds for its views and the custom filter.</summary>
    public class ClientFilterRuleTests
    {
        /// <summary>
        /// Clauses come out in the order of the calls, joined by AND. Pax and GA become FLIGHT_TYPE
        /// '1' and '4', joined by OR inside parentheses.
        /// </summary>
        [Fact]
        public void AirportDayAndFlightTypeClausesAreJoinedWithAndTheTypesWithOr()
        {
            var builder = new FilterBuilder();
            builder.SetFlightContext(STBClient.VIEW_CONTEXT.ARRIVALS, "EGLL");
            builder.ShowTodaysArrivals(1);
            builder.RestrictByFlightType(new CustomFilterProperties.FlightTypeStates { isPaxEnabled = true, isGaEnabled = true });
            Assert.Equal("ARRIVAL_AIRPORT_ICAO='EGLL' AND ARRIVAL_DAY_OF_THE_WEEK='1' AND (FLIGHT_TYPE='1' OR FLIGHT_TYPE='4')", builder.GetFilter());
        }

        /// <summary>
        /// "_ALL" and an all-false type set add no clause, so GetFilter returns null rather than an
        /// empty string. A quote inside a code is doubled, as row-filter string literals need.
        /// </summary>
        [Fact]
        public void EveryAirportOrNoChosenTypeAddsNoClauseAndAQuoteInACodeIsDoubled()
        {
            var builder = new FilterBuilder();
            builder.SetFlightContext(STBClient.VIEW_CONTEXT.DEPARTURES, "_ALL");
            builder.RestrictByFlightType(new CustomFilterProperties.FlightTypeStates());
            Assert.Null(builder.GetFilter());
            builder.SetFlightContext(STBClient.VIEW_CONTEXT.DEPARTURES, "O'X");
            builder.HideDepartedDepartures();
            Assert.Equal("DEPARTURE_AIRPORT_ICAO='O''X' AND DEPARTED_FROM_VIEW=false", builder.GetFilter());
        }
    }

    /// <summary>
    /// Starts the whole client under a home of its own and drives its windows from outside. OK on
    /// the notebook commits the change without saving, which is what makes Exit ask.
    /// </summary>
    [Collection("SimObjects")]
    public class ClientExitTests
    {
        /// <summary>
        /// Exit with settings changed but not saved asks first; Discard ends the program.
        /// </summary>
        [Fact]
        public void ExitAsksAboutUnsavedSettingsAndThenEndsTheProgram()
        {
            ClientBoardSession.OnOwnHome("exit", registry =>
            {
                using (ClientBoardSession session = new ClientBoardSession(registry, true))
                {
                    ClientBoardDriver board = session.Driver;
                    Assert.True(board.WaitForWindow("STBClient"));
                    board.Menu("settingsToolStripMenuItem");
                    Assert.True(board.WaitForWindow("SettingsNotebook"));
                    board.SetChecked("SettingsNotebook", "ShowArrFsIdCtrl", true);
                    board.Press("SettingsNotebook", "SettingsOKButton");
                    board.WaitForWindowClosed("SettingsNotebook");

                    board.Menu("exitToolStripMenuItem");
                    Assert.True(board.WaitForWindow("SaveBeforeExit"));
                    board.Shot("exit-save");
                    board.Press("SaveBeforeExit", "DiscardButton");
                    board.WaitForWindowClosed("STBClient");
                    System.Threading.Thread.Sleep(3000);
                }
            });
        }
    }
}
