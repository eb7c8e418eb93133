/*
 * Handles the main board form's tool menu, assigns the user aircraft's runway and gate, reacts to
 * airport selection, lays out the header controls, and maps hot keys to board actions. Most
 * handlers show a modal dialog and then act on the shared board table `_aiDataTable`, whose rows
 * are looked up by simulator object id. Long tasks (airport compilation and Make Runways) are
 * handed to manager objects with two callbacks: one prepares the board before the task, and one
 * restores it when the task ends. The runway and gate methods find the user's row, choose the
 * departure or arrival end by which is closer, and write the choice both to
 * `_userAircraft.internalData` and to the board row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;


namespace PELRENIX.STB.Client {
  using FS_CONNECTION_STATE = PELRENIX.STB.Client.StbSimConnect.FS_CONNECTION_STATE;

  /// <summary>
  /// The STBClient class is the base class for the main form.
  /// </summary>
  public abstract partial class STBClient : Form {

    #region Tool Strip Menu Handlers
    // OPTIMIZE AI VOLUME REQUESTED
    private void OptimizeAiVolume(object sender, EventArgs e) {
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("> OptimizeAiVolume", new object[] { });

      // The dialog is modal, so the checks below run only after it closes, and they act only when
      // it reports `changesCommitted`.
      OptimiseAIByVolume dlg = new OptimiseAIByVolume();
      dlg.ShowDialog(this);

      if (dlg.changesCommitted) {

        // Verify the volume to remove.
        if (_simState.isPaused()) {
          // While the simulator is paused, no aircraft are removed; an error naming the simulator
          // is shown and the method returns.
          string[] parms = { FlightSimulator.GetSimulatorName() };
          Language.Dialogue(Language.STRING_KEYS.VOL_REMOVE_FS_IS_PAUSED, parms, Language.MsgSeverity.Error, this);
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< OptimizeAiVolume ", new object[] { });
          return;
        } else {

          // Determine the number of aircraft to delete.
          int acToDelete = _statistics.aiCounter.GetValue() * (100 - dlg.trafficVolume) / 100;
          // `acToDelete` is the share of current AI aircraft above the chosen volume percentage,
          // and integer division truncates it. For example, 250 aircraft at volume 60 gives
          // 250*40/100 = 100, and 33 aircraft at volume 90 gives 330/100 = 3. Both this count and
          // the total go into the confirmation text.
          string[] parms2 = { acToDelete.ToString(), _statistics.aiCounter.GetValue().ToString() };
          DialogResult result = MessageBox.Show(Language.GetNLSText(Language.STRING_KEYS.RES_CONFIRM_VOLUME, parms2),
                Application.ProductName, MessageBoxButtons.OKCancel);

          // Cancel leaves the method by falling through the closing braces, so nothing is deleted
          // and no exit trace is written.
          if (result.Equals(DialogResult.OK)) {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("OptimizeAiVolume: Deleting {0} aircraft based on requested density setting {1}", new object[] { acToDelete, dlg.trafficVolume });

            // Create a collection of non user aircraft to delete.
            ArrayList victims = new ArrayList();

            // The pool of candidates is built once from every board row, before any deletion
            // starts.
            for (int i = 0; i < _aiDataTable.Rows.Count; i++) {
              DataRow row = _aiDataTable.Rows[i];
              uint objID = (uint)row[(int)(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID)];

              // Rows whose object id is at or above this fixed threshold are never put in the
              // pool.
              if (objID >= 2999999999u) continue;
              victims.Add(row);
            }

            // Runs exactly `acToDelete` times, taking one random candidate from the shrinking pool
            // on each pass.
            for (int i = 0; i < acToDelete; i++) {

              // find a random victim
              int victimIndex = RandomNumbers.generator.Next(victims.Count - 1);
              // The index comes from the shared generator. Removing the chosen row at the end of
              // the pass keeps the same aircraft from being chosen twice.
              DataRow victim = (DataRow)victims[victimIndex];
              uint simObjectId = (uint)victim[(int)(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID)];
              if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("OptimizeAiVolume: Deleting aircraft #{0}#.", new object[] { simObjectId });

              // The row's internal details are flagged `deletedByUser`, and `_deletedObjectID` is
              // set, before `DeleteAI` is called, so both are already in place when the delete
              // request is made.
              InternalData idata = (InternalData)victim[(int)(AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS)];
              idata.deletedByUser = true;

              _deletedObjectID = simObjectId;
              DeleteAI(simObjectId);
              victims.RemoveAt(victimIndex);
            }

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< OptimizeAiVolume)", new object[] { });
            return;

          }
        }
      }
    }

    // OPEN THE FORUM
    private void forumToolStripMenuItem_Click(object sender, EventArgs e) {
      HelpHelper.LaunchSupportForum();
    }

    // USER GUIDE
    private void userGuideToolStripMenuItem_Click(object sender, EventArgs e) {

      // Documentation/User Guide.pdf
      try {
        // The relative path is resolved against the current working directory, and the PDF opens
        // in whatever application the system associates with it.
        System.Diagnostics.Process.Start("Documentation\\User Guide.pdf");
      } catch (Exception e1) {
        // Any failure to start the viewer is reported in a dialog with the formatted exception
        // details, rather than being thrown to the caller.
        string msg = String.Format("Unable to open the user guide.  Please check you have a PDF reader such as Acrobat correctly installed.\n" +
          "If that does not resolve the problem, please try accessing the user guide from the Start Menu.\n\n" +
          "Exception Details:\n\n{0}", ExceptionHandler.FormatException(e1));
        Language.Dialogue(msg, Language.MsgSeverity.Error, this);
        return;
      }

    }

    /// <summary>
    /// Starts an airport database compilation through a `CompilationManager`. The board is prepared
    /// by `PrepareBoardForAirportCompile`, and `HandleAirportCompilationEnded` is raised when the
    /// compilation finishes.
    /// </summary>
    private void CompileAirportsDatabase() {

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("> CompileDatabaseDatabase()", new object[] { });

      // The manager is created lazily and reused while it is alive. A new one is built only when
      // none exists yet or the previous one has been disposed.
      if (_compilationManager == null || _compilationManager.IsDisposed) {

        // Obtain setting from configuration manager
        bool traceScheduleViaUI = TraceLogEx.GetScheduleCompilerTraceSetting();
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CompileAirportsDatabase(): config.TraceSchedule:{0}, traceScheduleViaUI:{1}", new object[] { _config.traceSchedule, traceScheduleViaUI });


        // Schedule tracing is on if either the configuration or the UI setting asks for it. The
        // non-short-circuit `|` evaluates both bools.
        _compilationManager = new CompilationManager(false, _config.traceSchedule | traceScheduleViaUI);
        // The end handler is attached only when a new manager is built, so reusing a manager never
        // adds a second subscription.
        _compilationManager.CompilationEnded += new CompilationManager.StringEventHandler(HandleAirportCompilationEnded);
      }

      // `Compile` calls `PrepareBoardForAirportCompile` as part of starting, and returns false if
      // the compilation did not start.
      bool started = _compilationManager.Compile(this, new Action(PrepareBoardForAirportCompile));

      // If the compilation never starts, the end handler is called directly with null, so the
      // board goes through its normal end-of-compile path.
      if (!started) {
        HandleAirportCompilationEnded(null);
      }

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< CompileAirportsDatabase()", new object[] { });
    }

    private void compileAirportsToolStripMenuItem_Click(object sender, EventArgs e) {

      // Compiling while connected to the simulator first sets auto reconnect and then toggles the
      // connection through the connect button before compiling. Only the disconnected state
      // compiles straight away.
      switch (_fsConnectionState) {
        // Only when disconnected does compilation start straight away, with no warning and no
        // change to the connection.
        case FS_CONNECTION_STATE.DISCONNECTED:
          CompileAirportsDatabase();
          break;
        case FS_CONNECTION_STATE.CONNECTING_TO_SIM:
        case FS_CONNECTION_STATE.CONNECTING_TO_STBDS:
        case FS_CONNECTION_STATE.LOADING_FLIGHTS:
        case FS_CONNECTION_STATE.SIMULATOR_STOPPED:
        case FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME:
        case FS_CONNECTION_STATE.SIMULATOR_FLYING:
          // Every connecting, loading, stopped or flying state is handled alike. The reconnect
          // request is recorded first, then the warning dialog may be shown.
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("CompileAirportsToolStrip(): Creating auto reconnect to the simulator request.", new object[] { });
          _autoReconnect = true;
          UserCompileWarning uc = new UserCompileWarning();
          // A warning that the user has suppressed is skipped entirely, and the method goes on as
          // if OK had been clicked.
          if (!uc.IsSupressed()) {
            // Ask for approval
            uc.ShowDialog(this);
            if (!uc.OkClicked) return;
          }

          // The connect button handler runs before compiling, and the compilation is started right
          // after it.
          ConnectButton_Click(null, null);
          CompileAirportsDatabase();
          break;

        default:
          // Any connection state not listed above is treated as an internal error, and nothing is
          // compiled.
          string[] parms = { FlightSimulator.GetSimulatorName() };
          Language.Dialogue(Language.STRING_KEYS.FS_CTRL_IF_INTERNAL_ERROR, parms, Language.MsgSeverity.Error, this);
          break;
      }
    }


    // BROWSE ABOUT FORM
    private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
      About dlg = new About();
      dlg.ShowDialog(this);
    }

    // USER FLIGHT STATE
    private void DescribeUserFlightStateOnUI(object sender, EventArgs e) {
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("> DescribeUserFlightStateOnUI", new object[] { });

      // With no simulator object id for the user aircraft, there is no row to look up, so no
      // dialog is shown.
      if (UserAircraft.simObjectId==null) {
        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceError) PELRENIX.STB.Messages.TraceLogEx.Write("< DescribeUserFlightStateOnUI: SPOT User Flight does not have an object id in the simulator.", new object[] { });
        return;
      }

      // `Rows.Find` searches by the table's primary key and may return null if the user flight is
      // not on the board. The dialog is still built and shown in that case.
      DataRow userFlight = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
      UserStateValuesDlg dlg = new UserStateValuesDlg(this, userFlight, _userAircraft);

      // Only the switch that is configured as the final call event is enabled in the dialog. Any
      // other setting enables neither switch.
      if (_liveSettings.finalCallEvent == UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH)
        dlg.EnableAvionics();
      else if (_liveSettings.finalCallEvent == UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH)
        dlg.EnableSeatBelts();

      // Set the flags collected from simconnect.
      if (_userStateGroup.avionicsCircuitIsOn == 1) dlg.SetAvionicsOn();
      // Each flag from the user state group counts as on only when it equals 1; any other value
      // leaves that indicator off.
      if (_userStateGroup.fastenBelts == 1) dlg.SetFastenSeatBeltsOn();
      if (_userStateGroup.engine1Running == 1) dlg.SetEnginesRunning();
      if (_userStateGroup.exitIsOpen == 1) dlg.SetExitOpen();
      if (_userStateGroup.landingLightsAreOn == 1) dlg.SetLandingLightsOn();
      if (_userStateGroup.onGround == 1) dlg.SetOnGround();
      if (_userStateGroup.parkingBrakeIsOn == 1) dlg.SetParkingBrakeOn();
      if (_userStateGroup.pushingback == 1) dlg.SetPushingBack();

      // The nearer airport is chosen by comparing distances. When the two are equal, arrival is
      // marked nearest.
      if (_userAircraft.DistanceFromDepartureAirport < _userAircraft.DistanceToArrivalAirport)
        dlg.SetDepartureNearest();
      else
        dlg.SetArrivalNearest();

      // The state and remark columns may hold `DBNull`, and those values are skipped rather than
      // cast.
      if (userFlight != null) {
        // Resetting the user state empties the state column until a state is recognised.
        object val = userFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];
        if (val != DBNull.Value) dlg.SetFsState((string)val);

        val = userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
        if (val != DBNull.Value) dlg.SetDepartureRemark((string)val);

        val = userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
        if (val != DBNull.Value) dlg.SetArrivalRemark((string)val);
      }

      // Gear takes precedence: flaps are shown only for aircraft with no working gear, and the
      // panel is hidden when neither works.
      if (_userAircraft.gearsWork)
        dlg.SetGearState(_userStateGroup.gearDown > 0);
      else if (_userAircraft.flapsWork)
        dlg.SetFlapsState(_userStateGroup.flapsDown > 0);
      else
        dlg.HideFlapsGearComposite();

      dlg.ShowDialog(this);
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< DescribeUserFlightStateOnUI", new object[] { });
    }

    // MAKE RUNWAYS
    private void makeRunwaysToolStripMenuItem_Click(object sender, EventArgs e) {
      MakeRunways(0);
    }

    /// <summary>
    /// Runs MakeRunways and restores the board when it has ended.
    /// </summary>
    /// <param name="startDelay"></param>
    public void MakeRunways(int startDelay) {
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("> MakeRunways", new object[] { });

      // A new manager is created on every call. `HandleMakeRunwaysEnded` receives "OK" on success
      // and an error text otherwise.
      PELRENIX.STB.Deployer.MakeRunwaysManager manager = new PELRENIX.STB.Deployer.MakeRunwaysManager();
      bool started = manager.Run(this, new Action(PrepareBoardForMakeRunways), new PELRENIX.STB.Deployer.MakeRunwaysManager.StringEventHandler(HandleMakeRunwaysEnded));

      // If the run cannot start, the end handler gets an error text directly, so the failure
      // dialog is shown and the menu is re-enabled.
      if (!started) {
        HandleMakeRunwaysEnded("Unable to start MakeRwys.exe");
      }

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< MakeRunways", new object[] { });
    }

    /// <summary>
    /// Make the UI 'busyness' reflect the upcoming task.
    /// </summary>
    private void PrepareBoardForMakeRunways() {
      // Disables the compile menu and the connect button while Make Runways runs.
      // `HandleMakeRunwaysEnded` re-enables the compile menu in every case, but the connect button
      // only after success.
      ConfigureCompileMenu(false);
      ConnectButton.Enabled = false;
      // The current header text is saved before it is replaced, because `HandleMakeRunwaysEnded`
      // restores the header from `_lastHeaderMsg`.
      _lastHeaderMsg = BoardHeaderText.Text;
      BoardHeaderText.Text = "Performing Make Runways";
    }


    /// <summary>
    /// We are finished with the task, complete the actions and then restore the UI.
    /// </summary>
    /// <param name="msg"></param>
    private void HandleMakeRunwaysEnded(string msg) {
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("> HandleMakeRunwaysEnded(): {0}", new object[] { msg });

      // The end callback may arrive on another thread. In that case it re-invokes itself on the UI
      // thread, and the control updates run only there.
      if (this.InvokeRequired)
        this.Invoke((StringEventHandler)HandleMakeRunwaysEnded, new object[] { msg });
      else {
        // Restore the menu to the pre-make runway state.
        ConfigureCompileMenu(true);

        // Restore the status line to its pre-make runway state
        BoardHeaderText.Text = _lastHeaderMsg;

        // Only the exact string "OK" counts as success. Any other text, including the
        // start-failure text, is shown to the user as the error detail.
        if (msg != "OK") {
          string detail = "An error has occurred, further details are shown below.  Please resolve this error and perform the 'Make Runways' action again before tying to compile the airports database.\n\n" + msg;
          Language.Dialogue(detail, Language.MsgSeverity.Error, this);
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< HandleMakeRunwaysEnded(): Did Not Succeed.", new object[] { });
        } else {
          // The connect button stays disabled after a failure, so the user must run Make Runways
          // again to get it back.
          ConnectButton.Enabled = true;
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< HandleMakeRunwaysEnded(): Completed, no airport compilation requested.", new object[] { });
        }
      }
    }
    #endregion

    #region User Runway and Parking Assignment
    // For automatically setting from the public classes.
    private void SetUserRunway() {
      // All three overloads forward to the two-argument form. A null row means the user's row is
      // looked up on the board, and a null runway means the closest one is chosen.
      SetUserRunway(null, null);
    }
    // This is also used by a class to set the user runway.
    private void SetUserRunway(DataRow userFlight) {
      SetUserRunway(userFlight, null);
    }

    // For user selected runway
    private void SetUserRunway(Runway runway) {
      SetUserRunway(null, runway);
    }

    /// <summary>
    /// Assigns a runway to the user flight at whichever airport the aircraft is closer to. A null
    /// `runway` is replaced by the closest runway to the aircraft's position vector at that
    /// airport. The runway is stored both in `_userAircraft.internalData` and in the board row's
    /// runway column.
    /// </summary>
    private void SetUserRunway(DataRow userFlight, Runway runway) {
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("> SetUserRunway for Flight: {0}, Runway: {1}", new object[] { FormatFlightDescription(userFlight), runway});

      // The row is looked up only when none was given. Without a simulator object id, or without a
      // matching board row, the method returns before changing anything.
      if (userFlight == null) {

        if (UserAircraft.simObjectId==null) {
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceError) PELRENIX.STB.Messages.TraceLogEx.Write("< SetUserRunway: User Flight does not have an object id in the simulator.", new object[] { });
          return;
        }

        userFlight = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
        if (userFlight == null) {
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< SetUserRunway(): User flight is not listed on the board.", new object[] { });
          return;
        }
      }

      // Closeness to departure decides which end is updated. If the airport for that end is null,
      // the method returns at once, skipping `RequestFsUserVector` and the exit trace.
      if (_userAircraft.IsClosestToDeparture()) {
        if (_userAircraft.DepartureAirport == null) return;
        // A runway passed by the caller is used as given. The closest-runway search runs only when
        // none was passed, and if it finds none, neither the data nor the row is changed.
        if (runway == null) runway = _userAircraft.DepartureAirport.FindClosestDepartureRunway(_userAircraft.vector);
        if (runway != null) {
          _userAircraft.internalData.departureRunway = runway;
          userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = runway.designation;
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("SetUserRunway(): User flight has runway {0} at departure airport {1}", new object[] { runway, _userAircraft.DepartureAirport });
        }
      } else {
        if (_userAircraft.ArrivalAirport == null) return;

        if (runway == null) runway = _userAircraft.ArrivalAirport.FindClosestArrivalRunway(_userAircraft.vector);
        if (runway != null) {
          userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = runway.designation;
          _userAircraft.internalData.arrivalRunway = runway;
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("SetUserRunway(): User flight has runway {0} at arrival airport {1}", new object[] { runway, _userAircraft.ArrivalAirport });
        }

      }
      // Reached whenever the chosen end has an airport, whether or not a runway was found.
      RequestFsUserVector(true);
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< SetUserRunway", new object[] { });
    }

    // This is also used to set the user parking.
    private void SetUserGate(DataRow userFlight) {
      // Forwards with no gate name, so the nearest gate to the aircraft's position is used.
      SetUserGate(userFlight, null);
    }

    /// <summary>
    /// Assigns a gate to the user flight at the nearer airport, writing the gate name into that
    /// end's parking column. At arrival it also clears the arrival runway and stores the matching
    /// parking object.
    /// </summary>
    private void SetUserGate(DataRow userFlight, string gateName) {
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("> SetUserGate for Flight: {0}, Gate: {1}", new object[] { FormatFlightDescription(userFlight), gateName });

      if (userFlight == null) {
        if (UserAircraft.simObjectId==null) {
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceError) PELRENIX.STB.Messages.TraceLogEx.Write("< SetUserGate: User Flight does not have an object id in the simulator.", new object[] { });
          return;
        }
        userFlight = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
        if (userFlight == null) {
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("SetUserGateg(): User flight is not listed on the board.", new object[] { });
          return;
        }
      }

      // At departure, the nearest gate is always looked up, whatever `gateName` was passed. When
      // the aircraft is closest to departure but no departure airport is known, the arrival branch
      // is tried instead.
      if (_userAircraft.IsClosestToDeparture() && _userAircraft.DepartureAirport != null) {
        gateName = _userAircraft.DepartureAirport.FindNearestGate(_userAircraft.vector);
        if (gateName != null) {
          userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = gateName;
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("UserRunway(): User flight has gate {0} at departure airport {1}", new object[] { gateName, _userAircraft.DepartureAirport });
        }

      } else if (_userAircraft.ArrivalAirport != null) {

        // At arrival, a passed gate name is kept, and the nearest gate is searched for only when
        // the name is null.
        if (gateName == null) gateName = _userAircraft.ArrivalAirport.FindNearestGate(_userAircraft.vector);
        if (gateName != null) {
          userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = gateName;
          // An arrival gate replaces any arrival runway in the internal data, so only the parking
          // object stays set for the arrival.
          _userAircraft.internalData.arrivalRunway = null;
          _userAircraft.internalData.arrivalParking = GetArrivalParkingObject(userFlight, gateName);
          if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("SetUserParking(): User flight has gate {0} at arrival airport {1}", new object[] { gateName, _userAircraft.ArrivalAirport });
        }
      }
      RequestFsUserVector(true);
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("< SetUserGate", new object[] { });
    }

    private void test1ToolStripMenuItem_Click(object sender, EventArgs e) {
    }

    private void Test2ToolStripMenuItem_Click(object sender, EventArgs e) {
    }

    /// <summary>
    /// Finds the departure runway used by most of the listed flights at the given airport.
    /// </summary>
    /// <returns></returns>
    private string GetMostActiveRunway(string icao) {

      // Select all rows from the table with the same departure airport.
      StringBuilder builder = new StringBuilder(AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO.ToString());
      // Builds a `DataTable` filter such as `DEPARTURE_AIRPORT_ICAO='EGLL' AND DEPARTURE_RUNWAY IS
      // NOT NULL`, using the enum member names as column names.
      builder.Append("='");
      // Single quotes are doubled, because that is how a quote inside a string literal is written
      // in `DataTable` expression syntax.
      builder.Append(icao == null ? null : icao.Replace("'", "''"));
      builder.Append("' AND ");
      builder.Append(AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY.ToString());
      builder.Append(" IS NOT NULL");

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose) PELRENIX.STB.Messages.TraceLogEx.Write("GetMostActiveRunway: Using select statement {0}.", new object[] { builder });
      // `Select` returns only board rows that depart from this airport and already have a runway,
      // so the cast below never meets a null runway.
      DataRow[] selected = _aiDataTable.Select(builder.ToString());

      // Collate all the departure runways to find the highest value.
      Dictionary<string, byte> runwayCounter = new Dictionary<string, byte>();
      foreach (DataRow row in selected) {
        string runway = (string)row[(int)(AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY)];

        // Each runway name is counted in a byte that stops at 255, so very large counts cannot
        // wrap round to zero.
        if (!runwayCounter.ContainsKey(runway))
          runwayCounter.Add(runway, 1);

        else if (runwayCounter[runway] < byte.MaxValue)
          runwayCounter[runway]++;

      }

      // Find the most busy runway from the collated list
      byte counter = 0;
      string mostBusy = null;
      // Only a strictly higher count replaces the leader, so on a tie the pair met first in
      // enumeration wins. For example, counts of 3, 5 and 5 select the first runway with 5.
      foreach (KeyValuePair<string, byte> pair in runwayCounter) {
        if (pair.Value > counter) {
          counter = pair.Value;
          mostBusy = pair.Key;
        }
      }

      // Null is returned when no listed flight departs from the airport with a runway assigned.
      return mostBusy;
    }

    /// <summary>
    /// Applies a committed airport choice. A special airport lists every flight, while an ordinary
    /// airport leaves that mode if needed and redraws the board for that airport.
    /// </summary>
    private void AirportSelectionControl_SelectionChangeCommitted(object sender, EventArgs e) {
      // Committing a choice ends typing mode. This runs before the ignore check, so the flag is
      // cleared even when the change is ignored.
      _airportTyping = false;

      if (_ignoreUserAirportChange)
        return;

      // Something has been selected from the list
      if (AirportSelectionControl.SelectedItem == null) return;

      AirportSummary summary = (AirportSummary)AirportSelectionControl.SelectedItem;
      // Re-selecting the airport already shown does nothing, which avoids a redraw and a scroll
      // reset.
      if (summary.Code == _selectedAirportCode) return;

      _selectedAirportCode = summary.Code;
      Airport genAirport = _cacheManager.airports.Get(_selectedAirportCode, false);

      // A special airport... 
      if (genAirport.IsSpecial()) {
        // `ShowAllFlights` runs only on entry into this mode. Later special selections just keep
        // the flag set and reconfigure the controls.
        if (!_isEverythingListed) ShowAllFlights();
        _isEverythingListed = true;
        ConfigureDataContextCtrls();

      } else {
        // An ordinary airport, clean up anything resulting from everything mode and draw
        if (_isEverythingListed) {
          // Leaving everything mode re-runs the handler of the currently checked view, so that
          // view is rebuilt for the ordinary airport.
          _isEverythingListed = false;
          ConfigureDataContextCtrls();
          if (ArrivalsControl.Checked)
            ArrivalsControl_CheckedChanged(null, null);
          else if (DeparturesControl.Checked)
            DeparturesControl_CheckedChanged(null, null);
          else if (SplitAD.Checked) {
            // With scroll bars disabled, the split views fall back to the single arrivals or
            // departures handler.
            if (_liveSettings.areScrollBarsEnabled) SplitAD_CheckedChanged(null, null);
            else ArrivalsControl_CheckedChanged(null, null);
          } else if (SplitDA.Checked) {
            if (_liveSettings.areScrollBarsEnabled) SplitDA_CheckedChanged(null, null);
            else DeparturesControl_CheckedChanged(null, null);
          }
        }

        // The predictions display mode builds predicted flights for the airport; every other mode
        // refreshes the board controls.
        if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
          PredictFlights(genAirport);
        else
          RefreshBoardControls();

        // If either control is known to be scrolled then reset
        if (_upperView.grid.FirstDisplayedScrollingRowIndex > 0)
          _upperView.grid.FirstDisplayedScrollingRowIndex = 0;
        // The lower grid is scrolled back to the top only when it has a list type, while the upper
        // grid is always checked.
        if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE && _lowerView.grid.FirstDisplayedScrollingRowIndex > 0)
          _lowerView.grid.FirstDisplayedScrollingRowIndex = 0;

        // Clear both selections to avoid hot point confusion
        _upperView.grid.ClearSelection();
        // Selections are cleared on both grids after every ordinary selection.
        _lowerView.grid.ClearSelection();
      }
    }


    /// <summary>
    /// Place the controls on the UI, a top right layout will inevitably place the
    /// status indicators in the middle of the row with differently sized sim worlds
    /// so use a method to adjust control origins and re-center the controls accordingly.
    /// </summary>
    private void SetIndicatorPosition() {
      // Fit PageCounter to latest screen size.
      int pageRight = AirportSelectionControl.Left + AirportSelectionControl.Width;
      // The page counter's right edge is aligned with the airport selector's right edge.
      int pageLeft = pageRight - this.PageCounter.Width;
      this.PageCounter.Location = new System.Drawing.Point(pageLeft, PageCounter.Location.Y);

      // Place the User Aircraft status panel in the center of the space between the two text items.
      int center1Right = UserAircraftInUseLabel.Left + UserAircraftInUseLabel.Width;
      // `center1Left` holds the width of the gap and `center1w` its midpoint; the controller is
      // then offset left by half its width. For example, a label ending at x=200 with the counter
      // at 600 gives a gap of 400, a midpoint of 400, and x=350 for a 100-wide controller.
      int center1Left = PageCounter.Left - center1Right;
      int center1w = center1Right + (center1Left) / 2;
      int center1ctrlW = center1w - (UserFlightController.Width) / 2;
      UserFlightController.Location = new System.Drawing.Point(center1ctrlW, UserFlightController.Location.Y);

      // Place the auto airport selection label in the center of the space between the two text items.
      // ...start by calculating the center of the space to position the label
      int center2Right = Com1InUseLabel.Left + Com1InUseLabel.Width;
      // Same centring as above, but in the gap between the COM1 label and the page counter.
      int center2Left = PageCounter.Left - center2Right;
      int center2w = center2Right + (center2Left) / 2;
      int center2ctrlW = center2w - (AutoAirportSelectLabel.Width) / 2;
      AutoAirportSelectLabel.Location = new System.Drawing.Point(center2ctrlW, AutoAirportSelectLabel.Location.Y);


      // Place action buttons and message area neatly inline from the widest view selector.
      int offset = 0;
      // The widest of the four view selectors sets the column where the buttons start, so the
      // buttons never overlap any selector.
      if (ArrivalsControl.Width > offset)
        offset = ArrivalsControl.Width;
      if (DeparturesControl.Width > offset)
        offset = DeparturesControl.Width;
      if (SplitAD.Width > offset)
        offset = SplitAD.Width;
      if (SplitDA.Width > offset)
        offset = SplitDA.Width;

      // adjust for margin
      int startCtrlPoint = ArrivalsControl.Left + offset + 5;
      // All three buttons share one left edge, 5 pixels right of the widest selector.
      this.ConnectButton.Location = new Point(startCtrlPoint, ConnectButton.Location.Y);
      this.PreviousButton.Location = new Point(startCtrlPoint, PreviousButton.Location.Y);
      this.NextButton.Location = new Point(startCtrlPoint, NextButton.Location.Y);

      int msgStartX = ConnectButton.Left + ConnectButton.Width + 5;
      MessageControl.Location = new Point(msgStartX, MessageControl.Location.Y);
      // The message area runs from 5 pixels right of the connect button to 20 pixels short of the
      // form's width.
      int msgWidth = this.Width - 20 - msgStartX;
      MessageControl.Width = msgWidth;
    }

    // SYSTEM UPDATES
    private void UpdaterMenuItem_Click(object sender, EventArgs e) {
      AboutUpdates dlg = new AboutUpdates();
      dlg.ShowDialog(this);
    }

    private void AirportSelectionControl_TextUpdate(object sender, EventArgs e) {
      _airportTyping = true;

      // The typed text is trimmed and upper-cased for the lookup, but the length check below
      // measures the raw text.
      string picked = AirportSelectionControl.Text.Trim().ToUpper();

      // Only four-character text that exists in the airport backing store is acted on; any other
      // text just leaves typing mode set.
      if (AirportSelectionControl.Text.Length == 4 && _cacheManager.airports.InBackingStore(picked)) {

        Airport a = _cacheManager.airports.Get(picked, false);

        string nameNLS = Language.GetNLSText(Language.STRING_KEYS.UT2_SCRIPT_AIRPORT_NAME);
        string notFound = Language.GetNLSText(Language.STRING_KEYS.UT2_SCRIPT_AIRPORT_NAME_NOT_FOUND);

        // A summary for the typed airport is added to the list and selected. The commit handler is
        // then called directly, because setting `SelectedItem` in code does not raise
        // `SelectionChangeCommitted`.
        AirportSummary s = new AirportSummary(picked, a.ToString(nameNLS, notFound));
        AirportSelectionControl.Items.Add(s);

        this.AirportSelectionControl.SelectedItem = s;
        this.AirportSelectionControl_SelectionChangeCommitted(null, null);
      }
    }


    /// <summary>
    /// Opens up the config wizard on restart.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RearmConfigWizard(object sender, EventArgs e) {
      // Clearing the registry flag makes the wizard run at the next start; the current session is
      // not changed.
      _reg.Clear(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
      Language.Dialogue("The Configuration Wizard will run next time you start Super Traffic Board.", Language.MsgSeverity.Info, this);
    }
    #endregion

    #region Hot Key Support
    /// <summary>
    /// Reads known hot keys and calls the associated methods.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleKeyPress(Object sender, KeyEventArgs e) {

      // The menu visibility can be switched in all modes of the application.
      if (e.KeyValue == 33 && !_liveSettings.areScrollBarsEnabled) {
        // Key value 33 pages back and 34 pages forward, and only when scroll bars are disabled.
        // Otherwise these keys fall through to the switch, which does not handle them.
        PreviousButton_Click(null, null);
        e.Handled = true;
      } else if (e.KeyValue == 34 && !_liveSettings.areScrollBarsEnabled) {
        NextButton_Click(null, null);
        e.Handled = true;
      } else {
        // Keys not listed in the switch leave `e.Handled` false.
        switch (e.KeyCode) {
          case Keys.Escape: {
              // Escape toggles the menu strip. Hiding it moves the header controls and the split
              // container up and enlarges the container; showing it reverses each step, so the two
              // branches must stay mirrored.
              if (this.menuStrip1.Visible) {
                this.menuStrip1.Visible = false;
                ShiftControlUp(BoardAirportLogo);
                ShiftControlUp(BoardHeaderText);
                ShiftControlUp(BoardDateNow);
                ShiftControlUp(BoardTimeNow);
                ShiftControlUp(splitContainer1);      // includes flight board
                EnlargeControl(splitContainer1);
              } else {
                this.menuStrip1.Visible = true;
                ShiftControlDown(BoardAirportLogo);
                ShiftControlDown(BoardHeaderText);
                ShiftControlDown(BoardDateNow);
                ShiftControlDown(BoardTimeNow);
                ShiftControlDown(splitContainer1);    // includes flight board
                ReduceControl(splitContainer1);
              }
              e.Handled = true;
              break;
            }
          case Keys.F1: {
              // Each function key runs the command configured for it in the live settings, so
              // changing a setting changes what the key does.
              InvokeStbCommand(this._liveSettings.f1HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F2: {
              InvokeStbCommand(this._liveSettings.f2HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F3: {
              InvokeStbCommand(this._liveSettings.f3HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F4: {
              InvokeStbCommand(this._liveSettings.f4HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F5: {
              InvokeStbCommand(this._liveSettings.f5HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F6: {
              InvokeStbCommand(this._liveSettings.f6HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F7: {
              InvokeStbCommand(this._liveSettings.f7HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F8: {
              InvokeStbCommand(this._liveSettings.f8HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F9: {
              InvokeStbCommand(this._liveSettings.f9HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F10: {
              InvokeStbCommand(this._liveSettings.f10HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F11: {
              InvokeStbCommand(this._liveSettings.f11HotKeyCommand);
              e.Handled = true;
              break;
            }
          case Keys.F12: {
              InvokeStbCommand(this._liveSettings.f12HotKeyCommand);
              e.Handled = true;
              break;
            }


        } // end switch
      }
    }
    #endregion
  }
}
