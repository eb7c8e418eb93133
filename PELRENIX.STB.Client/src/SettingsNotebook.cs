/*
 * Holds the fields of a Windows Forms dialog, derived from Form, that shows settings under many
 * TabPage fields and one TabControl. The settings cover control behaviour, data interpretation,
 * colours, fonts, columns, logos, text tables, commands, AI views, deployment and statistics. A
 * few fields carry editing state rather than controls: the StbSettings reference, a
 * required-action marker, the chosen text table, the selected row and a three-dimensional string
 * array. Control fields have no initialisers, so each is null until assigned, and reading a member
 * through one before then throws NullReferenceException. Most fields are private, but a set of
 * count, version and status boxes is public.
 */
namespace PELRENIX.STB.Client
{
    using System.Windows.Forms;

    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// Compile-time constant text that points the user to the information icon when a feature
        /// is unavailable. Being const, it is implicitly static and its value is copied into each
        /// place that uses it when compiled.
        /// </summary>
        private const string FEATURE_UNAVAILABLE_TT = "Click the information icon for further infomation about why this feature is unavailable.";
        /// <summary>
        /// Companion text to the constant above for a feature that cannot be removed. The two
        /// strings differ only in their closing clause.
        /// </summary>
        private const string FEATURE_UNREMOVABLE_TT = "Click the information icon for further infomation about why this feature cannot be removed.";
        /// <summary>
        /// Settings object the dialog works with. It has no initialiser, so it is null until
        /// assigned, and any member access before that throws NullReferenceException.
        /// </summary>
        private StbSettings _settings;
        /// <summary>
        /// Required-action marker of the nested enumeration type TB_ACTION_REQUIRED. It starts at
        /// NO_ACTION and holds that value until something assigns the field.
        /// </summary>
        private SettingsNotebook.TB_ACTION_REQUIRED _reconnectState = SettingsNotebook.TB_ACTION_REQUIRED.NO_ACTION;
        /// <summary>
        /// Current text table as a TEXT_TABLES value. It is set explicitly to AIRLINES, so the
        /// starting table does not depend on which enumeration member has the value zero.
        /// </summary>
        private SettingsNotebook.TEXT_TABLES _selectedTextTable = SettingsNotebook.TEXT_TABLES.AIRLINES;
        /// <summary>
        /// Rectangular three-dimensional string array, null until allocated. Each index must lie
        /// below GetLength(0), GetLength(1) and GetLength(2) for its dimension, and an index
        /// outside that range throws IndexOutOfRangeException.
        /// </summary>
        private string[,,] _liveStateTranslationsDatabase;

        /// <summary>
        /// Selected row index, starting at -1. DataGridView row indexes are zero-based, so -1 can
        /// never name a real row until a valid index is stored here.
        /// </summary>
        private int _selectedRow = -1;

