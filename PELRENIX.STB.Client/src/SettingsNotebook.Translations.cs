/*
 * Fills the settings form's captions and tooltips with text in the current language, looking each
 * one up by key through Language.GetNLSText, and passes the simulator name into the entries that
 * need it. ApplyNLSToForm is the entry point. It resets the shared _settingsTips tooltip
 * component, rebuilds the base tooltips with CreateToolTips, runs one method per tab, and then
 * sets the captions that belong to no single tab. Because every method writes into the same
 * _settingsTips, a later SetToolTip call for a control replaces any text an earlier one gave it. A
 * few captions and tooltips are fixed English strings rather than keyed lookups, so they do not
 * change when the language changes.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;



namespace PELRENIX.STB.Client
{
	public sealed partial class SettingsNotebook : Form
	{
    #region Methods

    /// <summary>
    /// Sets the captions and tooltips on the board-control tab: key forwarding, window behaviour,
    /// approach control and airports. Most input controls get the same tooltip on their label too,
    /// so hovering over either one shows the same help. ApplyNLSToForm calls it after clearing
    /// _settingsTips, so every tooltip here is added to an empty set.
    /// </summary>
    public void ApplyNlsToBoardControlTab()
    {
      // The short simulator name is read once and passed as an extra argument to GetNLSText for
      // the key-forwarding group and the auto-connect caption. The English tooltip further down
      // uses the full name from GetSimulatorName instead.
      string fsName = FlightSimulator.GetShortSimulatorName();
      // The second argument to GetNLSText gives the looked-up text a value to fill in, here the
      // short simulator name. Keys with no such value are called with the key alone.
      FSKeystrokeForwardingGroup.Text = Language.GetNLSText( Language.STRING_KEYS.LCL_FORWARD_FS_KEYSTROKES, fsName);
      FSPreviousKeyLabel.Text = Language.GetNLSText( Language.STRING_KEYS.PREVIOUS );
      FSNextKeyLabel.Text = Language.GetNLSText( Language.STRING_KEYS.NEXT );
      FSArrivalsKeyLabel.Text = Language.GetNLSText( Language.STRING_KEYS.ARRIVALS );
      FSDeparturesKeyLabel.Text = Language.GetNLSText( Language.STRING_KEYS.DEPARTURES );

      // This tooltip does not go through Language, so it stays in English in every language. Both
      // {0} placeholders take the same full simulator name; with the name "Sim", the text reads
      // "...keystrokes in Sim..." and "...to have Sim keep windows focus...".
      _settingsTips.SetToolTip( this.FSKeystrokeForwardingGroup, 
        String.Format( "The Key Forwarding group configures keystrokes in {0} for sending commands to STB.  "
        + "Use this configuration if you wish to have {0} keep windows focus but at the same time perform simple commands on STB without switching focus.", FlightSimulator.GetSimulatorName()) );
      // Each keystroke control and its label share one tooltip key, so the four previous, next,
      // arrivals and departures pairs show matching help.
      _settingsTips.SetToolTip( this.FSPreviousKeyControl, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_PREVIOUS ) );
      _settingsTips.SetToolTip( this.FSPreviousKeyLabel, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_PREVIOUS ) );
      _settingsTips.SetToolTip( this.FSNextKeyControl, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_NEXT ) );
      _settingsTips.SetToolTip( this.FSNextKeyLabel, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_NEXT ) );
      _settingsTips.SetToolTip( this.FSArrivalsKeyControl, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_ARRIVALS ) );
      _settingsTips.SetToolTip( this.FSArrivalsKeyLabel, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_ARRIVALS ) );
      _settingsTips.SetToolTip( this.FSDeparturesKeyControl, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_DEPARTURES ) );
      _settingsTips.SetToolTip( this.FSDeparturesKeyLabel, Language.GetNLSText( Language.STRING_KEYS.FS_KEY_TOOLTIP_DEPARTURES ) );

      this.WindowsBehaviourGroup.Text = Language.GetNLSText( Language.STRING_KEYS.WINDOWS_BEHAVIOUR );

      // FoldToUpperControl takes the HIDE_ON_LEVEL_CHANGE text as its caption and the matching
      // _HELP key as its tooltip further down.
      FoldToUpperControl.Text = Language.GetNLSText( Language.STRING_KEYS.HIDE_ON_LEVEL_CHANGE );
      this.ScrollBarsControl.Text = Language.GetNLSText( Language.STRING_KEYS.SHOW_SCROLL_BARS );
      this.AlwaysOnTopControl.Text = Language.GetNLSText( Language.STRING_KEYS.ALWAYS_ON_TOP );
      // The auto-connect caption and its tooltip both take fsName, so they name the simulator the
      // same way the key-forwarding group does.
      AutoConnectControl.Text = Language.GetNLSText(Language.STRING_KEYS.AUTO_CONNECT_ON_STARTUP, fsName);
      LanguageControlLabel.Text = Language.GetNLSText( Language.STRING_KEYS.LANGUAGE );

      // Fixed English tooltip, not looked up by key, so it does not follow the chosen language.
      _settingsTips.SetToolTip( WindowsBehaviourGroup, "This group controls the look and feel of the STB application window." );
      _settingsTips.SetToolTip(FoldToUpperControl, Language.GetNLSText( Language.STRING_KEYS.HIDE_ON_LEVEL_CHANGE_HELP ));
      // AutoLayoutCtrl gets only a tooltip here, and it is fixed English text; this method does
      // not set its caption.
      _settingsTips.SetToolTip( AutoLayoutCtrl, "Check this box to have STB size and layout the controls "
        + "in the STB application window based on their font sizes and content.");
      // The literal "STB" is passed as the value for the always-on-top tooltip, rather than a
      // simulator name.
      _settingsTips.SetToolTip( this.AlwaysOnTopControl, Language.GetNLSText( Language.STRING_KEYS.ALWAYS_ON_TOP_TOOLTIP, "STB" ) );
      _settingsTips.SetToolTip( this.ScrollBarsControl, Language.GetNLSText( Language.STRING_KEYS.SCROLL_BARS_TOOLTIP ) );
      // The language selector and its label share LANGUAGE_TOOLTIP, following the same pairing as
      // the other label/control pairs.
      _settingsTips.SetToolTip( this.LanguageControl, Language.GetNLSText( Language.STRING_KEYS.LANGUAGE_TOOLTIP ) );
      _settingsTips.SetToolTip( this.LanguageControlLabel, Language.GetNLSText(Language.STRING_KEYS.LANGUAGE_TOOLTIP ));
      _settingsTips.SetToolTip(AutoConnectControl, Language.GetNLSText(Language.STRING_KEYS.AUTO_CONNECT_ON_STARTUP_TOOLTIP, fsName));

      this.ApproachControlGroup.Text = Language.GetNLSText( Language.STRING_KEYS.APPROACH_CONTROL );
      ApproachSeparationControl.Text = Language.GetNLSText( Language.STRING_KEYS.FIXED_APPROACH_SEPARATION );
      MinimumSeparationLabel.Text = Language.GetNLSText( Language.STRING_KEYS.MINIMUM_SEPARATION );
      WarpDecisionPointLabel.Text = Language.GetNLSText( Language.STRING_KEYS.WARP_DECISION_POINT );
      RecoverTaxiInKillControl.Text = Language.GetNLSText( Language.STRING_KEYS.RECOVER_TAXI_KILL );
      RecoverStuckAircraftControl.Text = Language.GetNLSText( Language.STRING_KEYS.RECOVER_STUCK_AC );

      // Fixed English tooltip for the approach group; the controls inside it get keyed, translated
      // tooltips below.
      this._settingsTips.SetToolTip( this.ApproachControlGroup, "Configures how STB manages approach airpspace, taxi-ways and gate traffic at airports." );
      _settingsTips.SetToolTip( ApproachSeparationControl, Language.GetNLSText( Language.STRING_KEYS.FIXED_APPROACH_SEPARATION_TOOLTIP ) );
      // Minimum separation is set on both label and control with one key. Warp decision point gets
      // the same treatment, but only its label gets a caption.
      _settingsTips.SetToolTip( MinimumSeparationLabel, Language.GetNLSText( Language.STRING_KEYS.MINIMUM_SEPARATION_TOOLTIP ) );
      _settingsTips.SetToolTip( MinimumSeparationControl, Language.GetNLSText( Language.STRING_KEYS.MINIMUM_SEPARATION_TOOLTIP ) );
      _settingsTips.SetToolTip( WarpDecisionPointControl, Language.GetNLSText( Language.STRING_KEYS.WARP_DECISION_POINT_TOOLTIP ) );
      _settingsTips.SetToolTip( WarpDecisionPointLabel, Language.GetNLSText( Language.STRING_KEYS.WARP_DECISION_POINT_TOOLTIP ) );
      _settingsTips.SetToolTip( RecoverTaxiInKillControl, Language.GetNLSText( Language.STRING_KEYS.RECOVER_TAXI_KILL_TOOLTIP ) );
      _settingsTips.SetToolTip( RecoverStuckAircraftControl, Language.GetNLSText( Language.STRING_KEYS.RECOVER_STUCK_AC_TOOLTIP ) );

      // AirportMovementDisplayLabel gets the same AIRPORT_ARROW_RANGE tooltip as the threshold
      // control and threshold label set a few lines below.
      this._settingsTips.SetToolTip( this.AirportMovementDisplayLabel, Language.GetNLSText( Language.STRING_KEYS.AIRPORT_ARROW_RANGE_TOOLTIP ) );

      this.AirportsGroup.Text = Language.GetNLSText( Language.STRING_KEYS.AIRPORTS );
      this.AutoFollowAirportControl.Text = Language.GetNLSText( Language.STRING_KEYS.AUTO_FOLLOW_AIRPORT );
      this._settingsTips.SetToolTip( this.AutoFollowAirportControl, Language.GetNLSText( Language.STRING_KEYS.AUTO_FOLLOW_AIRPORT_TOOLTIP ) );
      // The threshold label's caption and both tooltips come from the AIRPORT_ARROW_RANGE key
      // pair.
      this.AirportMovementThresholdLabel.Text = Language.GetNLSText( Language.STRING_KEYS.AIRPORT_ARROW_RANGE );
      this._settingsTips.SetToolTip( this.AirportMovementThresholdControl, Language.GetNLSText( Language.STRING_KEYS.AIRPORT_ARROW_RANGE_TOOLTIP ) );
      this._settingsTips.SetToolTip( this.AirportMovementThresholdLabel, Language.GetNLSText( Language.STRING_KEYS.AIRPORT_ARROW_RANGE_TOOLTIP ) );
      // ShowTodaysDataOnly takes its caption and tooltip from a matching key and _TOOLTIP key
      // pair, the same pattern most controls in this method follow.
      ShowTodaysDataOnly.Text = Language.GetNLSText(Language.STRING_KEYS.SHOW_TODAYS_DATA_ONLY);
      this._settingsTips.SetToolTip(this.ShowTodaysDataOnly, Language.GetNLSText(Language.STRING_KEYS.SHOW_TODAYS_DATA_ONLY_TOOLTIP));
      this.AirportRealityBubbleControl.Text = Language.GetNLSText( Language.STRING_KEYS.AIRPORT_REALITY_BUBBLE );
      this._settingsTips.SetToolTip( this.AirportRealityBubbleControl, Language.GetNLSText( Language.STRING_KEYS.AIRPORT_REALITY_BUBBLE_TOOLTIP ) );

    }

    /// <summary>
    /// Sets the two honour-slider captions on the data-interpretation tab and the tooltips for the
    /// display-mode buttons and the prediction period. The captions of the display-mode buttons are
    /// set later in ApplyNLSToForm, not here.
    /// </summary>
    public void ApplyNlsToDataInterpretationTab()
    {
      HonourIfrSliders.Text = Language.GetNLSText( Language.STRING_KEYS.HONOR_TRAFFIC_AT_IFR_AIRPORTS );
      HonourVfrSliders.Text = Language.GetNLSText( Language.STRING_KEYS.HONOR_TRAFFIC_AT_VFR_AIRPORTS );
      
      this._settingsTips.SetToolTip( this.SummaryModeButton, Language.GetNLSText( Language.STRING_KEYS.DISP_RADIO_SUMMARY_TOOLTIP ) );
      this._settingsTips.SetToolTip( this.HistoricalModeButton, Language.GetNLSText( Language.STRING_KEYS.DISP_RADIO_HISTORICAL_TOOLTIP ) );
      this._settingsTips.SetToolTip( this.PredictionModeButton, Language.GetNLSText( Language.STRING_KEYS.DISP_RADIO_PREDICTION_TOOLTIP ) );
      // The prediction period label and its control share one tooltip key.
      this._settingsTips.SetToolTip( this.PredictionPeriodLabel, Language.GetNLSText( Language.STRING_KEYS.PREDICTION_TIME_LABEL_TOOLTIP ) );
      this._settingsTips.SetToolTip( this.PredictionPeriodControl, Language.GetNLSText( Language.STRING_KEYS.PREDICTION_TIME_LABEL_TOOLTIP ) );

      this._settingsTips.SetToolTip( this.HonourIfrSliders, Language.GetNLSText( Language.STRING_KEYS.HONOUR_IFR_SLIDERS_TOOLTIP ) );
      this._settingsTips.SetToolTip( this.HonourVfrSliders, Language.GetNLSText( Language.STRING_KEYS.HONOUR_IFR_SLIDERS_TOOLTIP ) );
    }

    /// <summary>
    /// Apply new NLS codes to the form
    /// </summary>
    public void ApplyNLSToForm()
    {
      // RemoveAll drops every tooltip the component holds. On a repeat call, such as after a
      // language change, no tooltip from the previous language is left on a control that the steps
      // below no longer set.
      this._settingsTips.RemoveAll();
      // In WinForms, setting AutomaticDelay also sets the related delays from it. At 750 ms,
      // InitialDelay becomes 750 ms, AutoPopDelay 7500 ms (ten times) and ReshowDelay 150 ms (one
      // fifth).
      this._settingsTips.AutomaticDelay = 750;
      // CreateToolTips runs after the clear, so its tooltips are not wiped. It also runs before
      // the tab methods, so any control they give a tooltip to ends up with the tab method's text.
      CreateToolTips();

      // The tabs are filled in this order; if two of these methods set a tooltip on the same
      // control, the later call's text is the one shown.
      ApplyNlsToDeploymentTab();    
      ApplyNlsToDataInterpretationTab();
      ApplyNlsToBoardControlTab();
      ApplyNlsToPresentationTab();

      // This step uses the full simulator name rather than the short one used on the board-control
      // tab.
      string simName = FlightSimulator.GetSimulatorName();
      this.SoftwareLevelsGroup.Text = Language.GetNLSText( Language.STRING_KEYS.SYSTEM_VERSIONS );
      // Formatted in English without a lookup; with simName "Sim", the label reads "Sim Server
      // Version". The client-version label below goes through GetNLSText with the same name.
      SimVersionLabel.Text = String.Format("{0} Server Version", simName);
      this.FSClientVersionLabel.Text = Language.GetNLSText( Language.STRING_KEYS.FS_CLIENT_VERSION, simName );
      // Application.ProductName comes from the running assembly's product attribute, so the label
      // shows the application's own product name.
      this.MyTrafficBoardVersionLabel.Text = Language.GetNLSText( Language.STRING_KEYS.MTB_VERSION, Application.ProductName );
      HideDepartedDeparturesControl.Text = Language.GetNLSText( Language.STRING_KEYS.HIDE_DEPARTED_FLIGHTS_AFTER);
      this.TerminatedArrivalPeriodLabel.Text = Language.GetNLSText( Language.STRING_KEYS.HIDE_TERMINATED_ARRIVALS_AFTER);
      this.BaggageReclaimPeriodLabel.Text = Language.GetNLSText( Language.STRING_KEYS.BAGGAGE_RECLAIM_CLOSE_DELAY);
      RemoveDeparturesPeriodLabel.Text = Language.GetNLSText(Language.STRING_KEYS.DELETE_DEPARTURES_AFTER);
      this.ArrivalScheduleOffsetLabel.Text = Language.GetNLSText( Language.STRING_KEYS.ARRIVAL_SCHEDULE_OFFSET );
      this.DelayClosedFlightLabel.Text = Language.GetNLSText( Language.STRING_KEYS.TIME_TO_KEEP_CLOSED_FLIGHTS );

      this.UseSTBServerDeleteAIControl.Text = Language.GetNLSText( Language.STRING_KEYS.USE_STB_SERVER_DELETE_AI );

      this.ChaseInitialDistanceLabel.Text = Language.GetNLSText( Language.STRING_KEYS.CI_DISTANCE );
      this.ChaseInitialBearingLabel.Text = Language.GetNLSText( Language.STRING_KEYS.CI_BEARING );
      this.ChaseAltitudeOffsetLabel.Text = Language.GetNLSText( Language.STRING_KEYS.CI_ALT_OFFSET);
      this.SettingsLoadButton.Text = Language.GetNLSText( Language.STRING_KEYS.LOAD );
      this.SettingsSaveButton.Text = Language.GetNLSText( Language.STRING_KEYS.SAVE );
      this.SettingsResetButton.Text = Language.GetNLSText( Language.STRING_KEYS.RESET );
      this.SettingsOKButton.Text = Language.GetNLSText( Language.STRING_KEYS.OK );
      this.SettingsCancelButton.Text = Language.GetNLSText( Language.STRING_KEYS.CANCEL );
      this.ControlTab.Text = Language.GetNLSText( Language.STRING_KEYS.TAB_CONTROL );
      this.DataInterpretationTab.Text = Language.GetNLSText( Language.STRING_KEYS.TAB_DATA_INTERPRETATION );
      this.ColoursTab.Text = Language.GetNLSText( Language.STRING_KEYS.TAB_COLOURS );
      this.CommandsTab.Text = Language.GetNLSText( Language.STRING_KEYS.TAB_COMMANDS );
      this.ArrivalsGroup.Text = Language.GetNLSText( Language.STRING_KEYS.ARRIVALS );
      this.DeparturesGroup.Text = Language.GetNLSText( Language.STRING_KEYS.DEPARTURES );
      // The three minute labels share the MINUTES key, and the four pixel labels below share
      // PIXELS, so each unit text changes in one place.
      this.MinutesLabel3.Text = Language.GetNLSText( Language.STRING_KEYS.MINUTES );
      this.MinutesLabel6.Text = Language.GetNLSText( Language.STRING_KEYS.MINUTES );
      this.MinutesLabel10.Text = Language.GetNLSText( Language.STRING_KEYS.MINUTES );
      this.ChaseAIGroup.Text = Language.GetNLSText( Language.STRING_KEYS.CI_CHASE_INFLUENCE );
      // The airline and airport logo groups both use MAXIMUM_HEIGHT and MAXIMUM_WIDTH for their
      // size labels.
      this.AirlineLogoHeightLabel.Text = Language.GetNLSText( Language.STRING_KEYS.MAXIMUM_HEIGHT );
      this.AirlineLogoWidthLabel.Text = Language.GetNLSText( Language.STRING_KEYS.MAXIMUM_WIDTH );
      this.AirlineLogosGroup.Text = Language.GetNLSText( Language.STRING_KEYS.AIRLINE_LOGOS );
      this.PixelsLabel.Text = Language.GetNLSText( Language.STRING_KEYS.PIXELS );
      this.PixelsLabel2.Text = Language.GetNLSText( Language.STRING_KEYS.PIXELS );
      this.AirportLogoHeightLabel.Text = Language.GetNLSText( Language.STRING_KEYS.MAXIMUM_HEIGHT );
      this.AirportLogoWidthLabel.Text = Language.GetNLSText( Language.STRING_KEYS.MAXIMUM_WIDTH );
      this.AirportLogosGroup.Text = Language.GetNLSText( Language.STRING_KEYS.AIRPORT_LOGO );
      this.PixelsLabel3.Text = Language.GetNLSText( Language.STRING_KEYS.PIXELS );
      this.PixelsLabel4.Text = Language.GetNLSText( Language.STRING_KEYS.PIXELS );
      this.UserLogosPathLabel.Text = Language.GetNLSText( Language.STRING_KEYS.USERS_LOGOS_PATH );
      this.UserLogosPathButton.Text = Language.GetNLSText( Language.STRING_KEYS.BROWSE_FOR_FOLDER );
      // The logo path label, browse button and path field all get one SELECT_DIRECTORY_TOOLTIP, so
      // hovering anywhere on that row shows the same help.
      this._settingsTips.SetToolTip(this.UserLogosPathLabel, Language.GetNLSText(Language.STRING_KEYS.SELECT_DIRECTORY_TOOLTIP));
      this._settingsTips.SetToolTip(this.UserLogosPathButton, Language.GetNLSText(Language.STRING_KEYS.SELECT_DIRECTORY_TOOLTIP));
      this._settingsTips.SetToolTip(this.UserLogosPathControl, Language.GetNLSText(Language.STRING_KEYS.SELECT_DIRECTORY_TOOLTIP));
      this.hideDuplicatesControl.Text = Language.GetNLSText(Language.STRING_KEYS.HIDE_DUPLICATES);
      this.ColumnsTab.Text = Language.GetNLSText( Language.STRING_KEYS.COLUMN_SELECTIONS );
      // The departure column checkboxes take their captions from the same keys used for column
      // names, so each checkbox matches the header it toggles.
      this.ShowDepFlightNumCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.FLIGHT_NUMBER );
      this.ShowDepFlightTypeCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.FLIGHT_TYPE_COLUMN );
      this.ShowDepGateCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.GATE );
      this.ShowDepRunwayCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.RUNWAY );
      this.ShowDepSpeedCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.SPEED );
      this.ShowDepAltCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.ALTITUDE );
      this.ShowDepHeadingCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.HEADING );
      this.ShowDepAirlineNameCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.AIRLINE_NAME );
      this.ShowDepCallSignCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.CALL_SIGN );
      this.ShowDepLogoCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.LOGO_COLUMN );
      this.ShowDepAircraftTypeCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.AIRCRAFT_TYPE );
      this.ShowDepAircraftTitleCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.AIRCRAFT_TITLE );
      this.ShowDepAircraftRegCtrl.Text=Language.GetNLSText(Language.STRING_KEYS.AIRCRAFT_REGISTRATION);
      this.ShowDepFsIdCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.FS_ID );
      this.ShowDepFsStateCtrl.Text = Language.GetNLSText( Language.STRING_KEYS.FS_STATE );
      this.StatisticsTab.Text = Language.GetNLSText( Language.STRING_KEYS.TAB_STATISTICS );
      this.AircraftStatsGroup.Text = Language.GetNLSText( Language.STRING_KEYS.AIRCRAFT_STATS );
      this.FSAICountLabel.Text = Language.GetNLSText( Language.STRING_KEYS.FSAI_COUNT, simName );
      // Fixed English caption; it is not looked up by key and stays the same in every language.
      this.MTBFlightCountLabel.Text = "STB Flight Listings";
      this.AirportStatsGroup.Text = Language.GetNLSText( Language.STRING_KEYS.AIRPORT_STATS );
      this.AirportCountLabel.Text = Language.GetNLSText( Language.STRING_KEYS.AIRPORT_COUNT);
      // The cache hit, miss and deletion labels each have their own key, unlike the shared unit
      // labels above.
      this.CacheHitsLabel.Text = Language.GetNLSText( Language.STRING_KEYS.CACHE_HITS );
      this.CacheMissesLabel.Text = Language.GetNLSText( Language.STRING_KEYS.CACHE_MISSES );
      this.CacheDeletionsLabel.Text = Language.GetNLSText( Language.STRING_KEYS.CACHE_DELETIONS );
      this.ObjectsTab.Text = Language.GetNLSText( Language.STRING_KEYS.TAB_OBJECTS );
      this.TextLoadingLabel.Text = Language.GetNLSText( Language.STRING_KEYS.TEXT_OBJECTS_TO_LOAD);
      // The edit choices take their captions from general keys such as AIRCRAFT and AIRPORTS,
      // which are also used elsewhere in this form.
      this.EditAircraftChoice.Text = Language.GetNLSText( Language.STRING_KEYS.AIRCRAFT);
      this.EditAirlinesChoice.Text = Language.GetNLSText( Language.STRING_KEYS.AIRLINES);
      this.EditAirportChoice.Text = Language.GetNLSText( Language.STRING_KEYS.AIRPORTS);
      this.EditCallsignOverridesChoice.Text = Language.GetNLSText(Language.STRING_KEYS.CALLSIGN_OVERIDING);
      this.EditArrivalStatesChoice.Text = Language.GetNLSText( Language.STRING_KEYS.FS_STATES_ARRIVAL);
      this.EditDepartureStatesChoice.Text = Language.GetNLSText( Language.STRING_KEYS.FS_STATES_DEPARTURE);
      this.EditHeadingsChoice.Text = Language.GetNLSText( Language.STRING_KEYS.HEADINGS);
      this.LoadTextButton.Text = Language.GetNLSText( Language.STRING_KEYS.LOAD_SELECTED_FILES );
      this.LoadDefaultTextButton.Text = Language.GetNLSText( Language.STRING_KEYS.LOAD_DEFAULT_FILES );
      this.FilterGroup.Text = Language.GetNLSText( Language.STRING_KEYS.FILTERING );
      this.DuplicateFlightsLabel.Text = Language.GetNLSText( Language.STRING_KEYS.FILTER_DUPLICATES );
      this.DisplayModeGroup.Text = Language.GetNLSText( Language.STRING_KEYS.DISPLAY_MODE );
      // The display-mode buttons get their captions here; their tooltips were already set in
      // ApplyNlsToDataInterpretationTab.
      this.SummaryModeButton.Text = Language.GetNLSText( Language.STRING_KEYS.DISP_RADIO_SUMMARY );
      this.HistoricalModeButton.Text = Language.GetNLSText( Language.STRING_KEYS.DISP_RADIO_HISTORICAL );
      this.PredictionModeButton.Text = Language.GetNLSText( Language.STRING_KEYS.DISP_RADIO_PREDICTION );
      this.SwitchOnShadowControl.Text = Language.GetNLSText( Language.STRING_KEYS.SWITCH_ON_SHADOW );
      // simName is passed so the restart warning names the simulator.
      this.RestartFSLabel.Text = Language.GetNLSText( Language.STRING_KEYS.RESTART_FS_IF_INSTABILITY, simName );
      this.FollowAIGroup.Text = Language.GetNLSText( Language.STRING_KEYS.FOLLOW_AI );
      this.FollowAIInitialDistanceLabel.Text = Language.GetNLSText( Language.STRING_KEYS.DISTANCE_TO_STAND_OFF );
      this.STBOperatedAircraft.Text = Language.GetNLSText( Language.STRING_KEYS.AI_OPERATED_BY_OTHER_PROGRAM );
      // The unsaved-changes text is looked up once and assigned to the nine unsaved-value labels
      // below, so they all show the same string.
      string unsavedText = Language.GetNLSText( Language.STRING_KEYS.UNSAVED_CHANGES);
      this.UnsavedValuesLabel1.Text = unsavedText;
      this.UnsavedValuesLabel2.Text = unsavedText;
      this.UnsavedValuesLabel4.Text = unsavedText;
      this.UnsavedValuesLabel5.Text = unsavedText;
      this.UnsavedValuesLabel6.Text = unsavedText;
      this.UnsavedValuesLabel7.Text = unsavedText;
      this.UnsavedValuesLabel8.Text = unsavedText;
      this.UnsavedValuesLabel10.Text = unsavedText;
      this.UnsavedValuesLabel9.Text = unsavedText;
    }
    #endregion

	}
}
