/*
 * Handles the flight-list context-menu commands that move the user aircraft behind an AI flight
 * and back, delete AI flights, and reset or hide grid columns, plus the builders that enable and
 * label those menu items. Follow AI runs as a chain across calls: FollowAI freezes the user
 * aircraft and asks for its position, FSFollow_UserVector stores that position and subscribes to
 * the AI's vector, and each FSFollow_AIVector update repositions the user aircraft until
 * ReturnToBase restores the stored position and unfreezes. Deleting a simulator AI either raises a
 * plugin event or resumes the simulator, requests the AI's coordinates and lets
 * FSDeleteAICoordinates move it and restore pause. The fields _rtbMode, _trackedObjectID,
 * _followActive and _rtbCoordinates carry state between these steps and decide which menu items
 * are enabled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.ServiceModel;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using static PELRENIX.STB.Messages.Language;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Flights;
using DateTime = System.DateTime;


namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : System.Windows.Forms.Form
    {
        #region [UI Event] FollowAI

        /// <summary>
        /// Starts or retargets Follow AI for the selected grid row. Each guard shows a message and
        /// stops. The guards run in order: crash detection on; user aircraft airborne while not
        /// already following, so switching targets is allowed in the air once following; an ID of
        /// 2999999999 or above or one with no matching row; and a non-BGL schedule unless
        /// isShadowFollowChaseEnabledForNonBGL is set.
        /// </summary>
        private void FollowAI(object sender, EventArgs e)
        {
            if (_crashDetectionEnabled)
            {
                Language.Dialogue(Language.STRING_KEYS.CRASH_DETECTION_ON, MsgSeverity.Info, this);
                return;
            }
            else if (_userAircraft.fsState.onGround == 0 && _rtbMode != RETURN_TO_BASE.FROM_FOLLOW_AI)
            {
                Language.Dialogue(Language.STRING_KEYS.AC_OFF_GROUND_FOLLOW_IN_ACTIVE, MsgSeverity.Info, this);
                return;
            }

            uint aiSimID = ResolveSelectedObjectId();
            // Rows.Find searches by the table's primary key and returns null when no row matches,
            // which the check below reports as an invalid line.
            DataRow flightToFollow = _aiDataTable.Rows.Find(aiSimID);
            if (aiSimID >= 2999999999u || flightToFollow == null)
            {
                Language.Dialogue(Language.STRING_KEYS.INVALID_LINE, MsgSeverity.Info, this);
                return;
            }

            // The INTERNAL_FLIGHT_DETAILS column holds the flight's InternalData; its scheduleType
            // decides whether a non-BGL flight may be followed.
            var internalData = (InternalData)flightToFollow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            if (internalData.scheduleType != SCHEDULE_TYPE.BGL && !_liveSettings.isShadowFollowChaseEnabledForNonBGL) 
            {
                Language.Dialogue(NON_BGL_FOLLOW_AI_MSG, MsgSeverity.Info, this);
                return;
            }

            // When already following, ResetFollowAI tears down the old target, but _rtbMode stays
            // FROM_FOLLOW_AI. The else branch further down therefore subscribes to the new target
            // directly, and the originally captured _rtbCoordinates are kept.
            if (_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "Follow AI: Changing follow context.  No longer following object #{0}#.", 
                        _trackedObjectID);
                ResetFollowAI();
            }

            // Must be set before the position request below, because FSFollow_UserVector
            // subscribes using this field rather than a parameter.
            _trackedObjectID = aiSimID;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(
                    "Follow AI: Request to follow object #{0}#.  Now changing camera view to followed object."
                    , _trackedObjectID);

            var argsTitle = new string[] { FormatFlightDescription(flightToFollow) };
            SetIndicatorState(
                UserAircraftInUseLabel
                , true
                , Language.GetNLSText(
                    Language.STRING_KEYS.INDICATOR_FOLLOW_AI
                    , argsTitle));

            ActivateFollowOrShadowView();

            // First entry into a return-to-base mode. The three freezes are sent with value 1,
            // then the user position is requested. This branch does not set _followActive;
            // FSFollow_UserVector sets it once the position reply arrives.
            if (_rtbMode == RETURN_TO_BASE.NOT_ACTIVE)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "Follow AI: Obtaining coordinates of user aircraft for return to base.");

                // Freeze the user aircraft in the simulation while Follow AI sets up
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ALTITUDE, 1);
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ATTITUDE, 1);
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_COORDINATES, 1);

                RequestFsUserPositionForFollowAi();
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "Follow AI: Return to base already set.  Subscribing to AI coordinate updates.");
                // Subscribe to updates from the FS for the IP AI vector
                RequestFollowAiVector(_trackedObjectID, _config.followAIUpdatePeriod);
                // Follow is marked active at once here, because a return-to-base position already
                // exists and no position reply is awaited.
                _followActive = true;
            }

            // Set last, so the mode checks earlier in this method all read the previous mode; the
            // menu builders below read the new value.
            _rtbMode = RETURN_TO_BASE.FROM_FOLLOW_AI;
        }

        /// <summary>
        /// Reply handler for the position request made in FollowAI. Stores the user's coordinates,
        /// altitude and speed as the point ReturnToBase restores. It then subscribes to the vector
        /// of _trackedObjectID at followAIUpdatePeriod and marks follow active, so
        /// FSFollow_AIVector starts acting on updates.
        /// </summary>
        protected void FSFollow_UserVector(ref WORLD_COORDINATES_ALTITUDE_SPEED userPosition)
        {
            _rtbCoordinates = userPosition;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(
                    "Follow AI: Configured return to base position.  Now subscribing to AI position updates.");
            // Subscribe to updates from the FS for the IP AI vector
            RequestFollowAiVector(_trackedObjectID, _config.followAIUpdatePeriod);
            _followActive = true;
        }

        /// <summary>
        /// Runs on each AI vector update. Updates that arrive while _followActive is false are
        /// dropped, so they do not move the user aircraft.
        /// </summary>
        protected void FSFollow_AIVector(ref WORLD_COORDINATES_HEADING aiVector)
        {
            if (!_followActive)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "FollowAI: AI Position update received, however follow AI is no longer active.");
                return;
            }

            // The heading from the sim is the direction the AI is travelling.  Create our reciprocal heading 
            // as we want to move in opposite direction to the AI.
            if (aiVector.heading < 180)
                aiVector.heading += 180;
            else
                aiVector.heading -= 180;
            // The flip keeps headings within 0 to 360: 90 becomes 270 and 200 becomes 20. Because
            // aiVector is passed by ref, the caller's struct also holds the flipped heading, and
            // that flipped value is what the trace below logs.
            WORLD_COORDINATES newUserCoords =
                Coordinates.CalculateCoordinates(ref aiVector, _liveSettings.followAiDistance);

            // Set the new position for the user aircraft
            if(TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write(
                    "Follow AI: AI vector H:{0}, Lat:{1}, Long:{2}.", 
                    aiVector.heading, aiVector.latitude, aiVector.longitude);
                TraceLogEx.Write(
                    "Follow AI: New user position, Lat:{0}, Long:{1}.", 
                    newUserCoords.latitude, newUserCoords.longitude);
            }
            
            // Applied on every update, so the user aircraft is repositioned once per update period
            // requested in FollowAI.
            SetFsUserCoordinates(newUserCoords);
        }

        #endregion

        #region [UI Event] ReturnToBase

        /// <summary>
        /// Restores the user aircraft from whichever mode _rtbMode records, after switching the
        /// indicator off and the camera back to the cockpit. With NOT_ACTIVE no case matches, so
        /// only the indicator and view change.
        /// </summary>
        private void ReturnToBase(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("Returning user aircraft to base.");
            SetIndicatorState(
                UserAircraftInUseLabel
                , false
                , Language.GetNLSText(Language.STRING_KEYS.INDICATOR_INACTIVE));

            ReturnToCockpitView(null, null);

            switch (_rtbMode)
            {
            case RETURN_TO_BASE.FROM_FOLLOW_AI:
                // Order matters here. Follow is reset first, then the position captured by
                // FSFollow_UserVector is restored. Only then are the three freezes set in FollowAI
                // released with value 0.
                ResetFollowAI();
                _trackedObjectID = 0;
                SetFsUserCoordsAltSpeed(_rtbCoordinates);
                // Unfreeze the user aircraft now that we've reset to original position
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ALTITUDE, 0);
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ATTITUDE, 0);
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_COORDINATES, 0);
                break;

            case RETURN_TO_BASE.FROM_CHASE_AI:
                // Chase mode restores from _rtbVector rather than _rtbCoordinates and then turns
                // slew off; _trackedObjectID is left unchanged in this case.
                SetFsUserComplexVector(_rtbVector);
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_OFF, 0);
                break;

            case RETURN_TO_BASE.FROM_SHADOW_AI:
                // Shadow mode only clears the tracked object and sends SHADOW_AI_OFF; no position
                // is restored.
                _trackedObjectID = 0;
                TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.SHADOW_AI_OFF, 0);
                break;
            }

            // Cleared whichever case ran, which disables the Return To Base item through
            // ConfigureReturnToBaseMenu.
            _rtbMode = RETURN_TO_BASE.NOT_ACTIVE;
        }

        #endregion

        #region [UI Event] ResetArrColumns

        /// <summary>
        /// Restores the default arrival column definitions in _liveSettings, then copies them into
        /// whichever view shows arrivals and redraws its columns. The upper view is checked first,
        /// and the else-if refreshes at most one view. If neither view shows arrivals, only the
        /// stored settings change.
        /// </summary>
        private void ResetArrColumns(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ResetArrColumns()");

            _liveSettings.SetDefaultColumnDefinitions(VIEW_CONTEXT.ARRIVALS);

            if (_upperView.listType == VIEW_CONTEXT.ARRIVALS)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "ResetArrColumns(): Resetting arrival columns in upper view.");
                _liveSettings.CopySettingsToView(_upperView);
                ShowArrivalsColumns(_upperView.grid);
            }
            else if (_lowerView.listType == VIEW_CONTEXT.ARRIVALS)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "ResetArrColumns(): Resetting arrival columns in lower view.");
                _liveSettings.CopySettingsToView(_lowerView);
                ShowArrivalsColumns(_lowerView.grid);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< ResetArrColumns()");
        }

        #endregion

        #region [UI Event] ResetDepColumns

        /// <summary>
        /// Same flow as ResetArrColumns, for the departures list.
        /// </summary>
        private void ResetDepColumns(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ResetDepColumns()");

            _liveSettings.SetDefaultColumnDefinitions(VIEW_CONTEXT.DEPARTURES);

            if (_upperView.listType == VIEW_CONTEXT.DEPARTURES)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "ResetDepColumns(): Resetting departure columns in upper view.");
                _liveSettings.CopySettingsToView(_upperView);
                ShowDeparturesColumns(_upperView.grid);
            }
            else if (_lowerView.listType == VIEW_CONTEXT.DEPARTURES)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "ResetDepColumns(): Resetting departure columns in lower view.");
                _liveSettings.CopySettingsToView(_lowerView);
                ShowDeparturesColumns(_lowerView.grid);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< ResetDepColumns()");
        }
        #endregion

        #region [UI Event] ResetAllColumns

        /// <summary>
        /// Only the upper view is checked for the ALL list. Its settings are copied without a
        /// separate call to redraw the columns.
        /// </summary>
        private void ResetAllFlightsColumns(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ResetAllColumns()");

            _liveSettings.SetDefaultColumnDefinitions(VIEW_CONTEXT.ALL);

            if (_upperView.listType == VIEW_CONTEXT.ALL)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "ResetAllColumns(): Resetting all flights columns in upper view.");
                _liveSettings.CopySettingsToView(_upperView);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< ResetAllColumns()");
        }

        #endregion

        #region [UI Event] DeleteAi
        /// <summary>
        /// Handles the Delete AI menu command for _selectedObjectID. IsDeleteAiCmdValid classifies
        /// the request. Each of the three rejected statuses shows its message and stops; any other
        /// status falls through to default, which deletes.
        /// </summary>
        private void DeleteAI(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> STBClient.DeleteAi (via UI event) fsObjectId: #{0}#", _selectedObjectID);

            var cmdValidity = IsDeleteAiCmdValid(_selectedObjectID);
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("STBClient.DeleteAi CommandStatus: {0}", cmdValidity);

            switch (cmdValidity)
            {
            case DeleteAiCmdStatus.UserAircraft:
                Language.Dialogue(
                    "The user aircraft cannot be removed using the Delete AI command.", 
                    MsgSeverity.Info,
                    this);
                break;

            case DeleteAiCmdStatus.SimPausedNoPlugin:
                Language.Dialogue(
                    "The selected flight cannot be deleted because the simulator is in Pause State and the STB Simulator" +
                    " Plugin is not in use.", 
                    MsgSeverity.Info,
                    this);
                break;

            case DeleteAiCmdStatus.FlightMissing:
                Language.Dialogue(
                    Language.STRING_KEYS.INVALID_LINE, 
                    MsgSeverity.Info,
                    this);
                break;

            default:
                // IDs up to 2999999999 go to the simulator: the flight is flagged deletedByUser
                // first, then DeleteAI(uint) sends the request. Higher IDs are handed straight to
                // ProcessAIMovementDeletion with STB_CLIENT as requestor, and no simulator request
                // is made.
                DataRow aircraft = _aiDataTable.Rows.Find(_selectedObjectID);
                if (_selectedObjectID <= 2999999999u)
                {
                    var internalData = (InternalData)aircraft[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                    internalData.deletedByUser = true;

                    DisplayBoxMessage(
                        $"{_simLocalTimeHHMM} Your request to delete flight {FormatFlightDescription(aircraft)} " + 
                        $"was sent to simulator.");

                    DeleteAI(_selectedObjectID);
                }
                else
                {
                    DisplayBoxMessage(
                        $"{_simLocalTimeHHMM} Removing flight {FormatFlightDescription(aircraft)} " +
                        $"from STB at your request.");

                    ProcessAIMovementDeletion(_selectedObjectID, OBJECT_DELETE_REQUESTOR.STB_CLIENT);
                }

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.DeleteAi (via UI event)");
                break;
            }
        }

        #endregion

        // Delete the selected AI from the sim
        private void DeleteAI(uint fsObjectId)
        {
            // Chooses between two delete routes. When the plugin delete is available and
            // useSTBServerForDeleteAI is set, one STB_SIM_PLUGIN_DELETE_AI event carries the
            // object ID. Otherwise the simulator is resumed and the AI's coordinates requested,
            // and FSDeleteAICoordinates finishes the deletion when they arrive.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> DeleteAI()");

            // The user aircraft is refused here. GetValueOrDefault makes an unknown user ID
            // compare as 0.
            if (fsObjectId == UserAircraft.simObjectId.GetValueOrDefault())
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write(
                        "DeleteAI(): Received request to delete user aircraft fsObjectId #{0}#, discarding request."
                        , fsObjectId);
                return;
            }

            if (fsObjectId is >= 3000000000u and <= 3999999999u)
            {
                ProcessAIMovementDeletion(fsObjectId, OBJECT_DELETE_REQUESTOR.STB_CLIENT);
            }

            if (_STBServerDeleteAIAvailable && _liveSettings.useSTBServerForDeleteAI)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("DeleteAI: Deleting #{0}# via StbSimPlugin", fsObjectId);
                TransmitClientEvent(
                    StbSimConnect.SYSTEM_EVENTS.STB_SIM_PLUGIN_DELETE_AI, 
                    fsObjectId);
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "DeleteAI: Deleting Aircraft #{0}#", fsObjectId);
                // Resume is sent before the coordinate request. FSDeleteAICoordinates sends pause
                // again if _simState still reports paused.
                SendFsResume();
                RequestFsCoordinatesForAiDeletion(fsObjectId);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< DeleteAI()");
        }


        /// <summary>
        /// Reply handler for RequestFsCoordinatesForAiDeletion. Latitude is mirrored across the
        /// equator: 51.5 becomes -51.5, and -33.9 becomes 33.9 through Math.Abs. Longitude is
        /// rebuilt from 180, so any input between -180 and 180 yields a value between 0 and 180.
        /// </summary>
        protected void FSDeleteAICoordinates(uint fsObjectId, ref WORLD_COORDINATES aiCoordinates)
        {
            // Move the AI to the other side of the world in order to delete the aircraft.

            double latitude, longitude;

            if (aiCoordinates.latitude < 0)
                latitude = Math.Abs(aiCoordinates.latitude);
            else
                latitude = -aiCoordinates.latitude;

            if (aiCoordinates.longitude < 0)
                longitude = aiCoordinates.longitude + 180;
            else
                longitude = 180 - aiCoordinates.longitude;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(
                    "FSDeleteAICoordinates: AI Coordinates {0}, {1};  Delete AI Coordinates {2}, {3}."
                    , aiCoordinates.latitude
                    , aiCoordinates.longitude
                    , latitude
                    , longitude);

            SetFsAiDeleteCoordinates(fsObjectId, latitude, longitude);

            // Puts the simulator back into pause after the SendFsResume in DeleteAI. If _simState
            // does not report paused, nothing is sent.
            if (_simState.isPaused())
                SendFsPause();
        }

        #region [UI Event] HideArrColumn

        /// <summary>
        /// Hides the grid column at _selectedColumnIndex in whichever view shows arrivals, upper
        /// first. Only the grid column's Visible flag changes here; _liveSettings is untouched, and
        /// ResetArrColumns is the path that reapplies the defaults.
        /// </summary>
        private void HideArrColumn(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> HideArrColumn()");

            if (_upperView.listType == VIEW_CONTEXT.ARRIVALS)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "HideArrColumn() Hiding column {0} in upper view."
                        , _selectedColumnIndex);
                upperGrid.Columns[_selectedColumnIndex].Visible = false;
            }
            else if (_lowerView.listType == VIEW_CONTEXT.ARRIVALS)
            {
                lowerGrid.Columns[_selectedColumnIndex].Visible = false;
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "HideArrColumn() Hiding column {0} in lower view."
                        , _selectedColumnIndex);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< HideArrColumn()");
        }

        #endregion

        #region [UI Event] HideDepColumn

        /// <summary>
        /// Departures counterpart of HideArrColumn, with the same upper-then-lower order.
        /// </summary>
        private void HideDepColumn(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> HideDepColumn()");

            if (_upperView.listType == VIEW_CONTEXT.DEPARTURES)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "HideDepColumn() Hiding column {0} in upper view."
                        , _selectedColumnIndex);
                upperGrid.Columns[_selectedColumnIndex].Visible = false;
            }
            else if (_lowerView.listType == VIEW_CONTEXT.DEPARTURES)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "HideDepColumn() Hiding column {0} in lower view."
                        , _selectedColumnIndex);
                lowerGrid.Columns[_selectedColumnIndex].Visible = false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< HideDepColumn()");
        }

        #endregion

        #region [UI Event] HideAllFlightsColumn

        /// <summary>
        /// Only the upper view is checked for the ALL list, matching ResetAllFlightsColumns.
        /// </summary>
        private void HideAllFlightsColumn(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> HideAllFlightsColumn()");

            if (_upperView.listType == VIEW_CONTEXT.ALL)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write(
                        "HideAllFlightsColumn() Hiding column {0} in upper view."
                        , _selectedColumnIndex);
                upperGrid.Columns[_selectedColumnIndex].Visible = false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< HideAllFlightsColumn()");
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// The property pattern is false when _liveSettings is null, so a resize before settings
        /// exist does nothing. With scroll bars enabled, the page summary is not recomputed on
        /// resize.
        /// </summary>
        private void TB_Resize(object sender, EventArgs e)
        {
            if (_liveSettings is {areScrollBarsEnabled: false}) 
                UpdatePageSummary();
        }

        /// <summary>
        /// Sets the Chase AI item's Enabled state and label for the clicked flight. Branches are
        /// tested top to bottom and the first match wins, so ID-range and UT2 reasons outrank the
        /// user-aircraft and return-to-base reasons. For example, a UT2 flight during Follow AI
        /// shows the UT2 label. Chase is disabled while following or shadowing, but not while
        /// already chasing.
        /// </summary>
        private void ConfigureChaseAiMenu(uint fsObjectId, InternalData internalData)
        {
            if (fsObjectId is >= 3000000000u and <= 3999999999u)
            {
                // We are very confident this not an actual aircraft, so disable for this too
                _flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
                _flightContextMenu.MenuItems[_chaseIndex].Text = String.Format("{0}: {1}"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_CHASE_AI)
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_FOR_1_BANDIT_INFO));
            }
            else if (fsObjectId is >= 4000000000u and <= 4000999999u)
            {
                // We're confident that UFO or extra PDD flight are not real aircraft, so disable this command.
                _flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
                _flightContextMenu.MenuItems[_chaseIndex].Text = String.Format(
                    "{0}: {1}",
                    Language.GetNLSText(Language.STRING_KEYS.MENU_CHASE_AI),
                    Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_FOR_1_BANDIT_INFO));
            }
            else if (internalData.scheduleType == SCHEDULE_TYPE.UT2)
            {
                _flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
                _flightContextMenu.MenuItems[_chaseIndex].Text = String.Format("{0}: UT2 Aircraft"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_CHASE_AI));
            }
            else if (_selectedObjectID == UserAircraft.simObjectId.GetValueOrDefault())
            {
                // Only Enabled changes in this branch; the label keeps whatever text an earlier
                // call left on the item.
                _flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
            }
            else if ((_rtbMode == RETURN_TO_BASE.FROM_SHADOW_AI) ||
                     (_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI))
            {
                _flightContextMenu.MenuItems[_chaseIndex].Enabled = false;
                _flightContextMenu.MenuItems[_chaseIndex].Text = String.Format("{0}: {1}"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_CHASE_AI)
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_IN_RTB_MODE));
            }
            else if (internalData.scheduleType != SCHEDULE_TYPE.BGL)
            {
                // Non-BGL flights stay enabled, but the label carries a warning.
                _flightContextMenu.MenuItems[_chaseIndex].Enabled = true;
                _flightContextMenu.MenuItems[_chaseIndex].Text = String.Format("{0}: (Warning: Non-BGL Flight)"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_CHASE_AI));
            }
            else
            {
                _flightContextMenu.MenuItems[_chaseIndex].Enabled = true;
                _flightContextMenu.MenuItems[_chaseIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_CHASE_AI);
            }
        }

        /// <summary>
        /// Return To Base is enabled exactly while _rtbMode records an active mode, which
        /// ReturnToBase clears.
        /// </summary>
        private void ConfigureReturnToBaseMenu()
        {
            _flightContextMenu.MenuItems[_returnToBaseIndex].Enabled = _rtbMode != RETURN_TO_BASE.NOT_ACTIVE;
        }

        /// <summary>
        /// Same first-match ladder as ConfigureChaseAiMenu, for the Follow AI item. It adds rungs
        /// for crash detection and an airborne user aircraft that mirror the guards at the top of
        /// FollowAI. While already following, the item stays enabled so the target can be switched
        /// in flight; chase and shadow modes disable it.
        /// </summary>
        private void ConfigureFollowAiMenu(uint fsObjectId, InternalData internalData)
        {
            if (fsObjectId is >= 3000000000u and <= 3999999999u)
            {
                // We are very confident this not an actual aircraft, so disable for this too
                _flightContextMenu.MenuItems[_followIndex].Enabled = false;
                _flightContextMenu.MenuItems[_followIndex].Text = String.Format("{0}: {1}"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI)
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_FOR_1_BANDIT_INFO));
            }
            else if (fsObjectId is >= 4000000000u and <= 4000999999u)
            {
                // We're confident that UFO or extra PDD flight are not real aircraft, so disable this command.
                _flightContextMenu.MenuItems[_followIndex].Enabled = false;
                _flightContextMenu.MenuItems[_followIndex].Text = String.Format(
                    "{0}: {1}",
                    Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI),
                    Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_FOR_1_BANDIT_INFO));
            }
            else if (internalData.scheduleType == SCHEDULE_TYPE.UT2)
            {
                _flightContextMenu.MenuItems[_followIndex].Enabled = false;
                _flightContextMenu.MenuItems[_followIndex].Text = String.Format("{0}: UT2 Aircraft"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI));
            }
            else if (_selectedObjectID == UserAircraft.simObjectId.GetValueOrDefault())
            {
                _flightContextMenu.MenuItems[_followIndex].Enabled = false;
                _flightContextMenu.MenuItems[_followIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI);
            }
            else if (_crashDetectionEnabled)
            {
                _flightContextMenu.MenuItems[_followIndex].Enabled = false;
                _flightContextMenu.MenuItems[_followIndex].Text = String.Format("{0}: {1}"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI)
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_CRASH_DETECTION_ON));
            }
            else if ((_rtbMode == RETURN_TO_BASE.FROM_SHADOW_AI) ||
                     (_rtbMode == RETURN_TO_BASE.FROM_CHASE_AI))
            {
                _flightContextMenu.MenuItems[_followIndex].Enabled = false;
                _flightContextMenu.MenuItems[_followIndex].Text = String.Format("{0}: {1}"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI)
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_IN_RTB_MODE));
            }
            else if (_userAircraft.fsState.onGround == 0 && _rtbMode != RETURN_TO_BASE.FROM_FOLLOW_AI)
            {
                _flightContextMenu.MenuItems[_followIndex].Enabled = false;
                _flightContextMenu.MenuItems[_followIndex].Text = String.Format("{0}: {1}"
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI)
                    , Language.GetNLSText(Language.STRING_KEYS.MENU_DISABLED_AC_OFF_GROUND));
            }
            else if (internalData.scheduleType != SCHEDULE_TYPE.BGL)
            {
                // FollowAI still refuses non-BGL flights unless
                // isShadowFollowChaseEnabledForNonBGL is set, so this enabled item can end in a
                // message.
                _flightContextMenu.MenuItems[_followIndex].Enabled = true;
                _flightContextMenu.MenuItems[_followIndex].Text = String.Format ("{0}: (Warning: Non-BGL Flight)", 
                    Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI));
            }
            else
            {
                _flightContextMenu.MenuItems[_followIndex].Enabled = true;
                _flightContextMenu.MenuItems[_followIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_FOLLOW_AI);
            }
        }

        /// <summary>
        /// Return To Cockpit is disabled only while following; ReturnToBase itself calls
        /// ReturnToCockpitView when follow ends.
        /// </summary>
        private void ConfigureReturnToCockpitMenu()
        {
            if (_rtbMode ==RETURN_TO_BASE.FROM_FOLLOW_AI)
            {
                _flightContextMenu.MenuItems[_returnToCockpitIndex].Enabled = false;
                _flightContextMenu.MenuItems[_returnToCockpitIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_RETURN_TO_COCKPIT_DISABLED);
            }
            else
            {
                _flightContextMenu.MenuItems[_returnToCockpitIndex].Enabled = true;
                _flightContextMenu.MenuItems[_returnToCockpitIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_RETURN_TO_COCKPIT);
            }
        }

        /// <summary>
        /// The COM1 lock item is enabled only while _listenObjectID is non-zero, and the AI radio
        /// off item only while a COM1 backup exists. The Listen AI item is then set by ID range.
        /// The second range test has no upper bound, so every ID from 4000000000 upward is
        /// disabled.
        /// </summary>
        private void ConfigureListenAiMenu(uint fsObjectId)
        {
            if (_listenObjectID != 0)
                _flightContextMenu.MenuItems[_lockCom1Index].Enabled = true;
            else
                _flightContextMenu.MenuItems[_lockCom1Index].Enabled = false;
                    
            if (_userAircraft.Com1Backup != null)
                _flightContextMenu.MenuItems[_aiRadioOffIndex].Enabled = true;
            else
                _flightContextMenu.MenuItems[_aiRadioOffIndex].Enabled = false;

            if (fsObjectId >= 3000000000u && fsObjectId <= 3999999999u)  
            {
                // We'll never open a PDD flight's listening area, because there is no corresponding flight.
                _flightContextMenu.MenuItems[_listenToAIIndex].Enabled = false;
                _flightContextMenu.MenuItems[_listenToAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RADIO_LISTEN_AI_DISABLED_UNKNOWN);
            }
            else if (fsObjectId >= 4000000000u)  
            {
                // We'll never open a military flight's listening area, because the AI isn't making any calls.
                _flightContextMenu.MenuItems[_listenToAIIndex].Enabled = false;
                _flightContextMenu.MenuItems[_listenToAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RADIO_LISTEN_AI_DISABLED_UNKNOWN);
            }
            else if (fsObjectId == UserAircraft.simObjectId.GetValueOrDefault())
            {
                // Reached only for IDs below 3000000000, since both range tests come first.
                _flightContextMenu.MenuItems[_listenToAIIndex].Enabled = false;
                _flightContextMenu.MenuItems[_listenToAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.RADIO_LISTEN_AI_DISABLED_USER_AC);
            }
            else
            {
                _flightContextMenu.MenuItems[_listenToAIIndex].Enabled = true;
                _flightContextMenu.MenuItems[_listenToAIIndex].Text = STB.Messages.UiCommandNames.GetListenAiCmdName();
            }
        }
        #endregion

        /// <summary>
        /// Checks if there are any reasons why a View-AI command should not be performed on the 
        /// selected aircraft. </summary>
        private ViewAiCmdStatus AreViewAiCmdsValid(uint targetObjectId)
        {
            // Checked before the range test, so the user aircraft reports UserAircraft even when
            // its ID lies outside 1 to 2999999999. When the user ID is unknown, GetValueOrDefault
            // yields 0, so a target of 0 also reports UserAircraft.
            if (targetObjectId == UserAircraft.simObjectId.GetValueOrDefault())
                return ViewAiCmdStatus.UserAircraft;
            // Zero and anything above 2999999999 count as not in the simulator; for example,
            // 3000000001 returns NotInSimulator.
            if (targetObjectId is < 1u or > 2999999999u)
                return ViewAiCmdStatus.NotInSimulator;
            return ViewAiCmdStatus.Available;
        }
    }
}