        private Button SettingsOKButton;
        /// <summary>
        /// Single FontDialog kept as a field. After ShowDialog returns DialogResult.OK, its Font
        /// property holds the chosen font, and that value stays on the instance the next time it is
        /// shown.
        /// </summary>
        private FontDialog aFontDialogue;
        private Button SettingsCancelButton;
        private Button SettingsLoadButton;
        private Button SettingsSaveButton;
        private Button SettingsResetButton;
        /// <summary>
        /// Single ColorDialog kept as a field. After ShowDialog returns DialogResult.OK, its Color
        /// property holds the picked colour, which stays set on the instance for the next opening.
        /// </summary>
        private ColorDialog aColourDialogue;
        private OpenFileDialog openFileDialog1;
        private TabPage StatisticsTab;
        private GroupBox SoftwareLevelsGroup;
        private Label MyTrafficBoardVersionLabel;
        private Label SimVersionLabel;
        /// <summary>
        /// These version boxes are public TextBox fields, unlike their neighbouring labels, so any
        /// code holding the form can set their Text. Windows Forms controls must be changed on the
        /// thread that created them.
        /// </summary>
        public TextBox MTBVersion;
        public TextBox FSServerVersion;
        public TextBox FSClientVersion;
        private Label FSClientVersionLabel;
        private GroupBox AirportStatsGroup;
        private Label CacheDeletionsLabel;
        /// <summary>
        /// Cache and airport counters are public RichTextBox fields. Their Text is a string, so any
        /// number written here is stored as text and must be parsed back before it can be used as a
        /// value.
        /// </summary>
        public RichTextBox CacheDeletionsCount;
        private Label CacheMissesLabel;
        public RichTextBox CacheMissCount;
        private Label AirportCountLabel;
        private Label CacheHitsLabel;
        public RichTextBox AirportCount;
        public RichTextBox CacheHitCount;
        private GroupBox AircraftStatsGroup;
        private Label FSAICountLabel;
        private Label MTBFlightCountLabel;
        public RichTextBox FSAICount;
        public RichTextBox STBFlightCount;
        private TabPage CommandsTab;
        /// <summary>
        /// UnsavedValues and ReconnectState label-and-picture pairs recur with numeric suffixes
        /// such as 1, 2, 5 and 20, in sets declared beside several tab pages. The suffix only keeps
        /// the names distinct, since a class cannot declare two fields with one name.
        /// </summary>
        private Label UnsavedValuesLabel5;
        private PictureBox UnsavedValuesLogo5;
        private Label ReconnectStateLabel5;
        private PictureBox ReconnectStateLogo5;
        private GroupBox ChaseAIGroup;
        private Label ChaseInitialDistanceLabel;
        private Label ChaseAltitudeOffsetLabel;
        /// <summary>
        /// Chase distance, altitude offset and bearing are RichTextBox fields, which accept any
        /// text. Nothing in these declarations limits them to numbers, unlike the NumericUpDown
        /// fields used for the fly-by values.
        /// </summary>
        private RichTextBox ChaseInitialDistance;
        private RichTextBox ChaseAltitudeOffsetControl;
        private RichTextBox ChaseInitialBearing;
        private Label ChaseInitialBearingLabel;
        private TabPage DataInterpretationTab;
        private Label UnsavedValuesLabel2;
        private PictureBox UnsavedValuesLogo2;
        private Label ReconnectStateLabel2;
        private PictureBox ReconnectStateLogo2;
        private GroupBox DeparturesGroup;
        private Label MinutesLabel6;
        /// <summary>
        /// CheckBox.Checked is a bool. With ThreeState left at its default of false, the box has
        /// only two states: checked and unchecked.
        /// </summary>
        private CheckBox HideDepartedDeparturesControl;
        private RichTextBox RemainsInViewPeriodControl;
        private GroupBox ArrivalsGroup;
        private Label MinutesLabel3;
        private RichTextBox ArrivalScheduleOffsetControl;
        private Label BaggageReclaimPeriodLabel;
        private RichTextBox BaggageReclaimPeriodControl;
        private Label ArrivalScheduleOffsetLabel;
        private RichTextBox TerminatedArrivalPeriodControl;
        private Label TerminatedArrivalPeriodLabel;
        private TabPage LogosTab;
        private Label UnsavedValuesLabel6;
        private PictureBox UnsavedValuesLogo6;
        private Label ReconnectStateLabel6;
        private PictureBox ReconnectStateLogo6;
        private GroupBox AirlineLogosGroup;
        private Label AirlineLogoWidthLabel;
        private RichTextBox AirlineLogoWidthControl;
        private RichTextBox AirlineLogoHeightControl;
        private Label AirlineLogoHeightLabel;
        private Label PixelsLabel2;
        private Label PixelsLabel;
        private Label UserLogosPathLabel;
        private RichTextBox UserLogosPathControl;
        private Button UserLogosPathButton;
        private TabPage ObjectsTab;
        /// <summary>
        /// These text-table radio buttons, and EditCallsignOverridesChoice declared further down,
        /// exclude one another only among siblings that share one parent container. Field order in
        /// the class plays no part in that grouping.
        /// </summary>
        private RadioButton EditDepartureStatesChoice;
        private RadioButton EditArrivalStatesChoice;
        private RadioButton EditHeadingsChoice;
        private RadioButton EditAirportChoice;
        private RadioButton EditAircraftChoice;
        private RadioButton EditAirlinesChoice;
        /// <summary>
        /// TextGrid is a DataGridView, whose row and column indexes start at zero. This is why the
        /// -1 starting value of _selectedRow can never match a real row.
        /// </summary>
        private DataGridView TextGrid;
        private Label UnsavedValuesLabel8;
        private PictureBox UnsavedValuesLogo8;
        private Label ReconnectStateLabel8;
        private PictureBox ReconnectStateLogo8;
        private TabPage ColoursTab;
        private Label UnsavedValuesLabel4;
        private PictureBox UnsavedValuesLogo4;
        private Label ReconnectStateLabel4;
        private PictureBox ReconnectStateLogo4;
        private Label ControlsBackColourLabel;
        private PictureBox ControlsBackColourSample;
        private Button ControlsBackColourButton;
        private Label BoardBackColourLabel;
        private Button BoardBackColorButton;
        private PictureBox BoardBackColourSample;
        private Label Row2BackColourLabel;
        private Label Row1BackColourLabel;
        private Button Row2BackColourButton;
        private PictureBox Row2BackColourSample;
        private Button Row1BackColourButton;
        private PictureBox Row1BackColourSample;
        private TabPage ColumnsTab;
        private Label UnsavedValuesLabel7;
        private PictureBox UnsavedValuesLogo7;
        private Label ReconnectStateLabel7;
        private PictureBox ReconnectStateLogo7;
        private CheckBox ShowDepAircraftRegCtrl;
        private CheckBox ShowDepAircraftTypeCtrl;
        private CheckBox ShowDepAircraftTitleCtrl;
        private CheckBox ShowDepAirportNameCtrl;
        private CheckBox ShowDepAirportCodesCtrl;
        private CheckBox ShowDepFsIdCtrl;
        private CheckBox ShowDepFsStateCtrl;
        private GroupBox ArrivalsColumns;
        private CheckBox ShowDepFlightNumCtrl;
        private CheckBox ShowDepStateDescCtrl;
        private CheckBox ShowDepHeadingCtrl;
        private CheckBox ShowDepGateCtrl;
        private CheckBox ShowDepAltCtrl;
        private CheckBox ShowDepRunwayCtrl;
        private CheckBox ShowDepSpeedCtrl;
        private CheckBox ShowDepFlightTypeCtrl;
        private CheckBox ShowDepDistCtrl;
        private CheckBox ShowDepAirlineNameCtrl;
        private CheckBox ShowDepCallSignCtrl;
        private CheckBox ShowDepLogoCtrl;
        private TabPage ControlTab;
        private Label LanguageControlLabel;
        private ComboBox LanguageControl;
        private Label UnsavedValuesLabel1;
        private PictureBox UnsavedValuesLogo1;
        private Label ReconnectStateLabel1;
        private PictureBox ReconnectStateLogo1;

