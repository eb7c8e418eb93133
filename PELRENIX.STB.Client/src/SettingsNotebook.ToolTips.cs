/*
 * Gives the SettingsNotebook form its hover help text and handles change events for the approach
 * separation, airport bubble and departure column settings. CreateToolTips registers text with the
 * shared _settingsTips component. The text is a literal string, a shared constant, or localized
 * text from Language.GetNLSText, and some of it is formatted with the simulator name. Each event
 * handler writes control state into the shared _settings object, sets _settings.unSavedValues and
 * calls SetUnSavedValuesVisibility(true) so the form shows pending changes. All handlers except
 * AirportRealityBubbleControl_CheckedChanged skip the unsaved marking while _supressEvents is set,
 * so code can fill controls without the form looking edited.
 */
using PELRENIX.STB.Messages;

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PELRENIX.STB.Client
    {
    public sealed partial class SettingsNotebook : Form
        {
        #region Tool Tips

        /// <summary>
        /// Registers help text for the settings controls on _settingsTips, one SetToolTip call per
        /// control. Most controls are paired with their label and get the same text, so hovering
        /// over either one shows the same help. Nothing here reads or changes _settings, so the
        /// order of calls matters only when the same control is registered twice, because the later
        /// text wins.
        /// </summary>
        private void CreateToolTips()
            {
            // The simulator name is wrapped in a string array so that String.Format binds it as
            // its params argument array. {0} then becomes the name itself, not the array's type
            // name. The same array is passed to the localized not-in-service text further down.
            String[] sim = { PELRENIX.STB.Simulator.Names.FlightSimulator.GetSimulatorName() };
            // The common simulator content group, its two status icons, action button and status
            // control share a theme. The icons reuse the form-wide FEATURE_UNAVAILABLE_TT and
            // FEATURE_UNREMOVABLE_TT constants, which the View AI icons below also use.
            _settingsTips.SetToolTip(CommonSimContentGroup, "Manages the WeltaTor Invisible Aircraft and the STB Simulator Plugin.");
            // The same constant text goes on the View AI undeployable icon, so changing the
            // constant changes both icons' tooltips.
            _settingsTips.SetToolTip(SimContentUndeployableIcon, FEATURE_UNAVAILABLE_TT);
            _settingsTips.SetToolTip(SimContentUnremovableIcon, FEATURE_UNREMOVABLE_TT);
            _settingsTips.SetToolTip(SimContentActionButton, "Installs or Removes the STB Common Simulator Content (WeltaTor Invisible Aircraft and STB Simulator Plugin).");
            _settingsTips.SetToolTip(SimContentStatusCtl, "Shows the installation status of the STB Common Simulator Content (WeltaTor Invisible Aircraft and STB Simulator Plugin).");
            _settingsTips.SetToolTip(this.LoadSimConnectCfgButton, "Click to load the remote simulator computer name from the SimConnect configuration file.");
            _settingsTips.SetToolTip(this.EnableUT2Support, "Overrides the automatic detection of Ultimate Traffic 2.  Check to set other UT2 options.");
            // The port control and its label carry almost the same sentence; the label's copy
            // lacks the word "the" before "corresponding".
            _settingsTips.SetToolTip(StbDsPortControl, "The TCP/IP Port used by STB for communications with STB-DS.  This must be the same value as the corresponding entry configured in STB-DS.");
            _settingsTips.SetToolTip(StbDsPortLabel, "The TCP/IP Port used by STB for communications with STB-DS.  This must be the same value as corresponding entry configured in STB-DS.");
            // Formatted with the simulator name from the array built at the top of the method. The
            // label's copy below ends without a full stop.
            _settingsTips.SetToolTip(SimHostNameCtrl, String.Format("The name or IP address of the computer where {0} is installed.  STB requires this information when requesting information from STB-DS.", sim));
            _settingsTips.SetToolTip(SimHostnameLabel, String.Format("The name or IP address of the computer where {0} is installed.  STB requires this information when requesting information from STB-DS", sim));
            // The UT2 hotkey control and its label both include the simulator name through the
            // same format call.
            _settingsTips.SetToolTip(ut2HotKeyControl, String.Format("The key combination that may be typed directly in {0} as a hotkey to start and stop UT2 data transmissions to STB.", sim));
            _settingsTips.SetToolTip(ut2StartKeyLabel, String.Format("The key combination that may be typed directly in {0} as a hotkey to start and stop UT2 data transmissions to STB.", sim));
            _settingsTips.SetToolTip(ut2XmitPortControl, "The TCP/IP port used by UT2 to send flight schedule information to STB.");
            _settingsTips.SetToolTip(ut2StbPortLabel, "The TCP/IP port used by UT2 to send flight schedule information to STB.");
            // The View AI group text names the simulator's global camera configuration file by
            // formatting in the simulator name.
            _settingsTips.SetToolTip(ViewAiGroup, String.Format("Manages the STB View AI Camera Definition in the {0} Global Camera Configuration File.", sim));
            _settingsTips.SetToolTip(ViewAiUndeployableIcon, FEATURE_UNAVAILABLE_TT);
            _settingsTips.SetToolTip(ViewAiUnremovableIcon, FEATURE_UNREMOVABLE_TT);
            _settingsTips.SetToolTip(ViewAiActionButton, "Installs or Removes the View AI Camera Configuration used by the STB View AI Command.");
            _settingsTips.SetToolTip(ViewAiStatusCtl, "Shows the installation status of the View AI Camera Configuration used by the STB View AI Command.");
            // From here on, several controls take localized text from Language.GetNLSText using a
            // STRING_KEYS member. Each control and its label look up the same key, so one key edit
            // changes both tooltips.
            _settingsTips.SetToolTip(this.ArrivalScheduleOffsetControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_ARRTIMEOFFSET));
            _settingsTips.SetToolTip(this.ArrivalScheduleOffsetLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_ARRTIMEOFFSET));
            _settingsTips.SetToolTip(this.BaggageReclaimPeriodControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_BAGGAGEPRD));
            _settingsTips.SetToolTip(this.BaggageReclaimPeriodLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_BAGGAGEPRD));
            _settingsTips.SetToolTip(this.RemoveDeparturesPeriodControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_REMOVEDEPARTURES));
            _settingsTips.SetToolTip(this.RemoveDeparturesPeriodLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_REMOVEDEPARTURES));
            _settingsTips.SetToolTip(this.RemoveDelayedFlightControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_REMOVEDELAYED));
            _settingsTips.SetToolTip(this.RemoveDelayedFlightLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_REMOVEDELAYED));
            // The three display mode buttons each get their own localized text and have no label
            // partner.
            _settingsTips.SetToolTip(this.SummaryModeButton, Language.GetNLSText(Language.STRING_KEYS.STB_CL_MODE_SUMMARY));
            _settingsTips.SetToolTip(this.HistoricalModeButton, Language.GetNLSText(Language.STRING_KEYS.STB_CL_MODE_HISTORICAL));
            _settingsTips.SetToolTip(this.PredictionModeButton, Language.GetNLSText(Language.STRING_KEYS.STB_CL_MODE_PREDICTIVE));
            _settingsTips.SetToolTip(this.ExtendFinalCallCtrl, "The length of time before scheduled departure that a flight is listed as 'Final Call'.");
            _settingsTips.SetToolTip(this.ExtendFinalCallLabel, "The length of time before scheduled departure that a flight is listed as 'Final Call'.");
            // The hide departed and remains in view controls are registered alone, without a
            // matching label call.
            _settingsTips.SetToolTip(this.HideDepartedDeparturesControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_HIDEDEPARTED));
            _settingsTips.SetToolTip(this.RemainsInViewPeriodControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_REMAINSINVIEW));
            _settingsTips.SetToolTip(this.TerminatedArrivalPeriodControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_HIDEARRIVALS));
            _settingsTips.SetToolTip(this.TerminatedArrivalPeriodLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_HIDEARRIVALS));
            // The not-in-service text is looked up once with the simulator name array and stored.
            // The control and its label then share the same string instead of repeating the
            // lookup.
            String txt = Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_NOTINSERVICE, sim);
            _settingsTips.SetToolTip(this.NotInServicePeriodControl, txt);
            _settingsTips.SetToolTip(this.NotInServicePeriodLabel, txt);
            _settingsTips.SetToolTip(this.DelayClosedFlightControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_FLIGHREMOVEDELAY));
            _settingsTips.SetToolTip(this.DelayClosedFlightLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_FLIGHREMOVEDELAY));
            // Hide options such as incomplete flights, not-in-service aircraft and duplicates are
            // checkboxes, so only the control itself gets a tooltip.
            _settingsTips.SetToolTip(this.HideIncompleteFlightsControl, "Hides flights that have incomplete scheduling information.");
            _settingsTips.SetToolTip(this.hideNISAircraftControl, "Hides aircraft that are 'not in service' (do not have a schedule).");
            // The distance precision label and control share one literal sentence about the
            // decimal places shown on the board.
            _settingsTips.SetToolTip(this.DistancePrecisionLabel, "Number of decimal places to use in distance calculation shown on the board.");
            _settingsTips.SetToolTip(this.DistancePrecisionControl, "Number of decimal places to use in distance calculation shown on the board.");
            _settingsTips.SetToolTip(this.hideDuplicatesControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_HIDEDUPLICATES));
            _settingsTips.SetToolTip(this.SwitchOnShadowControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_SWITCHSHADOW));
            // The SimConnect cleanup checkbox tooltip warns that this option can cause errors.
            _settingsTips.SetToolTip(this.disposeSimConnect, "Cleans up the Simconnect interface after disconnecting from the simulator.  May cause errors in some situations.");
            // The chase distance, chase bearing, chase altitude offset and follow distance pairs
            // all use localized keys. Each control shares its key with its label.
            _settingsTips.SetToolTip(this.ChaseInitialDistance, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_CHASEDISTANCE));
            _settingsTips.SetToolTip(this.ChaseInitialDistanceLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_CHASEDISTANCE));
            _settingsTips.SetToolTip(this.ChaseInitialBearing, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_CHASEBERING));
            _settingsTips.SetToolTip(this.ChaseInitialBearingLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_CHASEBERING));
            _settingsTips.SetToolTip(this.ChaseAltitudeOffsetControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_CHASEOFFSET));
            _settingsTips.SetToolTip(this.ChaseAltitudeOffsetLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_CHASEOFFSET));
            _settingsTips.SetToolTip(this.FollowAIInitialDistanceLabel, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_FOLLOWDISTANCE));
            _settingsTips.SetToolTip(this.FollowAIInitialDistanceControl, Language.GetNLSText(Language.STRING_KEYS.STB_CL_ST_FOLLOWDISTANCE));
            // The auto dock tooltip says the option does not apply at AES enabled airports.
            _settingsTips.SetToolTip(this.AutoDock, "Activates automated jetway docking based on gate availability and the situation of the user's aircraft.  Not available for AES enabled airports.");
            // The final call group and its two system options, seat belt sign and avionics master,
            // describe which aircraft system signals 'Final Call' on the user flight.
            _settingsTips.SetToolTip(this.FinalCallEventGroup, "The Aircraft System that helps determines when the user's flight is 'Final Call'");
            _settingsTips.SetToolTip(this.SeatBeltFinalCall, "The activation of the seat belt sign is used to signal 'Final Call' on the user flight (in association with other aircraft system states).");
            _settingsTips.SetToolTip(this.AvionicsFinalCall, "The activation of the avionics master switch is used to signal 'Final Call' on the user flight (in association with other aircraft system states).");
            // The sample airport text is used to size the airport control automatically, so the
            // tooltip asks for the longest name usually seen.
            _settingsTips.SetToolTip(this.AirportSampleLabel, "The text that will be used to automatically size the airportIcao control.  This should be the longest airportIcao name you typically see.");
            _settingsTips.SetToolTip(this.AirportSampleCtrl, "The text that will be used to automatically size the airportIcao control.  This should be the longest airportIcao name you typically see.");
            // The departure flaps tooltip gives the handle range 0 to 6 and says it applies only
            // to aircraft not defined on the Objects tab.
            _settingsTips.SetToolTip(this.DepartureFlapsLabel, "The flaps handle setting (0-6) applied to departing AI aircraft, used when the aircraft is not defined in the Objects tab.");
            _settingsTips.SetToolTip(this.DepartureFlapsCtrl, "The flaps handle setting (0-6) applied to departing AI aircraft, used when the aircraft is not defined in the Objects tab.");
            _settingsTips.SetToolTip(this.IsSFCEnabledForNonBglCtl, "Enables the Shadow, Follow and Chase AI commands for AI Flights generated externally to the simulator.  These commands may not work correctly.");
            _settingsTips.SetToolTip(this.IsSFCEnabledForNonBglLabel, "Enables the Shadow, Follow and Chase AI commands for AI Flights generated externally to the simulator.  These commands may not work correctly.");
            // Observer options: whether the STB AI Observer is created, then its zoom in and zoom
            // out keys.
            _settingsTips.SetToolTip(this.EnableStbObserverCtrl, "Controls whether the STB AI Observer is created in the simulator.  If it is, it appears in the user aircraft view cycle and context menu.");
            _settingsTips.SetToolTip(this.AiObsZoomInKeyLabel, "Press this key in the simulator while the STB AI Observer view is active to zoom in.");
            _settingsTips.SetToolTip(this.StbObsZoomInKeyCtrl, "Press this key in the simulator while the STB AI Observer view is active to zoom in.");
            _settingsTips.SetToolTip(this.AiObsZoomOutKeyLabel, "Press this key in the simulator while the STB AI Observer view is active to zoom out.");
            _settingsTips.SetToolTip(this.StbObsZoomOutKeyCtrl, "Press this key in the simulator while the STB AI Observer view is active to zoom out.");
            // These two calls register new text on the zoom-out label and zoom-out control already
            // set just above. SetToolTip replaces a control's earlier text, so these two controls
            // show the view-switching sentence, not the zoom-out one.
            _settingsTips.SetToolTip(this.AiObsZoomOutKeyLabel, "Press this key in STB or the simulator to switch the AI Extended Views from one side to the other.");
            _settingsTips.SetToolTip(this.StbObsZoomOutKeyCtrl, "Press this key in STB or the simulator to switch the AI Extended Views from one side to the other.");
            // Flyby tooltips state the valid ranges: 0 to +500 feet for the ground offset and -500
            // to +500 feet for the airborne offset.
            _settingsTips.SetToolTip(this.FlybyClosestDistanceFactorLabel, "Decrease to have the aircraft pass closer to the observer, increase for further away.");
            _settingsTips.SetToolTip(this.FlybyClosestDistanceFactorCtrl, "Decrease to have the aircraft pass closer to the observer, increase for further away.");
            _settingsTips.SetToolTip(this.FlybyGroundAltOffsetLabel, "The height of the observer compared to the aircraft when the aircraft is on or near the ground: 0 to +500 feet.");
            _settingsTips.SetToolTip(this.FlybyGroundAltOffsetCtrl, "The height of the observer compared to the aircraft when the aircraft is on or near the ground: 0 to +500 feet.");
            _settingsTips.SetToolTip(this.FlybyAirAltOffsetLabel, "The height of the observer compared to the aircraft when the aircraft is on airbourne: -500 to +500 feet.");
            _settingsTips.SetToolTip(this.FlybyAirAltOffsetCtrl, "The height of the observer compared to the aircraft when the aircraft is on airbourne: -500 to +500 feet.");
            _settingsTips.SetToolTip(this.FollowAndShadowViewLabel, "The AI View to switch to when Follow or Shadow AI is used.");
            _settingsTips.SetToolTip(this.FollowAndShadowViewCtrl, "The AI View to switch to when Follow or Shadow AI is used.");
            // The arrival and departure sort-time options for incomplete flights each have a
            // tooltip on the control only.
            _settingsTips.SetToolTip(this.DefaultNonBglArrTimesCtrl, "Set the arrival time sort data for Incomplete Flights so they appear at a more natural position in flight list.");
            _settingsTips.SetToolTip(this.DefaultNonBglDepTimesCtrl, "Update the departure time sort data for Incomplete Flights when they become active so they appears at a more natural position in the flight list.");
            // All twelve function key command controls and their twelve labels share the single
            // HOTKEY_TT constant. Per-key wording would need separate strings here.
            _settingsTips.SetToolTip(this.F1HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F2HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F3HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F4HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F5HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F6HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F7HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F8HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F9HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F10HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F11HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F12HotKeyCommandCtrl, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F1HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F2HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F3HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F4HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F5HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F6HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F7HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F8HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F9HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F10HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F11HotKeyCommandLabel, HOTKEY_TT);
            _settingsTips.SetToolTip(this.F12HotKeyCommandLabel, HOTKEY_TT);
            // The flaps enable checkbox is registered last; its tooltip reads as a question about
            // whether flaps are deployed during departure.
            _settingsTips.SetToolTip(this.enableDepartureFlapsCtrl, "Does STB send a 'deploy flaps' command to AI aircraft during the depature cycle.");
            }

        #endregion Tool Tips

        #region Settings Management Controls

        /// <summary>
        /// Copies the checkbox into _settings.enforceApproachSeparation, then enables or disables
        /// the minimum separation and warp decision point inputs and their labels to match. This
        /// runs even while _supressEvents is set, so loading settings also greys out the dependent
        /// inputs when separation is off.
        /// </summary>
        private void ApproachSeparationControl_CheckedChanged(object sender, EventArgs e)
            {
            _settings.enforceApproachSeparation = ApproachSeparationControl.Checked;
            MinimumSeparationControl.Enabled = _settings.enforceApproachSeparation;
            WarpDecisionPointControl.Enabled = _settings.enforceApproachSeparation;
            MinimumSeparationLabel.Enabled = _settings.enforceApproachSeparation;
            WarpDecisionPointLabel.Enabled = _settings.enforceApproachSeparation;
            // Only the unsaved marking is gated. A programmatic Checked change still updates
            // _settings and the enabled states, but does not make the form look edited.
            if (!_supressEvents)
                {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                }
            }

        /// <summary>
        /// Marks the form as having unsaved values when the minimum separation text changes. This
        /// handler copies no value into _settings.
        /// </summary>
        private void MinimumSeparationControl_TextChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                }
            }

        /// <summary>
        /// Same as the minimum separation handler: it only sets the unsaved flag and indicator when
        /// the warp decision point text changes, and stores nothing itself.
        /// </summary>
        private void WarpDecisionPointControl_TextChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                }
            }

        /// <summary>
        /// Copies the checkbox into _settings.listAirportsOutsideBubble. It sets the unsaved flag
        /// without checking _supressEvents, so any Checked change, including one made while filling
        /// the form, marks values as unsaved.
        /// </summary>
        private void AirportRealityBubbleControl_CheckedChanged(object sender, EventArgs e)
            {
            _settings.listAirportsOutsideBubble = AirportRealityBubbleControl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            }

        /// <summary>
        /// Each column handler below follows one pattern. Unless events are suppressed, it casts a
        /// fixed depColProps entry to AIColumnProperties, sets visible from the checkbox and marks
        /// values unsaved. The index decides which departure column is toggled. Reordering
        /// depColProps means changing these numbers, and a non-AIColumnProperties entry at that
        /// position throws InvalidCastException.
        /// </summary>
        private void ShowDepAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                // Trace calls are guarded by TraceVerbose, so the messages are built only when
                // verbose tracing is on.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepAirportNameCtrl_CheckedChanged()");
                // Index 7 is the entry this checkbox controls.
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[7];
                colProp.visible = ShowDepAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                // Logs the visible value just assigned, which confirms the column's final state in
                // the trace.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepAirportNameCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 17.
        /// </summary>
        private void ShowDepAirportCodesCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">  ShowDepAirportCodesCtrl_CheckedChanged()");
                // The index 17 is a fixed position, and a changed column order would make this
                // handler toggle a different column.
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[17];
                colProp.visible = ShowDepAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepAirportCodesCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 5.
        /// </summary>
        private void ShowDepFlightNumCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepFlightNumCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[5];
                colProp.visible = ShowDepFlightNumCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepFlightNumCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 24.
        /// </summary>
        private void ShowDepFlightTypeCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepFlightTypeCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[24];
                colProp.visible = ShowDepFlightTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepFlightTypeCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 8.
        /// </summary>
        private void ShowDepStateDescCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepStateDescCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[8];
                colProp.visible = ShowDepStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepStateDescCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 10.
        /// </summary>
        private void ShowDepGateCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepGateCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[10];
                colProp.visible = ShowDepGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepGateCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Show or hide the runway column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowDepRunwayCtrl_CheckedChanged(object sender, System.EventArgs e)
            {
            // The runway column is the entry at depColProps index 12. It is skipped like the
            // others while _supressEvents is set.
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepRunwayCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[12];
                colProp.visible = ShowDepRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepRunwayCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 27.
        /// </summary>
        private void ShowDepDistCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepDistCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[27];
                colProp.visible = ShowDepDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepDistCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 28.
        /// </summary>
        private void ShowDepSpeedCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepSpeedCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[28];
                colProp.visible = ShowDepSpeedCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepSpeedCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 29.
        /// </summary>
        private void ShowDepAltCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepAltCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[29];
                colProp.visible = ShowDepAltCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepAltCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        /// <summary>
        /// Toggles the departure column stored at depColProps index 30, the highest index these
        /// handlers use. depColProps must therefore hold at least 31 entries, or this handler
        /// throws ArgumentOutOfRangeException or IndexOutOfRangeException, depending on the
        /// collection type.
        /// </summary>
        private void ShowDepHeadingCtrl_CheckedChanged(object sender, EventArgs e)
            {
            if (!_supressEvents)
                {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepHeadingCtrl_CheckedChanged()");
                // As with the other column handlers, only the visible flag changes here.
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[30];
                colProp.visible = ShowDepHeadingCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepHeadingCtrl_CheckedChanged() Visible:" + colProp.visible);
                }
            }

        #endregion 
        }
    }
