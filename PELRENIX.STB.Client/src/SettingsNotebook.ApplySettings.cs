/*
 * Fills every settings control from the shared StbSettings object and handles the edits that write
 * single values back into it. While ApplySettingsToForm runs, _supressEvents is set, so the
 * handlers that test it leave the settings alone; the caller's flags are put back when it
 * finishes. Most handlers store one value, set _settings.unSavedValues and show the unsaved
 * indicator. Text boxes only mark the change and leave parsing to ValidateAndStoreValues. Colour,
 * font and deployment buttons open a dialogue or a helper and apply its result only when one is
 * confirmed or returned. Package, observer and reset changes also flag a mandatory reconnect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// The handlers the designer parts wire and no other part defines, the transfer of the
    /// settings into the controls, and the prediction controls' state.
    /// </summary>
    public sealed partial class SettingsNotebook : Form
    {
        #region Settings to form

        /// <summary>
        /// Shows _settings in every control. Events are suppressed meanwhile, so filling the
        /// controls marks nothing unsaved and flags no reconnect. SummaryModeButton_CheckedChanged
        /// flags unsaved values even while events are suppressed, so the flag is put back at the end.
        /// Text values shown in minutes are stored in seconds, the reverse of ValidateAndStoreValues.
        /// </summary>
        public void ApplySettingsToForm()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SettingsNotebook.ApplySettingsToForm");
            // The caller's suppression flag is kept, so a call made while suppression is already
            // on leaves it on when this method returns.
            bool supressEvents = _supressEvents;
            // Taken before any control changes, because a handler that flags changes despite
            // suppression would otherwise leave the board marked unsaved after a plain fill.
            bool unSavedValues = _settings.unSavedValues;
            // From here the guarded handlers return at once, so setting Checked, Text or
            // SelectedItem below stores nothing back and flags no reconnect.
            _supressEvents = true;

            // Data Interpretation
            NotInServicePeriodControl.Text = (_settings.notInServicePeriod / 60).ToString();
            // Seconds become minutes for display, so a stored 900 shows as 15; the same division
            // by 60 applies to each period on these lines.
            RemoveDelayedFlightControl.Text = (_settings.delayedFlightPeriod / 60).ToString();
            BaggageReclaimPeriodControl.Text = (_settings.baggageReclaimPeriod / 60).ToString();
            RemoveDeparturesPeriodControl.Text = (_settings.removeDeparturesPeriod / 60).ToString();
            RemainsInViewPeriodControl.Text = (_settings.remainsInViewPeriod / 60).ToString();
            TerminatedArrivalPeriodControl.Text = (_settings.terminatedFlightPeriod / 60).ToString();
            // Unlike its neighbours, this value is already held in minutes, so it is shown without
            // division.
            ArrivalScheduleOffsetControl.Text = _settings.arrivalOffsetMinutes.ToString();
            DelayClosedFlightControl.Text = (_settings.closedFlightPeriod / 60).ToString();
            ExtendFinalCallCtrl.Text = (_settings.finalCallExtendedPeriod / 60).ToString();
            // Shown as the stored number; like the other text fields, it is read back only when
            // the values are validated and stored.
            DistancePrecisionControl.Text = _settings.distancePrecision.ToString();
            // These six check boxes take their stored booleans directly, with no conversion.
            HideIncompleteFlightsControl.Checked = _settings.hideIncomplete;
            hideNISAircraftControl.Checked = _settings.hideNotInService;
            hideDuplicatesControl.Checked = _settings.hideDuplicates;
            HideDepartedDeparturesControl.Checked = _settings.hideDepartedDepartures;
            DefaultNonBglArrTimesCtrl.Checked = _settings.defaultNonBglArrTime;
            DefaultNonBglDepTimesCtrl.Checked = _settings.defaultNonBglDepTime;
            // Each radio button is set from its own equality test, so a stored value matching
            // neither LOCAL nor ZULU would leave both unchecked.
            LocalTimeBtn.Checked = _settings.simTimePresentation == StbSettings.TIME_PRESENTATION.LOCAL;
            ZuluTimeBtn.Checked = _settings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU;
            // Each of the three mode buttons compares against a different mode, so at most one of
            // them ends up checked.
            SummaryModeButton.Checked = _settings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY;
            HistoricalModeButton.Checked = _settings.displayMode == StbSettings.DISPLAY_MODE.HISTORY;
            PredictionModeButton.Checked = _settings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS;
            // The prediction period and the slider options are enabled only when the stored mode
            // is PREDICTIONS, and are disabled for SUMMARY and HISTORY.
            SetPredictionControlsState(_settings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS);
            // Called with true for HISTORY and PREDICTIONS and with false for SUMMARY.
            SetTerminatedVisibility(_settings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY);
            // The period is held in seconds and offered in hours.
            PredictionPeriodControl.Text = (_settings.predictionPeriod / 3600).ToString();
            // The slider choices are filled even when the controls were just disabled, so a later
            // switch to PREDICTIONS shows the stored values.
            HonourIfrSliders.Checked = _settings.honourIfrSliders;
            HonourVfrSliders.Checked = _settings.honourVfrSliders;

            // Commands
            F1HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f1HotKeyCommand);
            // Each function key box is given the display name of its stored command; the F-key
            // handlers turn the box text back into the enum with UiCommandNames.toEnum.
            F2HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f2HotKeyCommand);
            F3HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f3HotKeyCommand);
            F4HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f4HotKeyCommand);
            F5HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f5HotKeyCommand);
            F6HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f6HotKeyCommand);
            F7HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f7HotKeyCommand);
            F8HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f8HotKeyCommand);
            F9HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f9HotKeyCommand);
            F10HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f10HotKeyCommand);
            F11HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f11HotKeyCommand);
            F12HotKeyCommandCtrl.SelectedItem = UiCommandNames.toString(_settings.f12HotKeyCommand);
            // The shadow, follow and chase option for non-BGL traffic is a plain boolean copy.
            IsSFCEnabledForNonBglCtl.Checked = _settings.isShadowFollowChaseEnabledForNonBGL;
            enableDepartureFlapsCtrl.Checked = _settings.isDepartureFlapsEnabled;
            // The default flap handle is shown as text and is parsed back only at validation, not
            // on each keystroke.
            DepartureFlapsCtrl.Text = _settings.defaultFlapsHandle.ToString();
            disposeSimConnect.Checked = _settings.disposeSimConnect;
            AutoDock.Checked = _settings.autoDock;
            // The final call event has two radio buttons; the avionics switch and the seat belt
            // switch values each check one of them.
            AvionicsFinalCall.Checked = _settings.finalCallEvent == UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH;
            SeatBeltFinalCall.Checked = _settings.finalCallEvent == UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH;
            // The follow distance and the three chase values are shown as numbers in text boxes
            // and are parsed only at validation.
            FollowAIInitialDistanceControl.Text = _settings.followAiDistance.ToString();
            UseSTBServerDeleteAIControl.Checked = _settings.useSTBServerForDeleteAI;
            ChaseInitialDistance.Text = _settings.chaseInitialDistance.ToString();
            ChaseInitialBearing.Text = _settings.chaseInitialBearing.ToString();
            ChaseAltitudeOffsetControl.Text = _settings.chaseAltitudeOffset.ToString();

            // Logos
            aigLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.AIG;
            // Eight package buttons, each compared with a different AI_PACKAGE value; the matching
            // one is checked and the rest are cleared.
            myTrafficXLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.MY_TRAFFIC_X;
            trafficXLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.TRAFFIC_X;
            trafficGlobalLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.JF_TRAFFIC_GLOBAL;
            orbxLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.ORBX_FTX;
            ut2AiLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.UT2;
            universalAiLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.UNIVERSAL;
            noAiLogosCtrl.Checked = _settings.aiPackage == StbSettings.AI_PACKAGE.NONE;
            // The logo sizes are shown as text, width before height for airline and airport logos
            // alike.
            AirlineLogoWidthControl.Text = _settings.airlineLogoWidth.ToString();
            AirlineLogoHeightControl.Text = _settings.airlineLogoHeight.ToString();
            AirportLogoWidthControl.Text = _settings.airportLogoWidth.ToString();
            AirportLogoHeightControl.Text = _settings.airportLogoHeight.ToString();
            // The user logo path is shown exactly as stored.
            UserLogosPathControl.Text = _settings.userLogoPath;

            // Colours
            BoardBackColourSample.BackColor = _settings.boardBackColour;
            // Each colour sample's BackColor shows the stored colour; the colour buttons and the
            // samples' Click handlers open the picker preset to that same setting.
            BoardHeadingColourSample.BackColor = _settings.boardHeadingColour;
            ColumnHeadingColourSample.BackColor = _settings.columnHeadingColour;
            FlightsHeadingBackColorSample.BackColor = _settings.flightHeadingBackColour;
            ControlsBackColourSample.BackColor = _settings.controlsBackColour;
            Row1BackColourSample.BackColor = _settings.row1BackColour;
            Row2BackColourSample.BackColor = _settings.row2BackColour;
            RowTextColourSample.BackColor = _settings.rowTextColour;
            // The alternate column colour sample is filled even when the feature is off, so
            // turning it on shows the stored colour.
            CAC_Colour.BackColor = _settings.alternateColumnColour;
            // The alternate colour column choice maps STATES to the Remark button, FLIGHT_NUMBER
            // to Code and TIMES to Schedule; OFF and AIRPORTS map to buttons of the same names.
            CAC_Off.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.OFF;
            CAC_Airport.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.AIRPORTS;
            CAC_Remark.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.STATES;
            CAC_Code.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.FLIGHT_NUMBER;
            CAC_Schedule.Checked = _settings.alternateColourColumn == StbSettings.ALTERNATE_COLOUR_COLUMN.TIMES;
            // The alternate colour controls are enabled for every choice except OFF.
            SetCacControlState(_settings.alternateColourColumn != StbSettings.ALTERNATE_COLOUR_COLUMN.OFF);
            // This must be set before the ApplyTextColour calls below, because they read
            // CC_EnableControl.Checked to decide whether each fill button is enabled.
            CC_EnableControl.Checked = _settings.enableContextColours;
            // Runs after the enable box is set, so the context colour controls follow the value
            // just shown.
            SetContextColourControlsState();
            // Each context state passes its fore, fill and transparent-fill values to its own
            // sample, check box and fill button; the five calls differ only in which state and
            // which controls they use.
            ApplyTextColour(_settings.boardingTextColours, CC_BoardingSample, CC_BoardingTFill, CC_BoardingFillButton);
            ApplyTextColour(_settings.departedTextColours, CC_DepartedSample, CC_DepartedTFill, CC_DepartedFillButton);
            ApplyTextColour(_settings.arrivedTextColours, CC_ArrivedSample, CC_ArrivedTFill, CC_ArrivedFillButton);
            ApplyTextColour(_settings.delayedTextColours, CC_DelayedSample, CC_DelayedTFill, CC_DelayedFillButton);
            ApplyTextColour(_settings.cancelledTextColours, CC_CancelledSample, CC_CancelledTFill, CC_CancelledFillButton);

            // Columns
            ShowAllAircraftRegCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID]).visible;
            // In the all-aircraft list each check box shows the visible flag of the allColProps
            // entry at the index given by its AI_DATA_TABLE_COLUMNS value, cast to
            // AIColumnProperties.
            ShowAllAircraftTitleCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE]).visible;
            ShowAllAircraftTypeCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]).visible;
            ShowAllAirlineNameCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME]).visible;
            ShowAllAltCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ALTITUDE]).visible;
            // The all-aircraft list carries both arrival and departure airport, distance, gate,
            // runway and state columns, each with its own box.
            ShowAllArrAirportCodesCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]).visible;
            ShowAllArrAirportNameCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]).visible;
            ShowAllArrDistCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]).visible;
            ShowAllArrGateCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING]).visible;
            ShowAllArrRunwayCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY]).visible;
            ShowAllArrStateDescCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION]).visible;
            ShowAllCallSignCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]).visible;
            ShowAllDepAirportCodesCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]).visible;
            ShowAllDepAirportNameCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION]).visible;
            ShowAllDepDistCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE]).visible;
            ShowAllDepGateCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING]).visible;
            ShowAllDepRunwayCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY]).visible;
            ShowAllDepStateDescCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION]).visible;
            ShowAllFlightNumCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]).visible;
            ShowAllFlightTypeCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE]).visible;
            ShowAllFsIdCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]).visible;
            ShowAllFsStateCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE]).visible;
            ShowAllHeadingCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.HEADING]).visible;
            ShowAllLogoCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO]).visible;
            ShowAllSpeedCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.SPEED]).visible;
            ShowAllUserDistCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE]).visible;
            ShowAllUt2IdCtrl.Checked = ((AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.UT2_DB_ID]).visible;
            // The arrivals list, arrColProps, starts here; it holds one distance
            // (ARRIVAL_DISTANCE), one gate (ARRIVAL_PARKING), one runway and one state
            // description.
            ShowArrAircraftRegCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID]).visible;
            ShowArrAircraftTitleCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE]).visible;
            ShowArrAircraftTypeCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]).visible;
            ShowArrAirlineNameCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME]).visible;
            // On the arrivals list the airport code and name boxes read the DEPARTURE_AIRPORT_ICAO
            // and DEPARTURE_AIRPORT_DESCRIPTION entries, and the matching change handlers write
            // those same entries.
            ShowArrAirportCodesCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]).visible;
            ShowArrAirportNameCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION]).visible;
            ShowArrAltCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ALTITUDE]).visible;
            ShowArrCallSignCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]).visible;
            ShowArrDistCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]).visible;
            ShowArrFlightNumCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]).visible;
            ShowArrFlightTypeCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE]).visible;
            ShowArrFsIdCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]).visible;
            ShowArrFsStateCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE]).visible;
            ShowArrGateCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING]).visible;
            ShowArrHeadingCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.HEADING]).visible;
            ShowArrLogoCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO]).visible;
            ShowArrRunwayCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY]).visible;
            ShowArrSpeedCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.SPEED]).visible;
            ShowArrStateDescCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION]).visible;
            ShowArrUserDistCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE]).visible;
            ShowArrUt2IdCtrl.Checked = ((AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.UT2_DB_ID]).visible;
            // The departures list, depColProps, starts here and uses the same layout of boxes as
            // the arrivals list.
            ShowDepAircraftRegCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID]).visible;
            ShowDepAircraftTitleCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE]).visible;
            ShowDepAircraftTypeCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]).visible;
            ShowDepAirlineNameCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME]).visible;
            // On the departures list the airport code and name boxes read the ARRIVAL_AIRPORT
            // entries, mirroring the arrivals list.
            ShowDepAirportCodesCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]).visible;
            ShowDepAirportNameCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]).visible;
            ShowDepAltCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ALTITUDE]).visible;
            ShowDepCallSignCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]).visible;
            // Distance, gate, runway and state description on the departures list use the
            // DEPARTURE_ columns.
            ShowDepDistCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE]).visible;
            ShowDepFlightNumCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]).visible;
            ShowDepFlightTypeCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE]).visible;
            ShowDepFsIdCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]).visible;
            ShowDepFsStateCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE]).visible;
            ShowDepGateCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING]).visible;
            ShowDepHeadingCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.HEADING]).visible;
            ShowDepLogoCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO]).visible;
            ShowDepRunwayCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY]).visible;
            ShowDepSpeedCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.SPEED]).visible;
            ShowDepStateDescCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION]).visible;
            ShowDepUserDistCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE]).visible;
            ShowDepUt2IdCtrl.Checked = ((AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.UT2_DB_ID]).visible;

            // Board Control
            AutoFollowAirportControl.Checked = _settings.autoFollowAirport;
            // Whether airports outside the reality bubble are listed is a plain boolean copy.
            AirportRealityBubbleControl.Checked = _settings.listAirportsOutsideBubble;
            ShowTodaysDataOnly.Checked = _settings.showTodaysDataOnly;
            // The movement threshold is shown as a number in a text box.
            AirportMovementThresholdControl.Text = _settings.airportMovementThreshold.ToString();
            ApproachSeparationControl.Checked = _settings.enforceApproachSeparation;
            // The minimum separation and the warp decision point are shown as text and parsed at
            // validation; the separation check box above only turns the rule on or off.
            MinimumSeparationControl.Text = _settings.minimumSeparation.ToString();
            WarpDecisionPointControl.Text = _settings.warpDecisionPoint.ToString();
            RecoverTaxiInKillControl.Checked = _settings.recoverTaxiInKill;
            RecoverStuckAircraftControl.Checked = _settings.recoverStuckAircraft;
            // The window and board behaviour flags from here down to auto layout are direct
            // boolean copies.
            AlwaysOnTopControl.Checked = _settings.alwaysOnTopValue;
            ScrollBarsControl.Checked = _settings.areScrollBarsEnabled;
            FoldToUpperControl.Checked = _settings.foldToUpperCase;
            AutoConnectControl.Checked = _settings.autoConnect;
            AutoLayoutCtrl.Checked = _settings.autoLayout;
            // The slider works in percent of opacity.
            TransparencySlider.Value = (int)Math.Round(_settings.transparency * 100);
            // The items are rebuilt from languagesSupported before the selection is set, so the
            // stored language can be found among them; clearing first keeps a second fill from
            // adding duplicate entries.
            LanguageControl.Items.Clear();
            LanguageControl.Items.AddRange(_settings.languagesSupported);
            LanguageControl.SelectedItem = _settings.language;
            // The four key fields are shown as stored strings.
            FSPreviousKeyControl.Text = _settings.fsPreviousKey;
            FSNextKeyControl.Text = _settings.fsNextKey;
            FSArrivalsKeyControl.Text = _settings.fsArrivalsKey;
            FSDeparturesKeyControl.Text = _settings.fsDeparturesKey;

            // Fonts
            RowTextFontControl.Text = FontToString(_settings.rowTextFont);
            // FontToString turns each stored font into the text shown; the font buttons are passed
            // the same text box together with the current font.
            ColumnHeadingFontControl.Text = FontToString(_settings.columnHeadingFont);
            BoardHeadingFontControl.Text = FontToString(_settings.boardHeadingFont);
            RadioAndIndicatorsFontControl.Text = FontToString(_settings.rbiFont);
            FSDateFontCtrl.Text = FontToString(_settings.fsDateFont);
            FSTimeFontCtrl.Text = FontToString(_settings.fsTimeFont);
            AirportFontControl.Text = FontToString(_settings.airportSelectionFont);
            MsgBoxFontCtrl.Text = FontToString(_settings.msgBoxFont);
            // The airport sample text is shown as stored; its change handler writes it back on
            // every keystroke.
            AirportSampleCtrl.Text = _settings.airportSample;

            // AI Views
            SwitchOnShadowControl.Checked = _settings.switchViewForShadow;
            // The camera is selected by its stored name.
            FollowAndShadowViewCtrl.SelectedItem = _settings.followAndShadowCameraEx;
            // The observer enable box and its three key strings are copied directly.
            EnableStbObserverCtrl.Checked = _settings.enableAIObserver;
            StbObsZoomInKeyCtrl.Text = _settings.stbObsZoomInKey;
            StbObsZoomOutKeyCtrl.Text = _settings.stbObsZoomOutKey;
            StbObsToggleKeyCtrl.Text = _settings.stbObsToggleSideKey;
            // The stored fly-by values are converted to decimal because that is the type of the
            // Value property on these controls.
            FlybyClosestDistanceFactorCtrl.Value = (decimal)_settings.flybyClosestDistanceFactor;
            FlybyGroundAltOffsetCtrl.Value = (decimal)_settings.flybyGroundAltitudeOffset;
            FlybyAirAltOffsetCtrl.Value = (decimal)_settings.flybyAirbourneAltitudeOffset;

            // Deployment
            EnableUT2Support.Checked = _settings.ut2Enabled;
            // The UT2 hot key comes from the _ut2 object, not from _settings.
            ut2HotKeyControl.Text = _ut2.GetHotKey();
            // The transmission port, host name and data server port come from _stbExeConfig rather
            // than from StbSettings.
            ut2XmitPortControl.Text = _stbExeConfig.ut2TransmissionPort.ToString();
            SimHostNameCtrl.Text = _stbExeConfig.StbDataServerHost;
            StbDsPortControl.Text = _stbExeConfig.StbDataServerPort.ToString();
            // The deployment widgets are recomputed on each fill, after the values above are in
            // place.
            SetSimContentWidgetsState();
            SetViewAiWidgetsState();
            // The UT2 control states are updated only when the client configuration reports UT2
            // support.
            if (ClientConfigFile.Instance.isUt2Supported)
                SetUt2ControlState();

            // Restores the value taken at the start, so edits made before this call stay marked
            // unsaved and a plain fill adds no mark of its own.
            _settings.unSavedValues = unSavedValues;
            // The indicator follows the restored flag rather than the last handler that ran.
            SetUnSavedValuesVisibility(_settings.unSavedValues);
            // The earlier value is put back instead of false, so a caller that had suppression on
            // keeps it.
            _supressEvents = supressEvents;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SettingsNotebook.ApplySettingsToForm");
        }

        /// <summary>
        /// Shows one context colour in its sample; a transparent fill shows the first-row
        /// background and disables the fill button, as the TFill handlers do.
        /// </summary>
        private void ApplyTextColour(StbSettings.TextColour colours, TextBox sample, CheckBox transparentFill, Button fillButton)
        {
            // The text colour is always the stored fore colour.
            sample.ForeColor = colours.fore;
            // With a transparent fill the sample borrows the first-row background, so a white row1
            // gives a white sample whatever fill is stored; the stored fill is kept for when the
            // box is cleared.
            sample.BackColor = colours.transparentFill ? _settings.row1BackColour : colours.fill;
            transparentFill.Checked = colours.transparentFill;
            // The fill button is enabled only when context colours are on and the fill is opaque.
            fillButton.Enabled = CC_EnableControl.Checked && !colours.transparentFill;
        }

        /// <summary>
        /// The prediction period and the traffic slider choices apply only in the prediction
        /// display mode.
        /// </summary>
        private void SetPredictionControlsState(bool enabled)
        {
            // The label is switched with its control, so a disabled period looks disabled as a
            // whole.
            PredictionPeriodLabel.Enabled = enabled;
            PredictionPeriodControl.Enabled = enabled;
            HonourIfrSliders.Enabled = enabled;
            HonourVfrSliders.Enabled = enabled;
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Each column check box handler below follows one pattern: it does nothing while the form
        /// is being filled; otherwise it sets one visible flag in allColProps, arrColProps or
        /// depColProps and then marks and shows the settings as unsaved. This one covers the
        /// all-aircraft ATC_ID column.
        /// </summary>
        private void ShowAllAircraftRegCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // Without this test, filling the form would rewrite every column flag and mark the
            // settings unsaved.
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllAircraftRegCtrl_CheckedChanged()");
                // The enum value is used as the list index, so the entries must be in
                // AI_DATA_TABLE_COLUMNS order.
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID];
                colProp.visible = ShowAllAircraftRegCtrl.Checked;
                // The flag is set on every change, including one back to the saved value, so
                // toggling twice still leaves the settings marked unsaved.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                // The exit trace reads the value back from colProp, showing what was stored.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllAircraftRegCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft AIRCRAFT_TITLE column, same pattern as the handler above.
        /// </summary>
        private void ShowAllAircraftTitleCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllAircraftTitleCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
                colProp.visible = ShowAllAircraftTitleCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllAircraftTitleCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft AIRCRAFT_TYPE column; the box's Checked value becomes the visible flag.
        /// </summary>
        private void ShowAllAircraftTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllAircraftTypeCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
                colProp.visible = ShowAllAircraftTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllAircraftTypeCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft PUBLIC_AIRLINE_NAME column, written from the airline name box.
        /// </summary>
        private void ShowAllAirlineNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllAirlineNameCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
                colProp.visible = ShowAllAirlineNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllAirlineNameCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft ALTITUDE column.
        /// </summary>
        private void ShowAllAltCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllAltCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ALTITUDE];
                colProp.visible = ShowAllAltCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllAltCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// In the all-aircraft list the arrival airport code box writes ARRIVAL_AIRPORT_ICAO
        /// directly, unlike the arrivals list's code box.
        /// </summary>
        private void ShowAllArrAirportCodesCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllArrAirportCodesCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                colProp.visible = ShowAllArrAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllArrAirportCodesCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft ARRIVAL_AIRPORT_DESCRIPTION column, from the arrival airport name box.
        /// </summary>
        private void ShowAllArrAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllArrAirportNameCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION];
                colProp.visible = ShowAllArrAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllArrAirportNameCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft ARRIVAL_DISTANCE column.
        /// </summary>
        private void ShowAllArrDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllArrDistCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];
                colProp.visible = ShowAllArrDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllArrDistCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// The all-aircraft arrival gate box writes the ARRIVAL_PARKING column.
        /// </summary>
        private void ShowAllArrGateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllArrGateCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
                colProp.visible = ShowAllArrGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllArrGateCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft ARRIVAL_RUNWAY column.
        /// </summary>
        private void ShowAllArrRunwayCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllArrRunwayCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY];
                colProp.visible = ShowAllArrRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllArrRunwayCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft ARRIVAL_STATE_DESCRIPTION column.
        /// </summary>
        private void ShowAllArrStateDescCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllArrStateDescCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                colProp.visible = ShowAllArrStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllArrStateDescCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// The call sign box writes the ATC_AIRLINE_NAME column, while the registration box writes
        /// ATC_ID.
        /// </summary>
        private void ShowAllCallSignCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllCallSignCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
                colProp.visible = ShowAllCallSignCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllCallSignCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft DEPARTURE_AIRPORT_ICAO column, from the departure airport code box.
        /// </summary>
        private void ShowAllDepAirportCodesCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllDepAirportCodesCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                colProp.visible = ShowAllDepAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllDepAirportCodesCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft DEPARTURE_AIRPORT_DESCRIPTION column.
        /// </summary>
        private void ShowAllDepAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllDepAirportNameCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION];
                colProp.visible = ShowAllDepAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllDepAirportNameCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft DEPARTURE_DISTANCE column.
        /// </summary>
        private void ShowAllDepDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllDepDistCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE];
                colProp.visible = ShowAllDepDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllDepDistCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// The all-aircraft departure gate box writes the DEPARTURE_PARKING column.
        /// </summary>
        private void ShowAllDepGateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllDepGateCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];
                colProp.visible = ShowAllDepGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllDepGateCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft DEPARTURE_RUNWAY column.
        /// </summary>
        private void ShowAllDepRunwayCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllDepRunwayCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];
                colProp.visible = ShowAllDepRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllDepRunwayCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft DEPARTURE_STATE_DESCRIPTION column.
        /// </summary>
        private void ShowAllDepStateDescCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllDepStateDescCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
                colProp.visible = ShowAllDepStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllDepStateDescCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft TB_FLIGHT_NUMBER column, from the flight number box.
        /// </summary>
        private void ShowAllFlightNumCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllFlightNumCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
                colProp.visible = ShowAllFlightNumCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllFlightNumCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft NLS_FLIGHT_TYPE column.
        /// </summary>
        private void ShowAllFlightTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllFlightTypeCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE];
                colProp.visible = ShowAllFlightTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllFlightTypeCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft FS_OBJECT_ID column, from the FS id box.
        /// </summary>
        private void ShowAllFsIdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllFsIdCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                colProp.visible = ShowAllFsIdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllFsIdCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft NLS_FS_STATE column.
        /// </summary>
        private void ShowAllFsStateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllFsStateCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];
                colProp.visible = ShowAllFsStateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllFsStateCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft HEADING column.
        /// </summary>
        private void ShowAllHeadingCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllHeadingCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.HEADING];
                colProp.visible = ShowAllHeadingCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllHeadingCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft AIRLINE_LOGO column, from the logo box.
        /// </summary>
        private void ShowAllLogoCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllLogoCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO];
                colProp.visible = ShowAllLogoCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllLogoCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft SPEED column.
        /// </summary>
        private void ShowAllSpeedCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllSpeedCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.SPEED];
                colProp.visible = ShowAllSpeedCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllSpeedCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft USER_AI_DISTANCE column, from the user distance box.
        /// </summary>
        private void ShowAllUserDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllUserDistCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE];
                colProp.visible = ShowAllUserDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllUserDistCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// All-aircraft UT2_DB_ID column, the last entry of that list handled here.
        /// </summary>
        private void ShowAllUt2IdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllUt2IdCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.allColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.UT2_DB_ID];
                colProp.visible = ShowAllUt2IdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllUt2IdCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// From here the handlers write arrColProps, the arrivals list; this one writes its ATC_ID
        /// column.
        /// </summary>
        private void ShowArrAircraftRegCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrAircraftRegCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID];
                colProp.visible = ShowArrAircraftRegCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrAircraftRegCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals AIRCRAFT_TITLE column.
        /// </summary>
        private void ShowArrAircraftTitleCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrAircraftTitleCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
                colProp.visible = ShowArrAircraftTitleCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrAircraftTitleCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals AIRCRAFT_TYPE column.
        /// </summary>
        private void ShowArrAircraftTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrAircraftTypeCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
                colProp.visible = ShowArrAircraftTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrAircraftTypeCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals PUBLIC_AIRLINE_NAME column.
        /// </summary>
        private void ShowArrAirlineNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrAirlineNameCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
                colProp.visible = ShowArrAirlineNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrAirlineNameCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// The arrivals airport code box writes DEPARTURE_AIRPORT_ICAO, the same entry
        /// ApplySettingsToForm reads for it.
        /// </summary>
        private void ShowArrAirportCodesCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrAirportCodesCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                colProp.visible = ShowArrAirportCodesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrAirportCodesCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// The arrivals airport name box writes DEPARTURE_AIRPORT_DESCRIPTION, matching the fill.
        /// </summary>
        private void ShowArrAirportNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrAirportNameCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION];
                colProp.visible = ShowArrAirportNameCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrAirportNameCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals ALTITUDE column.
        /// </summary>
        private void ShowArrAltCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrAltCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ALTITUDE];
                colProp.visible = ShowArrAltCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrAltCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals ATC_AIRLINE_NAME column, from the call sign box.
        /// </summary>
        private void ShowArrCallSignCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrCallSignCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
                colProp.visible = ShowArrCallSignCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrCallSignCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals ARRIVAL_DISTANCE column, the list's only distance entry.
        /// </summary>
        private void ShowArrDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrDistCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];
                colProp.visible = ShowArrDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrDistCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// The handler's name ends in Ctl while the box it reads is ShowArrFlightNumCtrl; it writes
        /// the arrivals TB_FLIGHT_NUMBER column.
        /// </summary>
        private void ShowArrFlightNumCtl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrFlightNumCtl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
                colProp.visible = ShowArrFlightNumCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrFlightNumCtl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals NLS_FLIGHT_TYPE column.
        /// </summary>
        private void ShowArrFlightTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrFlightTypeCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE];
                colProp.visible = ShowArrFlightTypeCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrFlightTypeCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals FS_OBJECT_ID column.
        /// </summary>
        private void ShowArrFsIdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrFsIdCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                colProp.visible = ShowArrFsIdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrFsIdCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals NLS_FS_STATE column.
        /// </summary>
        private void ShowArrFsStateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrFsStateCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];
                colProp.visible = ShowArrFsStateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrFsStateCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// The arrivals gate box writes ARRIVAL_PARKING.
        /// </summary>
        private void ShowArrGateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrGateCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
                colProp.visible = ShowArrGateCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrGateCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals HEADING column.
        /// </summary>
        private void ShowArrHeadingCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrHeadingCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.HEADING];
                colProp.visible = ShowArrHeadingCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrHeadingCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals AIRLINE_LOGO column.
        /// </summary>
        private void ShowArrLogoCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrLogoCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO];
                colProp.visible = ShowArrLogoCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrLogoCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals ARRIVAL_RUNWAY column.
        /// </summary>
        private void ShowArrRunwayCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrRunwayCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY];
                colProp.visible = ShowArrRunwayCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrRunwayCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals SPEED column.
        /// </summary>
        private void ShowArrSpeedCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrSpeedCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.SPEED];
                colProp.visible = ShowArrSpeedCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrSpeedCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals ARRIVAL_STATE_DESCRIPTION column.
        /// </summary>
        private void ShowArrStateDescCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrStateDescCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                colProp.visible = ShowArrStateDescCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrStateDescCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals USER_AI_DISTANCE column.
        /// </summary>
        private void ShowArrUserDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrUserDistCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE];
                colProp.visible = ShowArrUserDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrUserDistCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Arrivals UT2_DB_ID column.
        /// </summary>
        private void ShowArrUt2IdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowArrUt2IdCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.arrColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.UT2_DB_ID];
                colProp.visible = ShowArrUt2IdCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowArrUt2IdCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        /// <summary>
        /// Writes depColProps, the departures list, at USER_AI_DISTANCE, with the same guard and
        /// unsaved marking as the other column handlers.
        /// </summary>
        private void ShowDepUserDistCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowDepUserDistCtrl_CheckedChanged()");
                AIColumnProperties colProp = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE];
                colProp.visible = ShowDepUserDistCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowDepUserDistCtrl_CheckedChanged() Visible:" + colProp.visible);
            }
        }

        private void flybyViewHotKeyCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Wired to the F1 command box.
            if (!_supressEvents)
            {
                // UiCommandNames.toEnum turns the display text back into the command, the
                // counterpart of the toString used when the form is filled.
                _settings.f1HotKeyCommand = UiCommandNames.toEnum(this.F1HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Stores the F2 command the same way; _settings changes at once and is marked unsaved.
        /// </summary>
        private void F2HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f2HotKeyCommand = UiCommandNames.toEnum(this.F2HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F3 command, converted from the box text.
        /// </summary>
        private void F3HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f3HotKeyCommand = UiCommandNames.toEnum(this.F3HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F4 command, converted from the box text.
        /// </summary>
        private void F4HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f4HotKeyCommand = UiCommandNames.toEnum(this.F4HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F5 command, converted from the box text.
        /// </summary>
        private void F5HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f5HotKeyCommand = UiCommandNames.toEnum(this.F5HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F6 command, converted from the box text.
        /// </summary>
        private void F6HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f6HotKeyCommand = UiCommandNames.toEnum(this.F6HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F7 command, converted from the box text.
        /// </summary>
        private void F7HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f7HotKeyCommand = UiCommandNames.toEnum(this.F7HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F8 command, converted from the box text.
        /// </summary>
        private void F8HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f8HotKeyCommand = UiCommandNames.toEnum(this.F8HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F9 command, converted from the box text.
        /// </summary>
        private void F9HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f9HotKeyCommand = UiCommandNames.toEnum(this.F9HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// F10 command, converted from the box text.
        /// </summary>
        private void F10HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f10HotKeyCommand = UiCommandNames.toEnum(this.F10HotKeyCommandCtrl.Text);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Selecting My Traffic X stores MY_TRAFFIC_X, shows the unsaved indicator and marks a
        /// reconnect as mandatory.
        /// </summary>
        private void myTrafficXLogoCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Only the newly checked radio button records its package.
            if (this.myTrafficXLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.MY_TRAFFIC_X;
                SetUnSavedValuesVisibility(true);
                // A package change flags the reconnect as mandatory rather than leaving it
                // optional.
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }
        /// <summary>
        /// The ORBX button stores ORBX_FTX, with the same indicator and reconnect steps.
        /// </summary>
        private void orbxLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Only the newly checked radio button records its package.
            if (this.orbxLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.ORBX_FTX;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }
        /// <summary>
        /// The Traffic Global button stores JF_TRAFFIC_GLOBAL.
        /// </summary>
        private void trafficGlobalLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Only the newly checked radio button records its package.
            if (this.trafficGlobalLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.JF_TRAFFIC_GLOBAL;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }
        /// <summary>
        /// The Traffic X button stores TRAFFIC_X.
        /// </summary>
        private void trafficXLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Only the newly checked radio button records its package.
            if (this.trafficXLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.TRAFFIC_X;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }
        /// <summary>
        /// The UT2 button stores UT2.
        /// </summary>
        private void ut2AiLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Only the newly checked radio button records its package.
            if (this.ut2AiLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.UT2;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }
        /// <summary>
        /// The no-logos button stores NONE, and this also requires a reconnect.
        /// </summary>
        private void noAiLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Only the newly checked radio button records its package.
            if (this.noAiLogosCtrl.Checked)
            {
                _settings.aiPackage = StbSettings.AI_PACKAGE.NONE;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }
        private void mtxUt2LogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Wired to the "UNIVERSAL (Any or all packages)" radio button, so it records the
            // package that button offers.
            if (this.universalAiLogosCtrl.Checked)
            {
                // The reconnect is flagged just as for the other packages.
                _settings.aiPackage = StbSettings.AI_PACKAGE.UNIVERSAL;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            }
        }

        /// <summary>
        /// The check box handlers from here copy Checked into one boolean setting and mark the
        /// settings unsaved; this one sets autoDock.
        /// </summary>
        private void AutoDock_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.autoDock = AutoDock.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// Copies the default arrival time option for non-BGL traffic.
        /// </summary>
        private void DefaultNonBglArrTimesCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.defaultNonBglArrTime = DefaultNonBglArrTimesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// Copies the default departure time option for non-BGL traffic.
        /// </summary>
        private void DefaultNonBglDepTimes_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.defaultNonBglDepTime = DefaultNonBglDepTimesCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// Copies the hide departed departures option.
        /// </summary>
        private void HideDepartedDeparturesControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.hideDepartedDepartures = HideDepartedDeparturesControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// Copies the shadow, follow and chase option for non-BGL traffic.
        /// </summary>
        private void IsSFCEnabledForNonBgl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.isShadowFollowChaseEnabledForNonBGL = IsSFCEnabledForNonBglCtl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// Copies the disposeSimConnect option.
        /// </summary>
        private void disposeSimConnect_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.disposeSimConnect = disposeSimConnect.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// Copies the auto layout option.
        /// </summary>
        private void AutoLayoutCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.autoLayout = AutoLayoutCtrl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// Turning the observer on or off also flags a mandatory reconnect, unlike the other check
        /// boxes in this group.
        /// </summary>
        private void EnableStbObserverCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.enableAIObserver = EnableStbObserverCtrl.Checked;
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Each keystroke only marks the settings unsaved; the stored flap value stays as it was
        /// until validation.
        /// </summary>
        private void DefaultDepartureFlapsCtrl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The value is checked and stored by ValidateAndStoreValues when OK or Save is
                // pressed.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// The closed flight delay is typed in minutes and is converted only at validation.
        /// </summary>
        private void DelayClosedFlightControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The value is checked and stored by ValidateAndStoreValues when OK or Save is
                // pressed.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// The extended final call period is marked unsaved on each change and is not parsed here.
        /// </summary>
        private void FinalCallExtendedCtrl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The value is checked and stored by ValidateAndStoreValues when OK or Save is
                // pressed.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// A change to the follow distance is held only in the text box until validation.
        /// </summary>
        private void FollowAIInitialDistanceControl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The value is checked and stored by ValidateAndStoreValues when OK or Save is
                // pressed.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// This is the text handler for the observer key boxes; each change marks the settings
        /// unsaved.
        /// </summary>
        private void StbObsKeyCtrl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The value is checked and stored by ValidateAndStoreValues when OK or Save is
                // pressed.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }
        /// <summary>
        /// This is the value handler for the fly-by controls; the value itself is read back only at
        /// validation.
        /// </summary>
        private void FlybyCtrl_ValueChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The value is checked and stored by ValidateAndStoreValues when OK or Save is
                // pressed.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Opens the shared colour dialogue preset to the stored colour; only OK updates the sample
        /// and the setting, so Cancel leaves both as they were.
        /// </summary>
        private void BoardBackColorButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.boardBackColour;
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                BoardBackColourSample.BackColor = aColourDialogue.Color;
                _settings.boardBackColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Clicking the sample acts as the button, passing the same sender and arguments.
        /// </summary>
        private void BoardBackColourSample_Click(object sender, EventArgs e)
        {
            BoardBackColorButton_Click(sender, e);
        }
        /// <summary>
        /// Board heading colour, picked the same way as the background colour.
        /// </summary>
        private void BoardHeadingColourButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.boardHeadingColour;
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                BoardHeadingColourSample.BackColor = aColourDialogue.Color;
                _settings.boardHeadingColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The sample click opens the heading colour picker.
        /// </summary>
        private void BoardHeadingColourSample_Click(object sender, EventArgs e)
        {
            BoardHeadingColourButton_Click(sender, e);
        }
        /// <summary>
        /// Column heading colour; the sample and the setting change together on OK.
        /// </summary>
        private void ColumnHeadingColourButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.columnHeadingColour;
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                ColumnHeadingColourSample.BackColor = aColourDialogue.Color;
                _settings.columnHeadingColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The sample click opens the column heading colour picker.
        /// </summary>
        private void ColumnHeadingColourSample_Click(object sender, EventArgs e)
        {
            ColumnHeadingColourButton_Click(sender, e);
        }
        /// <summary>
        /// Flight heading background colour.
        /// </summary>
        private void FlightsHeadingBackColorButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.flightHeadingBackColour;
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                FlightsHeadingBackColorSample.BackColor = aColourDialogue.Color;
                _settings.flightHeadingBackColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The sample click opens the flight heading colour picker.
        /// </summary>
        private void FlightsHeadingBackColorSample_Click(object sender, EventArgs e)
        {
            FlightsHeadingBackColorButton_Click(sender, e);
        }
        /// <summary>
        /// First-row background; ApplyTextColour and the transparent-fill handler also show this
        /// colour for samples with a transparent fill.
        /// </summary>
        private void Row1BackColourButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.row1BackColour;
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                Row1BackColourSample.BackColor = aColourDialogue.Color;
                _settings.row1BackColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The sample click opens the first-row colour picker.
        /// </summary>
        private void Row1BackColourSample_Click(object sender, EventArgs e)
        {
            Row1BackColourButton_Click(sender, e);
        }
        /// <summary>
        /// Second-row background colour.
        /// </summary>
        private void Row2BackColourButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.row2BackColour;
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                Row2BackColourSample.BackColor = aColourDialogue.Color;
                _settings.row2BackColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The sample click opens the second-row colour picker.
        /// </summary>
        private void Row2BackColourSample_Click(object sender, EventArgs e)
        {
            Row2BackColourButton_Click(sender, e);
        }
        /// <summary>
        /// Row text colour, shown as the sample's background.
        /// </summary>
        private void RowTextColourButton_Click(object sender, EventArgs e)
        {
            aColourDialogue.Color = _settings.rowTextColour;
            if (aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                RowTextColourSample.BackColor = aColourDialogue.Color;
                _settings.rowTextColour = aColourDialogue.Color;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The sample click opens the row text colour picker.
        /// </summary>
        private void RowTextColourSample_Click(object sender, EventArgs e)
        {
            RowTextColourButton_Click(sender, e);
        }

        /// <summary>
        /// FontButton_Click is given the text box and the current font; only a non-null result
        /// replaces the stored font.
        /// </summary>
        private void BoardHeadingFontButton_Click(object sender, EventArgs e)
        {
            Font font = FontButton_Click(BoardHeadingFontControl, _settings.boardHeadingFont);
            if (font != null)
            {
                _settings.boardHeadingFont = font;
            }
        }
        /// <summary>
        /// Column heading font, replaced only when a font comes back.
        /// </summary>
        private void ColumnHeadingFontButton_Click(object sender, EventArgs e)
        {
            Font font = FontButton_Click(ColumnHeadingFontControl, _settings.columnHeadingFont);
            if (font != null)
            {
                _settings.columnHeadingFont = font;
            }
        }
        /// <summary>
        /// Message box font, replaced only when a font comes back.
        /// </summary>
        private void MsgBoxFontButton_Click(object sender, EventArgs e)
        {
            Font font = FontButton_Click(MsgBoxFontCtrl, _settings.msgBoxFont);
            if (font != null)
            {
                _settings.msgBoxFont = font;
            }
        }
        /// <summary>
        /// Simulator time font, replaced only when a font comes back.
        /// </summary>
        private void FSTimeFontButton_Click(object sender, EventArgs e)
        {
            Font font = FontButton_Click(FSTimeFontCtrl, _settings.fsTimeFont);
            if (font != null)
            {
                _settings.fsTimeFont = font;
            }
        }

        private void AvionicsFinalCall_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The two radio buttons share this handler's control: clearing Avionics means the
                // seat belt sign was chosen.
                _settings.finalCallEvent = AvionicsFinalCall.Checked
                    ? UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH
                    : UserAircraft.FINAL_CALL_EVENT.SEATBELT_SWITCH;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// A slider value of 85 stores 0.85; filling the form rounds 0.85 × 100 back to 85.
        /// </summary>
        private void TransparencySlider_ValueChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The slider works in percent of opacity; the setting holds 0..1.
                _settings.transparency = TransparencySlider.Value / 100f;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The airport sample is stored on every keystroke, unlike the text boxes that wait for
        /// validation.
        /// </summary>
        private void AirportSampleCtrl_TextChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.airportSample = AirportSampleCtrl.Text;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The camera is stored by its displayed name, the same string the fill selects by.
        /// </summary>
        private void FollowAndShadowViewCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.followAndShadowCameraEx = FollowAndShadowViewCtrl.Text;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        private void CC_CancelledFillButton_Click(object sender, EventArgs e)
        {
            // The colours are passed by ref, so the dialogue helper can replace the stored value
            // itself; the sample is passed so it can be repainted.
            PresentCCDialogue(ref _settings.cancelledTextColours, CC_CancelledSample, false);
        }

        private void CC_CancelledTFill_CheckedChanged(object sender, EventArgs e)
        {
            // The choice is stored first, and then the sample and button follow the same rule
            // ApplyTextColour uses for the cancelled state.
            _settings.cancelledTextColours.transparentFill = CC_CancelledTFill.Checked;
            if (CC_CancelledTFill.Checked)
            {
                CC_CancelledSample.BackColor = _settings.row1BackColour;
                CC_CancelledFillButton.Enabled = false;
            }
            else
            {
                CC_CancelledSample.BackColor = _settings.cancelledTextColours.fill;
                CC_CancelledFillButton.Enabled = true;
            }
        }

        private void ControlTab_Click(object sender, EventArgs e)
        {
            // A click on the page itself carries no setting.
        }

        /// <summary>
        /// Puts the default settings in place of the ones shown; they are written only by OK or
        /// Save.
        /// </summary>
        private void SettingsResetButton_Click(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SettingsResetButton_Click");
            // Overwrites the live settings object, so any edits not yet saved are lost.
            _settings.SetDefaults();
            // The fill restores the unsaved flag held before the reset, which is why the flag is
            // set again below.
            ApplySettingsToForm();
            // The display mode may differ from the defaults, so it is marked as changed.
            _displayModeChanged = true;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            // The defaults can change the package and observer settings, so a reconnect is flagged
            // as for a manual change.
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SettingsResetButton_Click");
        }

        /// <summary>
        /// The action button installs the common simulator content when it is absent and removes
        /// it when it is installed.
        /// </summary>
        private void SimContentActionButton_Click(object sender, EventArgs e)
        {
            // The current deployment state decides which action runs, so one button serves both
            // install and removal.
            if (_simContent.IsDeployed())
                CommonSimContentRemove_Click(sender, e);
            else
                CommonSimContentDeploy_Click(sender, e);
        }

        private void SimContentUndeployableIcon_Click(object sender, EventArgs e)
        {
            // Shows the prepared reason why the simulator content cannot be installed.
            Language.Dialogue(_simContentUndeployableMsg, Language.MsgSeverity.Info, this);
        }

        private void SimContentUnremovableIcon_Click(object sender, EventArgs e)
        {
            // Shows the prepared reason why the simulator content cannot be removed.
            Language.Dialogue(_simContentUnremovableMsg, Language.MsgSeverity.Info, this);
        }

        private void ViewAiActionButton_Click(object sender, EventArgs e)
        {
            // The message's {0} placeholder is for the reason; only when the helper returns true
            // are the widgets refreshed and a simulator restart flagged.
            if (UiDeployHelper.ToggleDeployment(_viewAiDeployer,
                "The View AI Camera Configuration cannot be installed for the following reason:\n\n{0}", this))
            {
                SetViewAiWidgetsState();
                SetRestartFSState();
            }
        }

        private void ViewAiUndeployableIcon_Click(object sender, EventArgs e)
        {
            // Shows the prepared reason why the View AI configuration cannot be installed.
            Language.Dialogue(_viewAiUndeployableMsg, Language.MsgSeverity.Info, this);
        }

        private void ViewAiUnremovableIcon_Click(object sender, EventArgs e)
        {
            // Shows the prepared reason why the View AI configuration cannot be removed.
            Language.Dialogue(_viewAiUnremovableMsg, Language.MsgSeverity.Info, this);
        }

        /// <summary>
        /// Takes the simulator computer name from the client's SimConnect.cfg (Load returns false
        /// once it has read a file, true when it made default values for want of one).
        /// </summary>
        private void LoadSimConnectCfgButton_Click(object sender, EventArgs e)
        {
            // A fresh reader is made on each click, so nothing from an earlier load is kept.
            SimConnectClientConfig simConnectCfg = new SimConnectClientConfig();
            // The host name box changes only after a file was read; otherwise a warning is shown
            // and the box keeps its text.
            if (!simConnectCfg.Load())
                SimHostNameCtrl.Text = simConnectCfg.simComputerName;
            else
                Language.Dialogue("No valid SimConnect configuration file was found for this computer.", Language.MsgSeverity.Warning, this);
        }

        #endregion
    }
}