        private GroupBox WindowsBehaviourGroup;
        private CheckBox AutoConnectControl;
        private CheckBox AutoFollowAirportControl;
        private CheckBox AlwaysOnTopControl;
        private CheckBox ScrollBarsControl;

        private GroupBox FSKeystrokeForwardingGroup;
        /// <summary>
        /// The previous, next, departures and arrivals keystroke fields are RichTextBox controls.
        /// Each key is therefore held as free text rather than as a Keys value.
        /// </summary>
        private RichTextBox FSPreviousKeyControl;
        private Label FSPreviousKeyLabel;

        private RichTextBox FSNextKeyControl;
        private Label FSDeparturesKeyLabel;
        private Label FSNextKeyLabel;
        private RichTextBox FSDeparturesKeyControl;
        private RichTextBox FSArrivalsKeyControl;
        private Label FSArrivalsKeyLabel;

        /// <summary>
        /// TabControl whose SelectedIndex is a zero-based index into its TabPages collection.
        /// </summary>
        private TabControl SettingsControl;
        private Button LoadDefaultTextButton;
        private Button LoadTextButton;
        /// <summary>
        /// Free-text filter box with two radio buttons named for a first and a second column. When
        /// the two buttons share a parent, at most one of them is checked.
        /// </summary>
        private TextBox FilterControl;
        private RadioButton FilterColumn1;
        private RadioButton FilterColumn2;
        private GroupBox FilterGroup;
        private Label TextLoadingLabel;
        private CheckBox hideDuplicatesControl;
        public RichTextBox DuplicateFlightsControl;
        private Label DuplicateFlightsLabel;

