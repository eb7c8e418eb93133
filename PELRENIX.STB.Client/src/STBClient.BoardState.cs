#region Using Directives

using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Flights;

using Microsoft.Win32;

using Ut2Interface;

using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion Using Directives

namespace PELRENIX.STB.Client {
    public abstract partial class STBClient : Form {
        /// <summary>
        /// Handle a 'data dropped' message from the UT2 broker and log that aiCache reading was missed.
        /// </summary>
        /// <remarks>
        /// The UT2 cache has already been updated by the broker, no more cache maintenace is required.
        /// </remarks>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void Ut2AiDataDropped ()
        {
            if (this.InvokeRequired) {
                // The handler runs again on the UI thread through Invoke, which blocks the broker
                // thread until it has finished.
                Invoke(new Ut2StbBroker.Ut2AiEventHandler(Ut2AiDataDropped));
            }
            else {
                _ut2Callbacks++;
                _ut2LastCallBackTime = DateTime.Now.ToString();
                DisplayBoxMessage(string.Format("{0} Dropped UT2 data as the last update did not finish processing in time.",
                    _simLocalTimeHHMM));
                _ut2DroppedCallbacks++;
                _ut2LastPacketDropped = true;
            }
        }

        /// <summary>
        /// Handle the event raised by the UT2 broker that new data is available.
        /// </summary>
        /// <remarks>
        /// This handler is called as a result of the UT2 broker completing a scan of the remote UT2 Engine image. 
        /// The scan will have updated the local data cache
        /// in the broker and this client needs to process the data to update its own STB aiCache.
        /// </remarks>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void Ut2AiDataAvailable ()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) { TraceLogEx.WriteWithThreadId("> Ut2AiDataAvailable:"); }
            if (this.InvokeRequired) {
                if (TraceLogEx.traceSwitch.TraceVerbose) { TraceLogEx.Write("Ut2AiDataAvailable: Performing Invoke"); }
                Invoke(new Ut2StbBroker.Ut2AiEventHandler(Ut2AiDataAvailable));
                if (TraceLogEx.traceSwitch.TraceVerbose) { TraceLogEx.Write("< Ut2AiDataAvailable: Performing Invoke"); }
            }
            else {
                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write("> Ut2AiDataAvailable: Running on thread {0}",
                        Thread.CurrentThread.ManagedThreadId);
                }

                if (_broker.ut2RuntimeData == null) {
                    DisplayBoxMessage(string.Format(
                        "{0} Received callback from UT2 that did not contain any data.", _simLocalTimeHHMM));

                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write("< Ut2AiDataAvailable: No data from UT2.");
                    }
                }
                else {
                    // A connect message is shown only on the first callback, after a dropped
                    // packet, or right after connecting; otherwise every scan would add a line to
                    // the message box.
                    if (_ut2Callbacks == 0 || _ut2LastPacketDropped == true || _ut2StbConnected == true) {
                        DisplayBoxMessage(
                            string.Format(
                                "{0} Received callback from UT2 with new flightData data, {1} airborne flights and {2} on the ground.",
                                _simLocalTimeHHMM, _broker.ut2RuntimeData.InAir.Count,
                                _broker.ut2RuntimeData.OnGround.Count));
                        _ut2StbConnected = false;
                    }

                    _ut2Callbacks++;
                    _ut2LastCallBackTime = DateTime.Now.ToString();
                    _ut2LastPacketDropped = false;

                    // Update the aiCache from the new UT2 data on an async thread.
                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write("< Ut2AiDataAvailable: Starting Cache Agent to process new UT2 Flight Data.");
                    }

