using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Text;
using System.Windows.Forms;

using PELRENIX.STB.Client.Properties;
using PELRENIX.FSRadio;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Wizard;
using static PELRENIX.Simulator.Objects.Airport;
using static PELRENIX.Simulator.Objects.Aircraft;
using PELRENIX.STB;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.Simulator.Objects;
using Ut2Interface;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// STB Client is the interface STB has with the StbDataServer.exe and the FsConnectivity.dll
    /// </summary>
    public abstract partial class STBClient : Form
    {
        #region Event Handlers
        /// <summary>
        /// Receive an event whenever someone clicks the check box to listen to AI on com1
        /// </summary>
        private void ListenAI(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ListenAI");
            // first deal with tidying up from the old one
            // cancel the old ai request, provided the user did not request this flight again
            if (_listenObjectID != 0) CancelFsAiCom1Updates(_listenObjectID);

            // switch to the new one
            _listenObjectID = ResolveSelectedObjectId();

            // Lookup the selected flight
            DataRow aiFlightDetails = _aiDataTable.Rows.Find(_listenObjectID);
            // If the selected flight is not in the table, the previous session has already been
            // cancelled and _listenObjectID now holds the new id, yet no updates are requested for
            // it.
            if (aiFlightDetails == null)
            {   // not found
                Language.Dialogue("ListenAI: Requested Flight not found!", Language.MsgSeverity.Warning, this);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Listen AI");
                return;
            }

            // concatenate departure and destination airports
            string[] par = {FormatFlightDescription(aiFlightDetails)};

            // label the flag as having listen ai activated
            SetIndicatorState(Com1InUseLabel, true,
                Language.GetNLSText(Language.STRING_KEYS.AI_COM1_FLIGHT_TIP, par));

            // If the user com1frequency is unknown, then get it
            // All listen AI cancellation requests will undo the changes done in the simulator
            // So because we are changing the com1 as a result of this action, we need to back it up 
            if (_userAircraft.Com1Backup == null)
            {
                // The first Listen AI after a reset only asks for the user's COM1 frequency. The
                // AI update request is sent later by FSBeginListenAI, after the backup exists, so
                // the user's original frequency is saved before anything retunes the radio.
                RequestFsUserCom1DataForListenAi();
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ListenAI : Requesting user COM1 frequency for backup.");
            }
            else
            {
                // request an update for ai frequency
                RequestFsAiCom1Updates(_listenObjectID);

                // A backup already exists from an earlier session that was not reset, so it is
                // kept. Taking a new one now would save the AI frequency instead of the user's
                // own.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ListenAI : Requesting updates for AI Radio #{0}#.", _listenObjectID);
            }
            
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Listen AI");
        }

        /// <summary>
        /// Set's whether the indicator is on or off
        /// </summary>
        /// <param name="indicator">the label object making up the indicator that will be switched</param>
        /// <param name="enabled">true to turn on the indicator, false to disable it</param>
        private void SetIndicatorState(Label indicator, Boolean enabled, String tooltipText)
        {
            _tbTips.SetToolTip(indicator, tooltipText);
            if (enabled)
                indicator.BackColor = ENABLED_BACK_COLOR;
            else
                indicator.BackColor = splitContainer1.Panel2.BackColor;

        }

        /// <summary>
        /// Handle a request to re-un the AI on com1 logic
        /// </summary>
        private void ResetListenAI(object sender, EventArgs e)
        {
            ResetListenAI(true, Language.GetNLSText(Language.STRING_KEYS.VIEW_AI_COM_NO_MORE_UPDATES));
        }

        /// <summary>
        /// Cancel the com radio listen ai scenario and reset the indicators etc
        /// 
        /// </summary>
        /// <param name="resetCom1">True if the com1 radio should be reset</param>
        /// <param name="reason">A user readable text defining why the reset was requested</param>
        private void ResetListenAI(Boolean resetCom1, string reason)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ResetListenAI: resetCOM1 {0}, reason {1}, listenObject #{2}#."
                    , resetCom1.ToString(), reason, _listenObjectID);

            // send the cleanup request if required
            if (_listenObjectID != 0)
            {
                CancelFsAiCom1Updates(_listenObjectID);
                _listenObjectID = 0;
            }

            // switch off the indicator
            SetIndicatorState(Com1InUseLabel, false,
                Language.GetNLSText(Language.STRING_KEYS.AI_COM1_IDLE_TIP));

            // reset the com1 frequency if required
            String msg = null;
            // If there is no backup, msg stays null and the box message ends with the reason only.
            if (resetCom1 && _userAircraft.Com1Backup != null)
            {
                String[] param = {_userAircraft.Com1Backup.GetActiveReadOut()};
                msg = Language.GetNLSText(Language.STRING_KEYS.VIEW_AI_RESETTING_COM1_RADIO, param);

                // The saved active frequency is sent back to the simulator in BCD form, which puts
                // the radio back to how it was before Listen AI started.
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SET_COM_RADIO, (uint)_userAircraft.Com1Backup.GetActiveFrequencyBCD());
            }
            // The backup is cleared even when resetCom1 is false. This lets the next Listen AI
            // take a fresh backup from whatever the user is tuned to at that time.
            _userAircraft.ClearCom1Backup();
            
            // write in the box
            DisplayBoxMessage(String.Format("{0} {1} {2}", _simLocalTimeHHMM, reason, msg));
        }

        /// <summary>
        /// Handle a message from the FSFrequenciesRequest Thread which has the Current COM 1 Frequency
        /// </summary>
        /// <param name="bcdFrequency">The User COM1 Frequency in BCD</param>
        protected void FSBeginListenAI(int bcdFrequency)
        {
            // This runs when the reply to RequestFsUserCom1DataForListenAi arrives. The backup
            // must be stored before RequestFsAiCom1Updates, because each AI update then retunes
            // the user's COM1.
            _userAircraft.SetCom1Backup(bcdFrequency);                  // back it up
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSUserComFrequency : Saving user COM radio frequency {0}", BasicRadio.ConvertBCDToString(bcdFrequency));
            
            // request an update for ai frequency now that we have the user's com1
            RequestFsAiCom1Updates(_listenObjectID);
        }

        /// <summary>
        /// Handle a message from the FSAiComFrequencyThread stating the frequency AI Radio COM 1
        /// </summary>
        protected void FSAIComFrequency(int bcdFrequency)
        {
            if (_aiCom1 == null)
                _aiCom1 = new BasicRadio();

            // The AI radio object is created once and reused, so each update only overwrites its
            // active frequency before that frequency is pushed to the user's COM1.
            _aiCom1.SetActiveFrequency(bcdFrequency, true);

            // The user's COM1 is retuned to the AI frequency. FSUserCom1Changed will then see a
            // user frequency equal to _aiCom1, so this change does not trigger its own reset.
            TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SET_COM_RADIO, (uint)_aiCom1.GetActiveFrequencyBCD());

            string[] parms = { _simLocalTimeHHMM, _aiCom1.GetActiveReadOut()};
            DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.VIEW_AI_TUNE_FREQUENCY, parms));
        }

        /// <summary>
        /// Handle a request to view the AI flight in the simulator
        /// </summary>
        private void ViewAI(object sender, EventArgs e)
        {
            uint targetObjectId = ResolveSelectedObjectId();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.ViewAi() targetObjectId: {0}", targetObjectId);
            ViewAiCmdStatus commandStatus = AreViewAiCmdsValid(targetObjectId);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.ViewAi() commandStatus:{0}", commandStatus);

            switch (commandStatus)
            {
                case ViewAiCmdStatus.NotInSimulator:
                    Language.Dialogue("The selected flight cannot be viewed as it does not exists as an AI aircraft in the simulator."
                       , Language.MsgSeverity.Warning, this);
                    break;

                case ViewAiCmdStatus.UserAircraft:
                    Language.Dialogue("The user aircraft cannot be selected for the View AI command.", Language.MsgSeverity.Warning, this);
                    break;

                default:
                    // Validation above checks the simulator side only. The row can still be
                    // missing from the table, so it is looked up again before it is described.
                    DataRow aiFlightDetails = _aiDataTable.Rows.Find(targetObjectId);
                    if (aiFlightDetails == null)
                    {   // not found
                        Language.Dialogue("The View AI command cannot be sent to the simulator as the flight is no longer available on STB.", Language.MsgSeverity.Warning, this);
                        break;
                    }
                    // When the simulator is on another machine, the command goes through the
                    // remote database connection. The cast assumes _ut2Database is a
                    // Ut2RemoteDatabase whenever _fsIsRemote is set.
                    if (_fsIsRemote)
                    {
                        // command is sent to stb-ds by calling STB1DataServiceHost interface
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.ViewAi() Sending ViewAi command to remote STB-DS.");
                        var remoteDatabase = (Ut2RemoteDatabase)_ut2Database;
                        remoteDatabase.ViewAI(targetObjectId);
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ViewAi() Sent to STB-DS.");
                        DisplayBoxMessage(String.Format("{0} View AI request for flight {1} sent to STB Data Server."
                            , _simLocalTimeHHMM, FormatFlightDescription(aiFlightDetails)));
                    }
                    else
                    {
                        // command is sent to the sim
                        _aiViewer.RequestView(targetObjectId);
                        DisplayBoxMessage(String.Format("{0} View AI request for flight {1} sent to simulator."
                        , _simLocalTimeHHMM, FormatFlightDescription(aiFlightDetails)));
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ViewAi() Requested for View AI sent to simulator");
                    }
                    break;
            }
        }

        /// <summary>
        /// Send an SimConnect message to toggle the jetway movement for the user aircraft
        /// </summary>
        public void ToggleJetway()
        {
            if (_liveSettings.autoDock)
            {
                DisplayBoxMessage(String.Format("{0} Moving Jetway for user aircraft.", _simLocalTimeHHMM));
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.TOGGLE_JETWAY, 0);
            }
        }

        /// <summary>
        /// Apply any translated column headings to the gird panel table
        /// this is done once during startup and each time there is a language change in Settings
        /// </summary>
        private void ApplyColumnHeadingTranslations()
        {
            // get each entry in the column heading dictionary
            foreach (string tag in _columnHeadingText.Keys)
            {
                // find the column heading in the natural language dictionary
                STBClient.AI_DATA_TABLE_COLUMNS index = AI_DATA_TABLE_COLUMNS.NO_VALUE;
                try
                {
                    // A key that fails to parse leaves index as NO_VALUE, so the heading is
                    // skipped rather than stopping the loop.
                    index = (STBClient.AI_DATA_TABLE_COLUMNS)
                        Enum.Parse(typeof(STBClient.AI_DATA_TABLE_COLUMNS), tag, true);
                }
                catch (ArgumentException e)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("An attempt was made to apply an NLS name to non-existant column.  Details are: \n{0}", 
                            e.ToString());
                }

                // Keys starting with EVERYTHING_ and keys that do not parse to a column are
                // skipped. The enum value is used directly as the grid column index, so both grids
                // must keep the enum's column order.
                if (!tag.StartsWith("EVERYTHING_") && !index.Equals(AI_DATA_TABLE_COLUMNS.NO_VALUE))
                {   // of its a real column
                    string nls = (string)_columnHeadingText[tag];
                    if (_liveSettings.foldToUpperCase) nls = nls.ToUpper();
                    upperGrid.Columns[(int)index].HeaderText = nls;
                    lowerGrid.Columns[(int)index].HeaderText = nls;
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Assigning NLS column name {0} to column {1}"
                        , nls, index.ToString());
                }
            }
        }

        /// <summary>
        /// Return the translated arrival state based upon the normalised state
        /// </summary>
        /// <param name="newArrivalState">normalised arrival state</param>
        /// <param name="flightType">AI_OBJECT_TYPE flight type</param>
        /// <returns></returns>
        public string TranslateArrivalState(NORMALISED_ARRIVAL_STATE newArrivalState, FLIGHT_TYPE flightType)
        {
            // get the field containing the reamark as defined by the state translations (which are loaded with nls or the defaults)
            string remark = _stateTranslations[(int)FLIGHT_CONTEXT.ARRIVALS, (int)flightType,(int)newArrivalState];
            // _stateTranslations is indexed by direction, flight type and state, and it must hold
            // an entry for every combination. A null entry would fail in ToUpper when folding is
            // on.
            if (_liveSettings.foldToUpperCase) remark = remark.ToUpper();

            if (TraceLogEx.traceSwitch.TraceVerbose) 
                TraceLogEx.Write("TranslateArrivalState: Translating arrivalState:{0} flightType:{1} to remark:{2}",
                    newArrivalState, flightType, remark);
            return remark;
        }
        /// <summary>
        /// Return the translated deparure state based upon the normalised state
        /// </summary>
        /// <param name="newDepartureState">normalised departure state</param>
        /// <param name="flightType">AI_OBJECT_TYPE flight type</param>
        /// <returns></returns>
        public string TranslateDepartureState(NORMALISED_DEPARTURE_STATE newDepartureState, FLIGHT_TYPE flightType)
        {
            // get the field containing the reamark as defined by the state translations (which are loaded with nls or the defaults)
            string remark = _stateTranslations[(int)FLIGHT_CONTEXT.DEPARTURES, (int)flightType,(int)newDepartureState];
            if (_liveSettings.foldToUpperCase) remark = remark.ToUpper();
            return remark;
        }

        /// <summary>
        /// Load a list of airports to exclude from traffic
        /// </summary>
        private void LoadExcludedAirports()
        {
            FileHelper fileHelper = FileHelper.Instance;
            String filePath = fileHelper.GetStbFamilyAppDataFilePath(EXCLUDED_AIRPORTS_FILE, FileHelper.StbFamilyAppDataFolders.NoSubfolders, false);
            if (File.Exists(filePath))
            {
                // Encoding.Default reads the file with the system ANSI code page. Blank lines are
                // skipped and every other line is trimmed, so " EGLL " and "EGLL" are stored the
                // same way.
                StreamReader exclusionFile = new StreamReader(filePath, Encoding.Default);
                // Load in each entry
                String cursor;
                while ((cursor = exclusionFile.ReadLine()) != null)
                {
                    cursor = cursor.Trim();
                    if (!cursor.Equals(""))
                    {
                        _excludedAirports.Add(cursor);
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadExcludedAirports: Loaded {0}", cursor);
                    }
                }
                // The reader is closed only on the normal path. If a read throws, the file stays
                // open until the reader is garbage-collected.
                exclusionFile.Close();
            }
        }

        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            // migrate state from the views to the settings
            _liveSettings.CopyViewToSettings(_upperView);
            // Both views are copied into the settings before unSavedValues is checked, so layout
            // changes made in the views count as unsaved too.
            _liveSettings.CopyViewToSettings(_lowerView);

            // ask if we want to save before shutting down
            if (_liveSettings.unSavedValues)
            {
                SettingsNotebook parent = new SettingsNotebook(_liveSettings
                    , _aircraftDB, _airlineDatabase, _columnHeadingText, _stateTranslations
                    , _callSignOverridesDatabase, SettingsNotebook.TEXT_TABLES.NO_VALUE, null, null, false);

                SaveBeforeExit dialog = new SaveBeforeExit(parent);
                dialog.ShowDialog(this);
                // Choosing cancel keeps the form open. Recorded errors are still shown, whatever
                // the outcome.
                if (dialog.GetOutcome() == SaveBeforeExit.OUTCOME.CANCEL) e.Cancel = true;
            }

            // Display errors
            ContentErrorManager.DisplayRecordedErrorsAndClose(this, false);
        }

        /// <summary>
        /// Display a message indicating STB is loading any AI data which may have been saved earlier
        /// This is timed to ensure the message is displayed for a minimum of one second
        /// </summary>
        void ShowLoadingMessage()
        {
            // prepare the loading dialog box
            _ds = new AppLoading();
            _ds.setMessage(String.Format("{0} {1}", Application.ProductName, 
                          Language.GetNLSText(Language.STRING_KEYS.LOADING_AI_AND_SETTINGS_TEXT)));

            // show the message
            _ds.Show();
            // Refresh paints the dialog before Sleep blocks the UI thread for the one-second
            // minimum. Without it the window could stay blank for the whole delay.
            _ds.Refresh();

            // delay for a minimum period
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Send a command to activate a Follow or Shadow event 
        /// In relation to Settings it can be
        ///   - The AI view - which needs to be ativated
        ///   - Another view defined in the keystate mapper - which needs to be activated
        ///   - No change - in which case do nothing
        /// </summary>
        private void ActivateFollowOrShadowView()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.ActivateFollowOrShadowView");
            // There are three possible results: leave the camera alone, use the standard View AI
            // command, or switch to an extended camera. If the extended camera cannot be resolved,
            // the standard view is used instead.
            if (ViewAIConfig.IsFollowAndShadowViewNoChange(_liveSettings.followAndShadowCameraEx))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateFollowOrShadowView: No Change in view is configured.");
                return;
            }
            
            if (ViewAIConfig.IsFollowAndShadowDefaultView(_liveSettings.followAndShadowCameraEx))
            {
                // ViewAI reads the current grid selection, so it targets the flight being
                // shadowed.
                ViewAI(null, null);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateFollowOrShadowView: View AI Camera is the default. Activated.");
                return;
            }

            StbSimConnect.DATA_REQUESTS extendedCameraId = GetExtendedAiViewId(_liveSettings.followAndShadowCameraEx);
            if (extendedCameraId == StbSimConnect.DATA_REQUESTS.REQUEST_NONE)
            {
                string msg = "Unable to select an extended view camera for Shadow AI.  Please check the 'Use View in Follow/Shadow AI' in the settings notebook.  The default AI View will be usted instead.";
                Language.Dialogue(msg, Language.MsgSeverity.Error, this);
                ViewAI(null, null);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateFollowOrShadowView: View AI Camera in leiu of the required settings.");
                return;
            }

            SwitchToAiCam(extendedCameraId);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateFollowOrShadowView: Activated Extended View AI Camera " + extendedCameraId.ToString());
        }

        /// <summary>
        /// Handle the shadow request
        /// </summary>
        private void ShadowAI(object sender, EventArgs e)
        {
            // onGround equal to 0 means airborne. Shadowing starts only on the ground, unless this
            // call is a return to a shadow that was already running.
            if (_userAircraft.fsState.onGround == 0 && !(_rtbMode == RETURN_TO_BASE.FROM_SHADOW_AI))
            {   // deny action if in the air and not a Return to Shadow AI
                Language.Dialogue(Language.STRING_KEYS.SHADOW_FLIGHT_AIRBORNE_WARNING,
                    Language.MsgSeverity.Warning, this);
                return;
            }
            uint objectId = ResolveSelectedObjectId();

            DataRow aiFlightDetails = _aiDataTable.Rows.Find(objectId);
            // Object ids above 2999999999 are treated here as multiplayer objects, and shadowing
            // them is refused.
            if (aiFlightDetails == null || objectId > 2999999999u)
            {   // not found or multiplayer
                Language.Dialogue(Language.STRING_KEYS.SHADOW_FLIGHT_NOT_FOUND_OR_MULTIPLAYER,
                    Language.MsgSeverity.Warning, this);
                return;
            }

            // block the ai traffic update sequence in Sim/Stb-Ai iff its a past or future flight
            InternalData aiInternalData = (InternalData)aiFlightDetails[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // Past and future schedule entries can be shadowed only when the non-BGL option is on.
            // Current flights are always allowed.
            if (aiInternalData.scheduleType != SCHEDULE_TYPE.BGL && !_liveSettings.isShadowFollowChaseEnabledForNonBGL)
            {
                // Need to display an informational message box to highlight that the Options switch to enable FC for non-BGL transaction needs to be enabled.
                Language.Dialogue(NON_BGL_SHADOW_AI_MSG, Language.MsgSeverity.Warning, this);
                return;
            }

            // concatenate departure and destination airports
            string[] par = {FormatFlightDescription(aiFlightDetails)};
            
            // label the flag
            SetIndicatorState(UserAircraftInUseLabel, true,
                Language.GetNLSText(Language.STRING_KEYS.USER_AIRCRAFT_IN_USE_TIP, par));
            
            // activate the shadow AI view if required
            // Moved prior to the SHADOW_ON command as lat/Lon coordinates are so high that the SIM will start the user aircraft falling because of gravity.
            ActivateFollowOrShadowView();

            // Shadow command must be executed after the user aicraft has been frozen.
            TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SHADOW_AI_ON, objectId);
            // The tracked id and the RTB mode are set only after the command is sent. ReturnToBase
            // later uses them to undo the shadow.
            _trackedObjectID = objectId;

            // finally note the state change
            _rtbMode = RETURN_TO_BASE.FROM_SHADOW_AI;
        }

        /// <summary>
        /// Handle a selection change event in the upper grid from the mouse or framework
        /// </summary>
        private void HandleUpperSelectionChange(object sender, EventArgs e)
        {
            HandleSelectionChangedEvent(_upperView, e);
        }
        /// <summary>
        /// Handle a selection change event in the lower grid from the mouse or framework
        /// </summary>
        private void HandleLowerSelectionChange(object sender, EventArgs e)
        {
            HandleSelectionChangedEvent(_lowerView, e);
        }

        private void HandleSelectionChangedEvent(FlightView flights, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleSelectionChangeEvent() flightView:" + flights.ToString());
            // After the user clicks a row, the flag lets that one selection stand. It is reset at
            // once, so any later framework-driven selection change is cleared instead of kept.
            if (flights.didUserSelectRow)
            {   // the user has instigated this change so leave it alone and wait for the framework to erroneously select a random row
                flights.didUserSelectRow = false;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleSelectionChangeEvent() User selected row, nothing to be done.");
            }
            else
            {
                flights.grid.ClearSelection();
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleSelectionChangeEvent() Framework selected row, cleared.");
            }
        }

        /// <summary>
        /// COM1 Listen AI indicator clicked. Sends a request to cancel the Listen AI operation.
        /// </summary>
        private void COM1InUseLabel_Click(object sender, System.EventArgs e)
        {
            // Reset if an object listen id exists
            if (_listenObjectID != 0)
            {
                // cancel the old ai request, provided the user did not request this flight again
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("COM1InUseLabel_Click: Resetting COM1 Radio as the indicator was clicked.  Listen AI Object is #{0}#.", _listenObjectID);
                // ResetListenAI(null, null) routes through the event-handler overload, so COM1 is
                // restored and the "no more updates" reason is shown.
                ResetListenAI(null, null);
            }
        }

        /// <summary>
        /// User Aircraft indicator clicked. Sends a simconnect cancel request.
        /// </summary>
        private void UserAircraftInUseLabel_Click(object sender, System.EventArgs e)
        {
            ReturnToBase(null, null);
        }

        /// <summary>
        /// Receive new com1 frequency state from the FS client
        /// </summary>
        /// <param name="bcdFrequency">The Com1 frequency in BCD</param>
        protected void FSUserCom1Changed(UInt32 bcdFrequency)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FSUserCom1Changed: {0}", bcdFrequency.ToString());

            // save it in the aiDataTable.
            DataRow userDataRow;

            // Without a simulator object id the user row cannot be looked up, so nothing is
            // stored, and the Listen AI check and filter re-run below are skipped as well.
            if (!UserAircraft.simObjectId.HasValue)
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("< FSUserCom1Changed: SPOT User Flight does not have an object id in the simulator.");
                return;
            }

            userDataRow = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
            if (userDataRow != null)
                userDataRow[(int)AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY] = bcdFrequency;

            // if the feed for liste AI is currently coming from this aircraft, then reset the listen AI scenario
            if ((_listenObjectID > 0) && (_aiCom1 != null) && (_aiCom1.GetActiveFrequencyBCD() != bcdFrequency))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSUserCom1Changed: User frequency is different to listen AI {0}, {1}"
                    , _aiCom1.GetActiveFrequencyBCD().ToString(), _aiCom1.GetActiveReadOut());
                ResetListenAI(false, Language.GetNLSText(Language.STRING_KEYS.AI_COM1_FLIGHT_CHANGED_TIP));
            }
            
            // record the change also
            _userAircraft.com1Frequency = bcdFrequency;

            // reapply the traffic filter if the same ATC filter has been enabled
            if (ActivateCustomFilterControl.Checked && _customFilterProperties.GetSameATCEnabled())
            {
                ReapplyFilter();
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSUserCom1Changed");
        }

        //
        // Airport Sorting/Filtering
        //
        /// <summary>
        /// The Filter by Airport control's drop down is about to display itself
        /// </summary>
        private void AirportSelectionControl_DropDown(object sender, EventArgs e)
        {
            PopulateAirportSelectionList();
        }

        private void HandleUserConfigClick(object sender, System.EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleUserConfigClick()");
            UserFlightSettings dialog = new UserFlightSettings();
            dialog.SetFpAirport(_userAircraft);
            dialog.ShowDialog(this);
            // Nothing is requested when the simulator is disconnected. A description change takes
            // priority and returns early, so a schedule change made in the same dialog is not
            // handled on that pass.
            if (dialog.OkPressed && _fsConnectionState != StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED)
            {
                if (dialog.DescriptionChanged)
                {
                    RequestFsUserDescription();
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleUserConfigClick(): Flight Plan, Role, or Flight Number has changed");
                    return;
                }
                if (dialog.ScheduleChanged)
                {
                    HandleUserScheduleClick(null, null);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleUserConfigClick(): Schedule has changed");
                    return;
                }
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleUserConfigClick()");
        }

        /// <summary>
        /// Reset the user aircraft flight data (parking runway, calculation states etc)
        /// </summary>
        /// <param name="user">database row to be reinitialised for the user aircraft</param>
        private void ResetUserState(DataRow user)
        {
            // reset the user flight data
            InternalData userInternalData = _userAircraft.internalData;
            userInternalData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.NO_VALUE;
            userInternalData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.NO_VALUE;
            userInternalData.delayedArrival = false;
            userInternalData.arrivalRunway = null;
            userInternalData.arrivalParking = null;
            userInternalData.departureRunway = null;
            user[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = DBNull.Value;
            user[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = DBNull.Value;
            user[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = DBNull.Value;
            // PARKING is cleared twice, and the row's departure runway column is left as it is.
            user[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = DBNull.Value;

            // Reset user aircraft state data
            _userAircraft.ResetState();

            // set the state
            EvaluateUserAircraftState();
        }

        /// <summary>
        /// Handle a request to reset the user aircraft state
        /// </summary>
        private void ResetUserState(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ResetUserState");
            DataRow userDataRow;

            if (!UserAircraft.simObjectId.HasValue)
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("< ResetUserState: SPOT User Flight does not have an object id in the simulator.");
                return;
            }

            userDataRow = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
            // If the user row is not found, userDataRow is null, and there is nothing to reset.
            if (userDataRow == null)
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("< ResetUserState: SPOT User Flight is not in the AI table.");
                return;
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ResetUserState: Resettomg user flight {0}.", FormatFlightDescription(userDataRow));

            ResetUserState(userDataRow);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetUserState");
        }

        /// <summary>
        /// Handle the flight schedule change for the user aircraft
        /// </summary>
        private void HandleUserScheduleClick(object sender, System.EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleUserScheduleClick");
            DataRow userDataRow;

            if (!UserAircraft.simObjectId.HasValue)
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("< HandleUserScheduleClick: SPOT User Flight does not have an object id in the simulator.");
                return;
            }

            userDataRow = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
            if (userDataRow != null)
            {
                // reset the user state
                RequestFsTimeForUserSchedule();
                ResetUserState(userDataRow);
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleUserScheduleClick");
        }

        // dump AI traffic to a csv file

        /// <summary>
        /// Dump the AI database to a file
        /// </summary>
        private void dumpDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The simulator is paused during the dump and resumed only after the file is written.
            // An exception in between would leave it paused and the file open.
            SendFsPause();
            TraceLogEx.Write("Starting dump of AI Traffic Database.");

            FileHelper fileHelper = FileHelper.Instance;
            String path = fileHelper.GetStbFamilyAppDataFilePath(("TBDatabase.csv"), FileHelper.StbFamilyAppDataFolders.NoSubfolders, true);
            // The writer appends, so each dump adds a new header line and rows after any earlier
            // dump in TBDatabase.csv.
            StreamWriter file = new StreamWriter(path, true, Encoding.UTF8);
            // dump the columns

            foreach (AI_DATA_TABLE_COLUMNS column in Enum.GetValues(typeof(AI_DATA_TABLE_COLUMNS)))
            {
                // Only enum values below the table's column count are written. This assumes the
                // enum values are numbered 0..n-1 in the same order as the table columns.
                if (column < (AI_DATA_TABLE_COLUMNS)_aiDataTable.Columns.Count)
                    file.Write(String.Format("{0},", column.ToString()));
            }
            file.Write(file.NewLine);
            // dump the records
            for (int row = 0; row < _aiDataTable.Rows.Count; row++)
            {
                DataRow record = _aiDataTable.Rows[row];
                foreach (AI_DATA_TABLE_COLUMNS column in Enum.GetValues(typeof(AI_DATA_TABLE_COLUMNS)))
                {
                    if (column < (AI_DATA_TABLE_COLUMNS)_aiDataTable.Columns.Count)
                        file.Write(String.Format("{0},", record[(int)column]));
                }
                file.Write(file.NewLine);
            }

            file.Close();
            SendFsResume();
            Language.Dialogue("Dump Complete to TBDatabase.csv in the application data folder.", Language.MsgSeverity.Info, this);
        }

        //
        // AI Traffic Optimisation Events handlers
        //

        /// <summary>
        /// Optimise AI Traffic by airport by deleting far away AI
        /// </summary>
        private void byLocationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> byLocationToolStripMenuItem_Click (Optimise by location)");
            // dislay error if Filter by airport is set to a non-airport filter
            AirportSummary airport = (AirportSummary)AirportSelectionControl.SelectedItem;
            // Optimising needs a real airport as the centre. A null selection or a special entry
            // such as a filter pseudo-airport is rejected.
            if (airport == null || airport.IsSpecial())
            {
                Language.Dialogue(Language.STRING_KEYS.ERROR_OPTIMISETRAFFIC_INVALIDLOCATION, Language.MsgSeverity.Warning, this);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< byLocationToolStripMenuItem_Click (Optimise by location)");
            }
            else
            {
                // set up the panel defaults from user settings
                OptimiseAIByLocation setup = new OptimiseAIByLocation();
                // Each saved setting is applied in its own try, so a missing value leaves that
                // control's designer default in place without blocking the others.
                try { setup.DeleteLocalParkedAI.Checked = Settings.Default.OptimiseAI_DeleteLocalDepartingAI; }
                catch (NullReferenceException) { }
                try { setup.LocalDepartureMinutes.Text = Settings.Default.OptimiseAI_DepartureMinutes; }
                catch (NullReferenceException) { }
                try { setup.DeleteLocalTaxis.Checked = Settings.Default.OptimiseAI_DeleteLocalTaxis; }
                catch (NullReferenceException) { }
                try { setup.DeleteRemoteParkedAi.Checked = Settings.Default.OptimiseAI_DeleteRemoteParkedAI; }
                catch (NullReferenceException) { }
                try { setup.DeleteRemoteParkedAi.Checked = Settings.Default.OptimiseAI_DeleteRemoteParkedAI; }
                catch (NullReferenceException) { }
                try { setup.OtherDepartureMinutes.Text = Settings.Default.OptimiseAI_OtherDepartureMinutes; }
                catch (NullReferenceException) { }
                try { setup.DeleteRemoteTaxiAi.Checked = Settings.Default.OptimiseAI_DeleteRemoteTaxiAI; }
                catch (NullReferenceException) { }

                // activate the panel
                List<AirportSummary> excludableAirports = BuildActiveAirportList(false, false);
                // The excluded-airport list is enabled only when there are airports to offer.
                // Otherwise it stays disabled.
                if (excludableAirports != null && excludableAirports.Count > 0)
                {
                    // add the airports and select a default
                    foreach (AirportSummary airportStub in excludableAirports)
                        setup.ExcludedAirportList.Items.Add(airportStub);
                    setup.ExcludedAirportList.Enabled = true;
                    setup.ExcludedAirportsLabel.Enabled = true;
                }
                setup.ShowDialog(this);

                // was the Ok button pressed?
                if (setup.changesCommitted)
                {
                    // save the details
                    Settings.Default.OptimiseAI_DeleteLocalDepartingAI = setup.DeleteLocalParkedAI.Checked;
                    Settings.Default.OptimiseAI_DepartureMinutes = setup.LocalDepartureMinutes.Text;
                    Settings.Default.OptimiseAI_DeleteLocalTaxis = setup.DeleteLocalTaxis.Checked;
                    Settings.Default.OptimiseAI_DeleteRemoteParkedAI = setup.DeleteRemoteParkedAi.Checked;
                    Settings.Default.OptimiseAI_DeleteRemoteTaxiAI = setup.DeleteRemoteTaxiAi.Checked;
                    Settings.Default.OptimiseAI_DeleteRemoteParkedAI = setup.DeleteRemoteParkedAi.Checked;
                    Settings.Default.OptimiseAI_OtherDepartureMinutes = setup.OtherDepartureMinutes.Text;
                    Settings.Default.Save();

                    // define local departure detection with a special value if not required
                    ushort localDepartureTime = 0;
                    if (setup.DeleteLocalParkedAI.Checked)
                        localDepartureTime = Convert.ToUInt16(setup.LocalDepartureMinutes.Text);

                    // define remote departure minutes with a special value if not required
                    ushort remoteDepartureTime = 0;
                    if (setup.DeleteRemoteParkedAi.Checked)
                        remoteDepartureTime = Convert.ToUInt16(setup.OtherDepartureMinutes.Text);

                    // and optimise the traffic
                    OptimizeTraffic(localDepartureTime, remoteDepartureTime, setup);
                }
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< byLocationToolStripMenuItem_Click (Optimise by location)");
            }
        }
        #endregion
    }
}