        private GroupBox DisplayModeGroup;
        /// <summary>
        /// Summary and historical display-mode buttons. PredictionModeButton, declared further
        /// down, is a third RadioButton with a matching name.
        /// </summary>
        private RadioButton SummaryModeButton;
        private RadioButton HistoricalModeButton;
        private RadioButton EditCallsignOverridesChoice;
        private RichTextBox RemoveDeparturesPeriodControl;
        private Label RemoveDeparturesPeriodLabel;
        private CheckBox FoldToUpperControl;
        private GroupBox ApproachControlGroup;
        private CheckBox RecoverStuckAircraftControl;
        private CheckBox RecoverTaxiInKillControl;
        private CheckBox ApproachSeparationControl;
        private Label WarpDecisionPointLabel;
        private RichTextBox WarpDecisionPointControl;
        private Label MinimumSeparationLabel;
        private RichTextBox MinimumSeparationControl;
        private TabPage DeploymentTab;
        private GroupBox CommonSimContentGroup;
        private Label UnsavedValuesLabel9;
        private PictureBox UnsavedValuesLogo9;
        private Label ReconnectStateLabel9;
        private PictureBox ReconnectStateLogo9;
        private Label RestartFSLabel;
        private PictureBox RestartFSIcon;
        public RichTextBox STBOperatedAircraftControl;
        private Label STBOperatedAircraft;
        private RadioButton PredictionModeButton;
        private CheckBox UseSTBServerDeleteAIControl;
        private GroupBox STBServerCommandsGroup;
        private GroupBox FollowAIGroup;
        private Label FollowAIInitialDistanceLabel;
        private RichTextBox FollowAIInitialDistanceControl;
        /// <summary>
        /// noUT2Label is a RichTextBox, not a Label, and noUT2Warning is a PictureBox. Only members
        /// of those types can be used on them.
        /// </summary>
        private RichTextBox noUT2Label;
        private PictureBox noUT2Warning;
        private GroupBox ut2Statistics;
        private Label ut2CallbacksLabel;
        public TextBox ut2Callbacks;
        private Label u2LastCallbackLabel;
        public TextBox ut2LastCallback;
        private Label Ut2DroppedPacketsLabel;
        public TextBox ut2DroppedPackets;
        private GroupBox ut2InterpretationGroup;
        private Label StbUt2ServerStateLabel;
        public TextBox ut2StateControl;
        private CheckBox ShowDepUt2IdCtrl;
        private CheckBox HideIncompleteFlightsControl;
        private CheckBox hideNISAircraftControl;
        /// <summary>
        /// Periods and thresholds here are RichTextBox text. A value typed as 15 reaches the code
        /// as the string "15" and must be parsed before any arithmetic.
        /// </summary>
        private RichTextBox NotInServicePeriodControl;
        private Label NotInServicePeriodLabel;
        private Label MinutesLabel10;
        private Label AirportMovementThresholdLabel;
        private RichTextBox RemoveDelayedFlightControl;
        private Label RemoveDelayedFlightLabel;
        private RichTextBox DelayClosedFlightControl;
        private Label DelayClosedFlightLabel;
        private Label PredictionPeriodLabel;
        /// <summary>
        /// When no item is selected in a ComboBox, SelectedIndex is -1 and SelectedItem is null.
        /// </summary>
        private ComboBox PredictionPeriodControl;
        private GroupBox AirportsGroup;
        private CheckBox AirportRealityBubbleControl;
        private CheckBox ShowTodaysDataOnly;
        private Label AirportMovementDisplayLabel;
        private RichTextBox AirportMovementThresholdControl;
        private GroupBox ut2Group;
        private CheckBox EnableUT2Support;
        private Label StbDsPortLabel;
        private RichTextBox StbDsPortControl;
        private Label SimHostnameLabel;
        private RichTextBox SimHostNameCtrl;
        private Label ut2StbPortLabel;
        private RichTextBox ut2XmitPortControl;
        private Label ut2StartKeyLabel;
        private RichTextBox ut2HotKeyControl;
        private CheckBox HonourIfrSliders;
        private CheckBox HonourVfrSliders;