                    // RunWorkerAsync throws if the cache agent is still busy with the last scan.
                    _ut2CacheAgent.RunWorkerAsync();
                }
            }
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void ReportMessage (string message)
        {
            if (InvokeRequired) {
                Invoke(new Ut2StbBroker.Ut2MessageHandler(ReportMessage), message);
            }
            else {
                Language.Dialogue(message, Language.MsgSeverity.Info, this);
            }
        }

        protected bool hasUt2Duplicates (int dbId)
        {
            Stopwatch w = null;

            if (TraceLogEx.traceSwitch.TraceVerbose) {
                // The stopwatch exists only when verbose tracing is on; the Stop below sits under
                // the same check, so w is never used while null.
                w = new Stopwatch();
                w.Start();
            }

            // The filter matches rows with the same UT2 database id, regular and terminated
            // flights alike. For dbId 17 it reads "UT2_DB_ID=17", using the enum member name as
            // the column name.
            string selectStatement = string.Format("{0}={1}",
                AI_DATA_TABLE_COLUMNS.UT2_DB_ID.ToString(), dbId.ToString());

            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("HasUt2Duplicates: Using select statement {0}.", selectStatement);
            }

            // Look at the STB aiCache data table to see if we already have its twin - that is a flight where the UT2 database reference matches
            DataRow[] similarAi = _aiDataTable.Select(selectStatement);

            if (TraceLogEx.traceSwitch.TraceVerbose) {
                w.Stop();
                TraceLogEx.Write("HasUt2Duplicates: Selected {0} candidates out of {1} total rows in {2} elapsed.",
                    similarAi.Length, _aiDataTable.Rows.Count, w.Elapsed);
            }

            // Any single match counts as a duplicate, and the caller then hides the flight in
            // favour of the matching one.
            if (similarAi.Length > 0) {
                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    for (int i = 0; i < similarAi.Length; i++) {
                        uint objectId = (uint)similarAi[i][(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                        if (objectId < 4000000000u) {
                            TraceLogEx.Write("hasUt2Duplicates: SPOT AI #{0}# is a duplicate of a regular flight", objectId);
                        }
                        else {
                            TraceLogEx.Write("hasUt2Duplicates: AI #{0}# is a duplicate of a terminated flight", objectId);
                        }
                    }
                }

                // Don't show Spot client flights when there's a match, show the real client flights.
                return true;
            }
            else {
                return false;
            }
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void CheckUt2Threads ()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("CheckUt2Threads: ut2ServerThread Alive:{0}, ThreadState:{1}", _ut2ServerThread.IsAlive,
                    _ut2ServerThread.ThreadState);
            }
        }

        void PrepareBoardForAirportCompile ()
        {
            ConnectButton.Enabled = false;
            // The header text is saved so it can be put back once compilation has ended.
            _lastHeaderMsg = BoardHeaderText.Text;
            BoardHeaderText.Text = "Compiling Airports Database";
            ConfigureCompileMenu(false);
        }

        void ConfigureCompileMenu (bool enabled)
        {
            // When SimConnect is found the compile menus stay disabled whatever the caller asks
            // for.
            if (FileHelper.FindSimConnect() != null) enabled = false;
            compileAirportsToolStripMenuItem.Enabled = enabled;
            makeRunwaysToolStripMenuItem.Enabled = enabled;
        }

        void HandleAirportCompilationEnded (string msg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("AirportCompilationEnded(): {0}", msg);
            }

            if (InvokeRequired) {
                Invoke(new StringEventHandler(HandleAirportCompilationEnded), msg);
            }
            else {
                // A null message or "OK" means success; anything else is shown to the user as an
                // error.
                if (msg != null && msg != "OK") {
                    Language.Dialogue(msg, Language.MsgSeverity.Error, this);
                }

                // The board always returns to disconnected after a compile. A connect that was
                // deferred by the compile is then retried once, with the flag cleared first so it
                // cannot repeat.
                SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
                ConfigureCompileMenu(true);

                if (_autoReconnect) {
                    _autoReconnect = false;
                    ConnectButton_Click(null, null);
                }

                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write("< AirportCompilationEnded()");
                }
            }
        }

        void SetAutoAirportIndicator ()
        {
            // Both branches use the same text; only the on/off state of the indicator changes.
            if (_liveSettings.autoFollowAirport) {
                SetIndicatorState(AutoAirportSelectLabel, true, Language.GetNLSText(Language.STRING_KEYS.auto_airport_indicator_2));
            }
            else {
                SetIndicatorState(AutoAirportSelectLabel, false, Language.GetNLSText(Language.STRING_KEYS.auto_airport_indicator_2));
            }
        }

        /// <summary>
        /// Clears all non-user-aircraft-related information from the data table.
        /// </summary>
        void ClearNonUserFlights ()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("ClearNonUserFlights(): Pre-deletion, flights count {0} and logos count {1}.",
                _aiDataTable.Rows.Count, _airlineLogoCache.Rows.Count);
            }

            // Remove all members except the user aircraft and user shared aircraft.
            DataRow[] deletees = _aiDataTable.Select();

            foreach (DataRow flightData in deletees) {
                uint objectId = (uint)flightData[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                InternalData internalData = (InternalData)flightData[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                // Keep the user aircraft.
                if (objectId == UserAircraft.simObjectId.GetValueOrDefault()) {
                    continue;
                }

                // Keep user shared aircraft.
                if ((objectId >= 3000000000u) && (objectId <= 3999999999u)) {
                    continue;
                }

                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write("ClearNonUserFlights(): Removing aircraft #{0}#", objectId);
                }

                RemoveFlight(objectId, flightData, internalData);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("ClearNonUserFlights(): Post Flight deletion, flights count {0} and logos count {1}.",
                _aiDataTable.Rows.Count, _airlineLogoCache.Rows.Count);
            }

            // Refresh the screen.
            if (!_liveSettings.areScrollBarsEnabled) UpdatePageSummary();
            // Airports are cleared after the flights, keeping only the user aircraft's departure
            // and arrival airports.
            _cacheManager.airports.ClearNonUserAirports(_userAircraft.DepartureAirport, _userAircraft.ArrivalAirport);
        }

        /// <summary>
        /// Simply sets up the string table for the standardized states.
        /// </summary>
        void InitialiseStates ()
        {
            // Create the table;
            Array flightContextArray = Enum.GetValues(typeof(FLIGHT_CONTEXT));
            Array flightTypeArray = Enum.GetValues(typeof(FLIGHT_TYPE));
            Array arrivalStateArray = Enum.GetValues(typeof(NORMALISED_ARRIVAL_STATE));
            Array departureStateArray = Enum.GetValues(typeof(NORMALISED_DEPARTURE_STATE));

            // The third dimension is as large as the longer of the arrival and departure enums, so
            // one table covers both. Entries past the shorter enum stay null.
            int maxStateArraySize;
            if (arrivalStateArray.Length > departureStateArray.Length) {
                maxStateArraySize = arrivalStateArray.Length;
            }
            else {
                maxStateArraySize = departureStateArray.Length;
            }

            // The table is indexed [context, type, state] by enum position and is only allocated
            // here; every entry starts as null.
            _stateTranslations = new string[
                flightContextArray.Length,
                flightTypeArray.Length,
                maxStateArraySize];
        }

        /// <summary>
        /// Call once to create all tooltips explicitly.
        /// </summary>
        void CreateToolTips ()
        {
            _tbTips = new ToolTip();

            // Initial delay = period where mouse must be in one place to trigger tip
            // and reshow delay is period after the last tip was dismissed after which
            // a further tip will be shot with a similar slow delay. 
            // Both values are in milliseconds.
            _tbTips.InitialDelay = 250;
            // Int32.MaxValue keeps a tip on screen for as long as the pointer stays on the
            // control, instead of letting it time out.
            _tbTips.AutoPopDelay = Int32.MaxValue;
            _tbTips.ReshowDelay = 250;
        }

        // Apply the current language selection to all the screen components.
        void ApplyCulture ()
        {
            Language.setCulture(_liveSettings.languageCode);
            ApplyColumnHeadingTranslations();
            CreateContextMenus();
            settingsToolStripMenuItem.Text = Language.GetNLSText(Language.STRING_KEYS.settings);
            PreviousButton.Text = Language.GetNLSText(Language.STRING_KEYS.prev);
            NextButton.Text = Language.GetNLSText(Language.STRING_KEYS.NEXT);
            ArrivalsControl.Text = Language.GetNLSText(Language.STRING_KEYS.From);
            DeparturesControl.Text = Language.GetNLSText(Language.STRING_KEYS.To);
            SplitDA.Text = Language.GetNLSText(Language.STRING_KEYS.split_1);
            SplitAD.Text = Language.GetNLSText(Language.STRING_KEYS.split_2);
            UserAircraftInUseLabel.Text = Language.GetNLSText(Language.STRING_KEYS.userInUseIndicatorText);
            Com1InUseLabel.Text = Language.GetNLSText(Language.STRING_KEYS.com1InUseIndicatorText);
            AutoAirportSelectLabel.Text = Language.GetNLSText(Language.STRING_KEYS.auto_airport_indicator_1);
            UserFlightController.Text = Language.GetNLSText(Language.STRING_KEYS.Flight);

            FsTime.LoadDateStrings();
        }

        void ShowDefaultAirportLogo ()
        {
            if (File.Exists("Logos/Airport/SuperTrafficBoard_Airport.png")) {
                Image defaultLogo = Image.FromFile("Logos/Airport/SuperTrafficBoard_Airport.png");

                // The logo is scaled to the configured airport logo size before it is shown.
                BoardAirportLogo.Image = LogoHelper.ResizeImage(defaultLogo, (int)_liveSettings.airportLogoWidth, (int)_liveSettings.airportLogoHeight);
                BoardAirportLogo.Visible = true;
            }
            else {
                BoardAirportLogo.Visible = false;
            }
        }

        /// <summary>
        /// Update the UI/Connect Button for connecting to the Simulator.
        /// </summary>
        void UpdateBoardForConnToSimState ()
        {
            BoardHeaderText.Text = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.connectingSim));
            // The button is emptied and disabled while connecting, so a second connect cannot be
            // started.
            ConnectButton.Text = "";
            ConnectButton.ForeColor = Color.Black;
            ConnectButton.BackColor = Color.Orange;
            ConnectButton.Enabled = false;
        }

        /// <summary>
        /// Update the UI/Connect Button for stb data server.
        /// </summary>
        void UpdateBoardForConnToStbDSState ()
        {
            BoardHeaderText.Text = ChangeCase("Connecting to STB Data Server");
            ConnectButton.Text = "";
            ConnectButton.ForeColor = Color.Black;
            ConnectButton.BackColor = Color.Yellow;
            ConnectButton.Enabled = false;
        }

        void SetUserAirportMenus (bool value)
        {
            DescribeUserStateMI.Enabled = value;
            RecalculateUserStateMI.Enabled = value;
            RecalculateUiScheduleMI.Enabled = value;
            RecalculateUserParkingMI.Enabled = value;
            RecalculateUserRunwayMI.Enabled = value;
        }

        /// <summary>
        /// Update the UI/Connect Button for a disconnected state.
        /// </summary>
        void UpdateBoardForDisconState ()
        {
            // SetControlsStatus(false) always disables the arrivals, departures and split
            // controls, whatever the data context is.
            SetControlsStatus(false);
            ConnectButton.Text = Language.GetNLSText(Language.STRING_KEYS.CONNECT);
            ConnectButton.ForeColor = Color.White;
            ConnectButton.BackColor = Color.DarkRed;
            ConnectButton.Enabled = true;
            AirportSelectionControl.Enabled = false;
            SetUserAirportMenus(false);
            dumpDatabaseToolStripMenuItem.Enabled = false; // In case it's open.
            optimiseTrafficVolumesToolStripMenuItem.Enabled = false;
            ShowDefaultAirportLogo();
            _statistics.aiCounter.Reset();
            _STBServerOnline = false;
            // A fresh TrafficSettings is made on every disconnect, so traffic settings from the
            // last session do not carry into the next connection.
            _simTrafficSettings = new TrafficSettings(0x65);

            string[] placeholders = new string[] { FlightSimulator.GetSimulatorName() };
            BoardHeaderText.Text = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.notConnectedMsg, placeholders));
            ClearSelectedAirport();
            // Cleared with the airport selection so the split panel can be shown again when the
            // sim next starts flying.
            _isEverythingListed = false;

            if (_regkeyScreenSaver != null) {
                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write("UpdateBoardForDisconState: Resetting screen saver value {0}", _origScreenSaveSetting);
                }

                // The key is non-null only when UpdateBoardForSimStarting turned the screen saver
                // off, so this puts back the value read at that time.
                _regkeyScreenSaver.SetValue("ScreenSaveActive", _origScreenSaveSetting);
            }
        }

        /// <summary>
        /// Update the UI/Connect Button for a connected state.
        /// </summary>
        void UpdateBoardForSimStarting (string msg, bool firstTime)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write(string.Format("> STBClient.UpdateBoardForSimStarting msg:{0}, firstTime:{1}", msg, firstTime));
            }

            // Default title
            if (_selectedAirportCode == null) {
                BoardHeaderText.Text = msg;
            }
            else {
                ShowAirportDetails();
            }

            ConnectButton.Text = Language.GetNLSText(Language.STRING_KEYS.Connected);
            ConnectButton.ForeColor = Color.White;
            ConnectButton.BackColor = Color.Green;
            ConnectButton.Enabled = true;
            SetControlsStatus(true);
            SetPageCounterVisibility();
            dumpDatabaseToolStripMenuItem.Enabled = true;
            optimiseTrafficVolumesToolStripMenuItem.Enabled = true;

            if (_followActive) {
                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write("< STBClient.UpdateBoardForSimStarting: Follow AI Active.");
                }
            }
            else {
                // The second panel is shown only in split mode and only when the board is not
                // listing everything.
                if (!_isEverythingListed && (SplitDA.Checked || SplitAD.Checked)) splitContainer1.Panel2Collapsed = false;

                // Now do not call this unless command line or booting STB and AutoFind selected - otherwise frustrating for user
                // who has selected what he wants - this way he can select a new airport r.e.: auto-airser then a disconnect to get
                // the best airport for his location...
                bool callAirportFinder = false;

                // The closest-airport search runs on the first flying state when auto-connect is
                // set, or on every flying state when auto-follow is set. A manual airport choice
                // is never overridden otherwise.
                if (_liveSettings.autoConnect && firstTime) callAirportFinder = true; // Command line forced or STB reloaded and auto-connect 
                else if (_liveSettings.autoFollowAirport) callAirportFinder = true; // Just want to auto airport 

                if (callAirportFinder) {
                    // SetUserSelectionToClosestAirport may refresh the board itself. When it
                    // returns false, predictions are recomputed here so the board is still filled
                    // in.
                    if (SetUserSelectionToClosestAirport() == false) {
                        if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS) {
                            PredictFlights(null);   // Need board to be updated - SetUserSelectionToClosest... might do it instead
                        }
                    }
                }
                else {
                    if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS) {
                        PredictFlights(null);
                    }
                }

                // The user's Desktop key is opened writable so the screen saver can be suspended
                // while flying; UpdateBoardForDisconState restores the saved value through this
                // same key. Windows always has the key; Mono's registry store starts without it, so
                // it is created there (with no value, so nothing is changed).
                _regkeyScreenSaver = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop");

                try {
                    // A value that does not fit in a UInt16 is treated as 0, so the screen saver
                    // is then left as it is.
                    _origScreenSaveSetting = Convert.ToUInt16(_regkeyScreenSaver.GetValue("ScreenSaveActive"));
                }
                catch (OverflowException ovEx) {
                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write("STBClient.UpdateBoardForSimStarting Error reading ScreenSaveActive from registry. " + ovEx);
                    }

                    _origScreenSaveSetting = 0;
                }

                // Only a setting of 1 is switched to "0". In every other case the key is dropped,
                // so a later disconnect has nothing to restore and never writes to the registry.
                if (_origScreenSaveSetting.ToString().Equals("1")) _regkeyScreenSaver.SetValue("ScreenSaveActive", "0");
                else _regkeyScreenSaver = null;

                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write("< STBClient.UpdateBoardForSimStarting");
                }
            }
        }

        /// <summary>
        /// Update the UI/Connect Button for Simulator stopped state.
        /// </summary>
        void UpdateBoardForSimStopped ()
        {
            ConnectButton.Text = Language.GetNLSText(Language.STRING_KEYS.Connected);
            ConnectButton.ForeColor = Color.Black;
            ConnectButton.BackColor = Color.Goldenrod;
            ConnectButton.Enabled = true;
            SetControlsStatus(false);

            string[] placeholders = new string[] { FlightSimulator.GetSimulatorName() };
            BoardHeaderText.Text = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.notRunningMsg, placeholders));
        }

        /// <summary>
        /// Update the UI/Connect Button for new application exits.
        /// </summary>
        void UpdateBoardForExit ()
        {
            ConnectButton.Text = "";
            ConnectButton.ForeColor = Color.White;
            ConnectButton.BackColor = Color.DarkRed;
            ConnectButton.Enabled = false;
            SetControlsStatus(false);
            BoardHeaderText.Text = ChangeCase("Closing Down...");
        }

        /// <summary>
        /// Sets up the display for the given simconnect state.
        /// </summary>
        void SetConnectionState (StbSimConnect.FS_CONNECTION_STATE newState)
        {
            switch (newState) {
                case StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED:
                    UpdateBoardForDisconState(); break;

                case StbSimConnect.FS_CONNECTION_STATE.CONNECTING_TO_SIM:
                    UpdateBoardForConnToSimState(); break;

                case StbSimConnect.FS_CONNECTION_STATE.CONNECTING_TO_STBDS:
                    UpdateBoardForConnToStbDSState(); break;

                case StbSimConnect.FS_CONNECTION_STATE.LOADING_FLIGHTS:
                    BoardHeaderText.Text = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.gettingFlights));
                    break;

                case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED:
                    UpdateBoardForSimStopped(); break;

                case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME:
                    string[] placeholders1 = new string[] { FlightSimulator.GetSimulatorName() };
                    string firstHeaderText = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.connectedAndListening, placeholders1));
                    UpdateBoardForSimStarting(firstHeaderText, true);
                    // The first flying state is recorded as plain SIMULATOR_FLYING once the board
                    // is set up, so later state changes take the non-first-time path and the
                    // closest-airport search on auto-connect runs only once.
                    newState = StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING;
                    break;

                case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING:
                    string[] placeholders2 = new string[] { FlightSimulator.GetSimulatorName() };
                    string headerText = ChangeCase(Language.GetNLSText(Language.STRING_KEYS.connectedMsg, placeholders2));
                    UpdateBoardForSimStarting(headerText, false);
                    break;

                case StbSimConnect.FS_CONNECTION_STATE.APPLICATION_CLOSING:
                    UpdateBoardForExit(); break;

            } // End of switch.

            // Update forces an immediate repaint so the button and header show the new state even
            // while the UI thread stays busy with the work that follows.
            ConnectButton.Update();
            BoardHeaderText.Update();
            // The stored state is written after the switch so the FLYING_FIRST_TIME rewrite above
            // is what gets kept.
            _fsConnectionState = newState;
        }

        void ClearSelectedAirport ()
        {
            _selectedAirportCode = null;
            AirportSelectionControl.SelectedItem = null;
            AirportSelectionControl.Text = Language.GetNLSText(Language.STRING_KEYS.all_airports);
            AirportSelectionControl.Refresh();
            ReapplyFilter();
        }

        void SetControlsStatus (bool status)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("> SetControlsStatus() " + status.ToString());
            }

            // When enabling, the data-context controls are set up by ConfigureDataContextCtrls
            // instead of being switched on blindly.
            if (status) ConfigureDataContextCtrls();
            else {
                ArrivalsControl.Enabled = false;
                DeparturesControl.Enabled = false;
                SplitAD.Enabled = false;
                SplitDA.Enabled = false;
            }

            PreviousButton.Enabled = status;
            NextButton.Enabled = status;
            ActivateCustomFilterControl.Enabled = status;
            AirportSelectionControl.Enabled = status;

            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("< SetControlsStatus()");
            }
        }

        bool IsPreboarding (long preBoardAbsTime)
        {
            // Int64.MaxValue marks a flight with no pre-boarding time, so it never counts as
            // pre-boarding.
            if (preBoardAbsTime == Int64.MaxValue) return false;
            else if (_simTime.absoluteTime > preBoardAbsTime) return true;
            else return false;
        }

        bool IsBoarding (long preBoardAbsTime)
        {
            // If not pre-boarding at a scheduled airport.
            if (preBoardAbsTime == Int64.MaxValue) return false;
            else {
                // Give them a small amount of time at the airport.
                long boardingAbsTime = preBoardAbsTime + _config.preboardPeriod;
                if (_simTime.absoluteTime > boardingAbsTime) return true;
                else return false;
            }
        }

        /// <summary>
        /// Returns true if supplied flight is final calling within a given period.
        /// </summary>
        bool isFinalCall (long depTime, InternalData aiInternalData)
        {
            // Final call starts finalCallExtendedPeriod before departure. The aiInternalData
            // argument is not used.
            long finalCallExtendedPeriod = depTime - _liveSettings.finalCallExtendedPeriod;

            if (_simTime.absoluteTime > finalCallExtendedPeriod) return true;
            else return false;
        }

        /// <summary>
        /// Delays user if in a state and that the final call state has passed.
        /// </summary>
        bool IsUserDelayed (long departureTime, string fsState)
        {
            // The user is delayed as soon as sim time passes departure while still in one of these
            // two states; there is no grace period, unlike IsDelayed.
            if (fsState == "departure sleep" || fsState == "preflight support") {
                if (_simTime.absoluteTime > departureTime) {
                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write("STBClient.IsUserDelayed() User is now considered delayed.");
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks to see whether a flight is delayed.
        /// </summary>
        /// This method checks to see if flights are delayed.  It makes some
        /// assumptions about how FS handles ground movement routines.
        /// 
        /// * Checks to see if any fsState takes too long.
        bool IsDelayed (uint fsObjectId, long departureTime, string fsState)
        {
            // This doesn't include ai_failure because SimConnect data won't update it.
            // It doesn't include taxi and takeoff either but they don't need safeguarding.
            if (fsState == "sleep") {
                // A sleeping flight is delayed only once sleepDelayPeriod has passed after
                // departure; preflight support instead uses closedFlightPeriod.
                if (_simTime.absoluteTime > departureTime + _config.sleepDelayPeriod) {
                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write("STBClient.IsDelayed() AI #{0}# is delayed as it in sleep state.", fsObjectId);
                    }

                    return true;
                }
                else return false;
            }
            else if (fsState == "preflight support") {
                if (_simTime.absoluteTime > departureTime + _liveSettings.closedFlightPeriod) {
                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write("STBClient.IsDelayed() AI #{0}# is delayed as it in preflight state.", fsObjectId);
                    }

                    return true;
                }
                else return false;
            }

            return false;
        }

        /// <summary>
        /// Display a message in the box on the screen.
        /// </summary>
        protected void DisplayBoxMessage (string msg)
        {
            // Push the other Strings up.
            for (int i = 0; i < 9; i++) {
                _messages[i] = _messages[i + 1];
            }

            _messages[9] = msg;

            try {
                MessageControl.Lines = _messages;
                MessageControl.Update();
                // The caret is put at the end so the newest line scrolls into view. Display errors
                // are only traced, so a failed repaint never loses the message from the buffer.
                MessageControl.SelectionStart = MessageControl.TextLength - 1;
                MessageControl.ScrollToCaret();
            }
            catch (Exception ex) {
                if (TraceLogEx.traceSwitch.TraceError) {
                    TraceLogEx.Write("DisplayBoxMessage: " + ex.ToString());
                }
            }

            if (TraceLogEx.traceSwitch.TraceInfo) {
                TraceLogEx.Write("PELRENIX.STB.Client.DisplayBoxMsg: {0}", msg);
            }
        }

        /// <summary>
        /// Clears the display box.
        /// </summary>
        void ClearMessageBox ()
        {
            // Slots are emptied instead of reallocating the array, because DisplayBoxMessage
            // relies on the same 10-element buffer. They hold "" rather than null, since Mono's
            // TextBox.Lines fails on a null last line.
            for (int i = 0; i < 10; i++) {
                _messages[i] = "";
            }
            MessageControl.Lines = _messages;
            MessageControl.Update();
        }

        /// <summary>
        /// If midnight is crossed, correct the strings and internal information -
        /// these values need to be corrected to display correct status.
        /// </summary>
        void MidnightCrossed (ulong currentTimeAbs)
        {
            // Every row is refreshed, because day-relative schedule strings and day names go stale
            // when the day changes. Rows without an imperial schedule are skipped for that
            // direction.
            DataRow[] changedFlights = _aiDataTable.Select();
            foreach (DataRow flightData in changedFlights) {
                InternalData internalData = (InternalData)flightData[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                if (flightData[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] != DBNull.Value) {
                    DepartureCrossedMidnight(currentTimeAbs, flightData, internalData);
                }
                else {
                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write(
                            "MidnightCrossed(): Departure data change not processed for flight {0} as it does not have a valid schedule.",
                            FormatFlightDescription(flightData));
                    }
                }

                if (flightData[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] != DBNull.Value) {
                    ArrivalCrossedMidnight(currentTimeAbs, flightData, internalData);
                }
                else {
                    if (TraceLogEx.traceSwitch.TraceVerbose) {
                        TraceLogEx.Write(
                            "MidnightCrossed(): Arrival data change not processed for flight {0} as it does not have a valid schedule.",
                            FormatFlightDescription(flightData));
                    }
                }
            }
        }

        void ArrivalCrossedMidnight (ulong currentTimeAbs, DataRow flight, InternalData internalData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("> StbClient.ArrivalCrossedMidnight: Flight {0}",
                    FormatFlightDescription(flight));
            }

            long arrivalAbsTime = (long)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];

            // Int64.MaxValue marks a missing absolute arrival time, so the schedule text is left
            // alone. The landed remark below is still rebuilt.
            if (arrivalAbsTime == Int64.MaxValue) // This is a value computed from an imperial value.
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write(
                        "< StbClient.ArrivalCrossedMidnight: Absolute Arrival time is not available, scheduled arrival time is not changed.");
                }
            }
            else {
                StbDateTimeAdapter localArrTime = new StbDateTimeAdapter((ulong)arrivalAbsTime, _simTime.timeZoneOffset);

                flight[(int)STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] =
                    localArrTime.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset,
                        RoundingMethod.NearestMinute);

                // The imperial column is set to the day of week, rounded the same way as the
                // schedule text above.
                flight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = localArrTime.GetDayOfWeek(RoundingMethod.NearestMinute);

                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    TraceLogEx.Write("StbClient.ArrivalCrossedMidnight: Revised Arrival Local DateTime: {0}", localArrTime);
                }
            }

            // Midnight corrections for fixes to last Arrived Remark.
            if (internalData.normalisedArrivalState == NORMALISED_ARRIVAL_STATE.LANDED) {
                // An already-arrived flight's remark is rebuilt from the current time so that its
                // day reference is correct after midnight.
                string correctedRemark = MakeLandedAtRemark(currentTimeAbs, internalData);

                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    string prevRemark = (string)flight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                    uint objectId = (uint)flight[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                    TraceLogEx.Write("MidnightCrossed: Updaring arrival remark for flight #{0}# from {1} to {2}.",
                        objectId, prevRemark, correctedRemark);
                }

                flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = correctedRemark;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) {
                TraceLogEx.Write("< StbClient.ArrivalCrossedMidnight: Flight {0}",
                    FormatFlightDescription(flight));
            }
        }
    }
}