        private GroupBox CommonGroup;
        private Label label1;
        private GroupBox stbdsGroup;
        /// <summary>
        /// The CC_ fields cover five states: Boarding, Delayed, Arrived, Departed and Cancelled.
        /// Each state has a label, a sample TextBox, a fill button and a text button, and
        /// CC_EnableControl is declared beside them.
        /// </summary>
        private CheckBox CC_EnableControl;
        private GroupBox CC_Group;
        private Button CC_BoardingFillButton;
        private Button CC_BoardingTextButton;
        private TextBox CC_BoardingSample;
        private Label CC_BoardingLabel;
        private Label CC_DelayedLabel;
        private TextBox CC_DelayedSample;
        private Button CC_DelayedFillButton;
        private Button CC_DelayedTextButton;
        private Label CC_ArrivedLabel;
        private TextBox CC_ArrivedSample;
        private Button CC_ArrivedFillButton;
        private Button CC_ArrivedTextButton;
        private Label CC_DepartedLabel;
        private TextBox CC_DepartedSample;
        private Button CC_DepartedFillButton;
        private Button CC_DepartedTextButton;
        private Label CC_CancelledLabel;
        private TextBox CC_CancelledSample;
        private Button CC_CancelledFillButton;
        private Button CC_CancelledTextButton;
        private GroupBox groupBox3;
        private GroupBox AlternateColourGroup;
        /// <summary>
        /// Five CAC radio buttons (Airport, Off, Remark, Code and Schedule) come with one colour
        /// button and one PictureBox sample. Only one of the five is checked at a time when they
        /// share a parent.
        /// </summary>
        private RadioButton CAC_Airport;
        private RadioButton CAC_Off;
        private RadioButton CAC_Remark;
        private RadioButton CAC_Code;
        private RadioButton CAC_Schedule;
        private Button CAC_ColourButton;
        private PictureBox CAC_Colour;
        /// <summary>
        /// One TFill CheckBox per CC_ state, declared in the order Cancelled, Delayed, Arrived,
        /// Departed, Boarding. This differs from the order of the state rows above, which has no
        /// effect on the compiler.
        /// </summary>
        private CheckBox CC_CancelledTFill;
        private CheckBox CC_DelayedTFill;
        private CheckBox CC_ArrivedTFill;
        private CheckBox CC_DepartedTFill;
        private CheckBox CC_BoardingTFill;
        private RichTextBox DistancePrecisionControl;
        private Label DistancePrecisionLabel;
        private GroupBox UserAircraftGroup;
        private CheckBox AutoDock;
        /// <summary>
        /// SeatBeltFinalCall and AvionicsFinalCall are two RadioButton choices, declared just
        /// before FinalCallEventGroup.
        /// </summary>
        private RadioButton SeatBeltFinalCall;
        private RadioButton AvionicsFinalCall;
        private GroupBox FinalCallEventGroup;
        /// <summary>
        /// Column check boxes follow three prefixes: ShowDep, ShowArr and ShowAll, with the group
        /// boxes DepartureColumns, ArrivalsColumns and AllAirportsColumns declared among them. The
        /// ShowAll set splits some columns into Dep and Arr variants, for example
        /// ShowAllDepGateCtrl and ShowAllArrGateCtrl.
        /// </summary>
        private CheckBox ShowArrFlightNumCtrl;
        private CheckBox ShowArrHeadingCtrl;
        private CheckBox ShowArrAltCtrl;
        private CheckBox ShowArrSpeedCtrl;
        private CheckBox ShowArrDistCtrl;
        private CheckBox ShowArrRunwayCtrl;
        private CheckBox ShowArrGateCtrl;
        private CheckBox ShowArrStateDescCtrl;
        private CheckBox ShowArrFlightTypeCtrl;
        private CheckBox ShowArrAirportCodesCtrl;
        private CheckBox ShowArrAirportNameCtrl;
        private CheckBox ShowArrAircraftTypeCtrl;
        private CheckBox ShowArrUt2IdCtrl;
        private CheckBox ShowArrFsStateCtrl;
        private CheckBox ShowArrFsIdCtrl;
        private CheckBox ShowArrAircraftRegCtrl;
        private CheckBox ShowArrAircraftTitleCtrl;
        private CheckBox ShowArrAirlineNameCtrl;
        private CheckBox ShowArrLogoCtrl;
        private CheckBox ShowArrCallSignCtrl;
        private CheckBox ShowAllFlightNumCtrl;
        private CheckBox ShowAllFlightTypeCtrl;
        private CheckBox ShowAllDepGateCtrl;
        private CheckBox ShowAllDepStateDescCtrl;
        private GroupBox DepartureColumns;
        private GroupBox AllAirportsColumns;
        private CheckBox ShowAllLogoCtrl;
        private CheckBox ShowAllUt2IdCtrl;
        private CheckBox ShowAllCallSignCtrl;
        private CheckBox ShowAllDepAirportCodesCtrl;
        private CheckBox ShowAllAirlineNameCtrl;
        private CheckBox ShowAllAircraftRegCtrl;
        private CheckBox ShowAllFsStateCtrl;
        private CheckBox ShowAllAircraftTitleCtrl;
        private CheckBox ShowAllDepAirportNameCtrl;
        private CheckBox ShowAllDepRunwayCtrl;
        private CheckBox ShowAllFsIdCtrl;
        private CheckBox ShowAllHeadingCtrl;
        private CheckBox ShowAllAircraftTypeCtrl;
        private CheckBox ShowAllAltCtrl;
        private CheckBox ShowAllSpeedCtrl;
        private CheckBox ShowAllDepDistCtrl;
        private CheckBox ShowAllArrRunwayCtrl;
        private CheckBox ShowAllArrGateCtrl;
        private CheckBox ShowAllArrAirportCodesCtrl;
        private CheckBox ShowAllArrAirportNameCtrl;
        private CheckBox ShowAllArrStateDescCtrl;
        private CheckBox ShowAllArrDistCtrl;
        private Label ExtendFinalCallLabel;
        private RichTextBox ExtendFinalCallCtrl;
        private PictureBox FlightsHeadingBackColorSample;
        private Button FlightsHeadingBackColorButton;
        private Label FlightsHeadingBackColorLabel;
        /// <summary>
        /// Each font entry pairs a RichTextBox with a button, for example AirportFontControl with
        /// AirportFontButton. System.Drawing.Font is immutable, so changing a font means assigning
        /// a new Font object.
        /// </summary>
        private TabPage FontsTab;
        private Label UnsavedValuesLabel20;
        private PictureBox UnsavedValuesLogo20;
        private Label ReconnectStateLabel20;
        private PictureBox ReconnectStateLogo20;
        private Label BoardHeadingTextControlLabel;
        private Label RowTextControlLabel;
        private Button RowTextFontButton;
        private Button RadioAndIndicatorsFontButton;
        private Label RadioAndIndicatorsLabel;
        private RichTextBox RadioAndIndicatorsFontControl;
        private Label ColumnHeadingTextControlLabel;
        private RichTextBox FSDateFontCtrl;
        private Button ColumnHeadingFontButton;
        private RichTextBox AirportFontControl;
        private Button FSDateFontButton;
        private Label FSDateFontLabel;
        private RichTextBox RowTextFontControl;
        private Button AirportFontButton;
        private RichTextBox ColumnHeadingFontControl;
        private Label AirportFontLabel;
        private RichTextBox BoardHeadingFontControl;
        private Button BoardHeadingFontButton;
        private Label AirportSampleLabel;
        private RichTextBox AirportSampleCtrl;
        private Label label5;
        private Button MsgBoxFontButton;
        private RichTextBox MsgBoxFontCtrl;
        private Label label4;
        private Button FSTimeFontButton;
        private RichTextBox FSTimeFontCtrl;
        private Label ColumnHeadingTextControlLabel1;
        private Label BoardHeadingTextControlLabel1;
        /// <summary>
        /// Colour sample PictureBoxes paired with buttons for column heading, row text and board
        /// heading. Their declarations interleave with the font fields above.
        /// </summary>
        private PictureBox ColumnHeadingColourSample;
        private Button ColumnHeadingColourButton;
        private Button RowTextColourButton;
        private PictureBox RowTextColourSample;
        private PictureBox BoardHeadingColourSample;
        private Button BoardHeadingColourButton;
        private Label RowTextControlLabel1;
        private CheckBox AutoLayoutCtrl;
        private GroupBox AirportLogosGroup;
        private Label AirportLogoWidthLabel;
        private RichTextBox AirportLogoWidthControl;
        private RichTextBox AirportLogoHeightControl;
        private Label AirportLogoHeightLabel;
        private Label PixelsLabel4;
        private Label PixelsLabel3;
        private Button LoadSimConnectCfgButton;
        /// <summary>
        /// Eight logo-source radio buttons are declared at separate points: here, at
        /// trafficGlobalLogosCtrl and at aigLogosCtrl. Radio buttons exclude one another only
        /// within one shared parent, so spreading the declarations out does not split their group.
        /// </summary>
        private RadioButton myTrafficXLogosCtrl;
        private GroupBox aiPackageGroup;
        private RadioButton ut2AiLogosCtrl;
        private RadioButton trafficXLogosCtrl;
        private RadioButton orbxLogosCtrl;
        private RadioButton noAiLogosCtrl;
        private RadioButton universalAiLogosCtrl;
        private CheckBox disposeSimConnect;
        private GroupBox departureFlapsGroup;
        private Label DepartureFlapsLabel;
        private RichTextBox DepartureFlapsCtrl;
        private Label TransparencyLabel;
        /// <summary>
        /// TrackBar.Value is an int kept between Minimum and Maximum, which default to 0 and 10.
        /// Assigning a value outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        private TrackBar TransparencySlider;
        private CheckBox ShowDepUserDistCtrl;
        private CheckBox ShowArrUserDistCtrl;
        private CheckBox ShowAllUserDistCtrl;
        private TabPage AiViewsTab;
        private GroupBox AiViewsSimKeys;
        /// <summary>
        /// Zoom-in and zoom-out keys are RichTextBox text, as is the toggle key declared later as
        /// StbObsToggleKeyCtrl.
        /// </summary>
        private RichTextBox StbObsZoomInKeyCtrl;
        private Label AiObsZoomInKeyLabel;
        private RichTextBox StbObsZoomOutKeyCtrl;
        private Label AiObsZoomOutKeyLabel;
        private Label UnsavedValuesLabel10;
        private PictureBox UnsavedValuesLogo10;
        private Label ReconnectStateLabel10;
        private PictureBox ReconnectStateLogo10;
        private Label FollowAndShadowViewLabel;
        private ComboBox FollowAndShadowViewCtrl;
        private CheckBox EnableStbObserverCtrl;
        /// <summary>
        /// RestartFSLabel and RestartFSIcon appear twice, here with suffix 1 and earlier without
        /// it, each pair declared beside a different group.
        /// </summary>
        private Label RestartFSLabel1;
        private PictureBox RestartFSIcon1;
        private CheckBox SwitchOnShadowControl;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private Label ClientComputerName;
        private CheckBox DefaultNonBglDepTimesCtrl;
        private CheckBox DefaultNonBglArrTimesCtrl;
        private Label SimContentStatusLabel;
        private Button SimContentActionButton;
        private Label SimContentActionLabel;
        private Label SimContentStatusCtl;
        /// <summary>
        /// SimContent and ViewAi each have an Undeployable and an Unremovable icon. These names
        /// match the two constant texts at the top of the class, which cover unavailable and
        /// unremovable features.
        /// </summary>
        private PictureBox SimContentUndeployableIcon;
        private GroupBox ViewAiGroup;
        private PictureBox ViewAiUndeployableIcon;
        private Button ViewAiActionButton;
        private Label ViewAiStatusLabel;
        private Label ViewAiActionLabel;
        private Label ViewAiStatusCtl;
        private PictureBox ViewAiUnremovableIcon;
        private PictureBox SimContentUnremovableIcon;
        private CheckBox IsSFCEnabledForNonBglCtl;
        private GroupBox groupBox4;
        private Label FlybyClosestDistanceFactorLabel;
        /// <summary>
        /// NumericUpDown holds a decimal Value. The user cannot enter a number outside Minimum and
        /// Maximum, which default to 0 and 100, and setting Value outside them in code throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private NumericUpDown FlybyClosestDistanceFactorCtrl;
        private NumericUpDown FlybyGroundAltOffsetCtrl;
        private Label FlybyGroundAltOffsetLabel;
        private NumericUpDown FlybyAirAltOffsetCtrl;
        private Label FlybyAirAltOffsetLabel;
        private RichTextBox StbObsToggleKeyCtrl;
        private Label StbObsToggleKeyLabel;
        private RadioButton trafficGlobalLogosCtrl;
        /// <summary>
        /// Twelve hot-key ComboBoxes, F1 to F12, each with a matching label. They are declared out
        /// of numeric order, which has no effect because fields are bound by name.
        /// </summary>
        private ComboBox F1HotKeyCommandCtrl;
        private GroupBox groupBox5;
        private Label F1HotKeyCommandLabel;
        private Label F2HotKeyCommandLabel;
        private Label F9HotKeyCommandLabel;
        private Label F8HotKeyCommandLabel;
        private Label F10HotKeyCommandLabel;
        private Label F11HotKeyCommandLabel;
        private Label F12HotKeyCommandLabel;
        private Label F7HotKeyCommandLabel;
        private Label F5HotKeyCommandLabel;
        private Label F6HotKeyCommandLabel;
        private Label F3HotKeyCommandLabel;
        private Label F4HotKeyCommandLabel;
        private ComboBox F2HotKeyCommandCtrl;
        private ComboBox F3HotKeyCommandCtrl;
        private ComboBox F6HotKeyCommandCtrl;
        private ComboBox F7HotKeyCommandCtrl;
        private ComboBox F8HotKeyCommandCtrl;
        private ComboBox F9HotKeyCommandCtrl;
        private ComboBox F10HotKeyCommandCtrl;
        private ComboBox F12HotKeyCommandCtrl;
        private ComboBox F11HotKeyCommandCtrl;
        private ComboBox F5HotKeyCommandCtrl;
        private ComboBox F4HotKeyCommandCtrl;
        private Label IsSFCEnabledForNonBglLabel;
        public RichTextBox userSimObjectId;
        private Label label2;
        private RadioButton aigLogosCtrl;

        /// <summary>
        /// Hot-key tooltip text, declared after most control fields. As a const it is static, so it
        /// is available before any instance of the form exists.
        /// </summary>
        private const string HOTKEY_TT = "Maps keystrokes made in STB (when STB has windows focus) to STB commands, providing a fast path to your favourites.";
        private GroupBox groupBox6;
        /// <summary>
        /// LocalTimeBtn and ZuluTimeBtn are two RadioButton choices. When both share a parent,
        /// checking one unchecks the other.
        /// </summary>
        private RadioButton LocalTimeBtn;
        private RadioButton ZuluTimeBtn;
        private Label label3;
        /// <summary>
        /// enableDepartureFlapsCtrl is a CheckBox declared apart from departureFlapsGroup and
        /// DepartureFlapsCtrl, which appear earlier in the class.
        /// </summary>
        private CheckBox enableDepartureFlapsCtrl;
    }
}
