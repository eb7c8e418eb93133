/*
 * Creates the settings notebook's tabs and controls, then calls five InitializeComponentPart
 * methods for the remaining setup.
 */
namespace PELRENIX.STB.Client
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.SettingsOKButton = new System.Windows.Forms.Button();
            this.aFontDialogue = new System.Windows.Forms.FontDialog();
            this.SettingsCancelButton = new System.Windows.Forms.Button();
            this.SettingsLoadButton = new System.Windows.Forms.Button();
            this.SettingsSaveButton = new System.Windows.Forms.Button();
            this.SettingsResetButton = new System.Windows.Forms.Button();
            this.aColourDialogue = new System.Windows.Forms.ColorDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.StatisticsTab = new System.Windows.Forms.TabPage();
            this.AircraftStatsGroup = new System.Windows.Forms.GroupBox();
            this.userSimObjectId = new System.Windows.Forms.RichTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.STBOperatedAircraftControl = new System.Windows.Forms.RichTextBox();
            this.DuplicateFlightsControl = new System.Windows.Forms.RichTextBox();
            this.DuplicateFlightsLabel = new System.Windows.Forms.Label();
            this.STBOperatedAircraft = new System.Windows.Forms.Label();
            this.FSAICountLabel = new System.Windows.Forms.Label();
            this.MTBFlightCountLabel = new System.Windows.Forms.Label();
            this.FSAICount = new System.Windows.Forms.RichTextBox();
            this.STBFlightCount = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ClientComputerName = new System.Windows.Forms.Label();
            this.ut2Statistics = new System.Windows.Forms.GroupBox();
            this.StbUt2ServerStateLabel = new System.Windows.Forms.Label();
            this.ut2StateControl = new System.Windows.Forms.TextBox();
            this.Ut2DroppedPacketsLabel = new System.Windows.Forms.Label();
            this.ut2DroppedPackets = new System.Windows.Forms.TextBox();
            this.u2LastCallbackLabel = new System.Windows.Forms.Label();
            this.ut2LastCallback = new System.Windows.Forms.TextBox();
            this.ut2CallbacksLabel = new System.Windows.Forms.Label();
            this.ut2Callbacks = new System.Windows.Forms.TextBox();
            this.SoftwareLevelsGroup = new System.Windows.Forms.GroupBox();
            this.MyTrafficBoardVersionLabel = new System.Windows.Forms.Label();
            this.SimVersionLabel = new System.Windows.Forms.Label();
            this.MTBVersion = new System.Windows.Forms.TextBox();
            this.FSServerVersion = new System.Windows.Forms.TextBox();
            this.FSClientVersion = new System.Windows.Forms.TextBox();
            this.FSClientVersionLabel = new System.Windows.Forms.Label();
            this.AirportStatsGroup = new System.Windows.Forms.GroupBox();
            this.CacheDeletionsLabel = new System.Windows.Forms.Label();
            this.CacheDeletionsCount = new System.Windows.Forms.RichTextBox();
            this.CacheMissesLabel = new System.Windows.Forms.Label();
            this.CacheMissCount = new System.Windows.Forms.RichTextBox();
            this.AirportCountLabel = new System.Windows.Forms.Label();
            this.CacheHitsLabel = new System.Windows.Forms.Label();
            this.AirportCount = new System.Windows.Forms.RichTextBox();
            this.CacheHitCount = new System.Windows.Forms.RichTextBox();
            this.CommandsTab = new System.Windows.Forms.TabPage();
            this.IsSFCEnabledForNonBglLabel = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.F2HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F9HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F8HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F10HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F11HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F12HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F7HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F5HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F6HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F3HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F4HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F2HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F3HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F6HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F7HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F8HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F9HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F10HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F12HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F11HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F5HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F1HotKeyCommandLabel = new System.Windows.Forms.Label();
            this.F4HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.F1HotKeyCommandCtrl = new System.Windows.Forms.ComboBox();
            this.IsSFCEnabledForNonBglCtl = new System.Windows.Forms.CheckBox();
            this.departureFlapsGroup = new System.Windows.Forms.GroupBox();
            this.DepartureFlapsLabel = new System.Windows.Forms.Label();
            this.DepartureFlapsCtrl = new System.Windows.Forms.RichTextBox();
            this.disposeSimConnect = new System.Windows.Forms.CheckBox();
            this.UserAircraftGroup = new System.Windows.Forms.GroupBox();
            this.FinalCallEventGroup = new System.Windows.Forms.GroupBox();
            this.SeatBeltFinalCall = new System.Windows.Forms.RadioButton();
            this.AvionicsFinalCall = new System.Windows.Forms.RadioButton();
            this.AutoDock = new System.Windows.Forms.CheckBox();
            this.FollowAIGroup = new System.Windows.Forms.GroupBox();
            this.FollowAIInitialDistanceLabel = new System.Windows.Forms.Label();
            this.FollowAIInitialDistanceControl = new System.Windows.Forms.RichTextBox();
            this.STBServerCommandsGroup = new System.Windows.Forms.GroupBox();
            this.UseSTBServerDeleteAIControl = new System.Windows.Forms.CheckBox();
            this.UnsavedValuesLabel5 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo5 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel5 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo5 = new System.Windows.Forms.PictureBox();
            this.ChaseAIGroup = new System.Windows.Forms.GroupBox();
            this.ChaseInitialDistanceLabel = new System.Windows.Forms.Label();
            this.ChaseAltitudeOffsetLabel = new System.Windows.Forms.Label();
            this.ChaseInitialDistance = new System.Windows.Forms.RichTextBox();
            this.ChaseAltitudeOffsetControl = new System.Windows.Forms.RichTextBox();
            this.ChaseInitialBearing = new System.Windows.Forms.RichTextBox();
            this.ChaseInitialBearingLabel = new System.Windows.Forms.Label();
            this.DataInterpretationTab = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.LocalTimeBtn = new System.Windows.Forms.RadioButton();
            this.ZuluTimeBtn = new System.Windows.Forms.RadioButton();
            this.CommonGroup = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DistancePrecisionControl = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.DistancePrecisionLabel = new System.Windows.Forms.Label();
            this.HideIncompleteFlightsControl = new System.Windows.Forms.CheckBox();
            this.RemoveDelayedFlightLabel = new System.Windows.Forms.Label();
            this.RemoveDelayedFlightControl = new System.Windows.Forms.RichTextBox();
            this.hideDuplicatesControl = new System.Windows.Forms.CheckBox();
            this.ut2InterpretationGroup = new System.Windows.Forms.GroupBox();
            this.NotInServicePeriodLabel = new System.Windows.Forms.Label();
            this.MinutesLabel10 = new System.Windows.Forms.Label();
            this.NotInServicePeriodControl = new System.Windows.Forms.RichTextBox();
            this.hideNISAircraftControl = new System.Windows.Forms.CheckBox();
            this.DisplayModeGroup = new System.Windows.Forms.GroupBox();
            this.HonourVfrSliders = new System.Windows.Forms.CheckBox();
            this.HonourIfrSliders = new System.Windows.Forms.CheckBox();
            this.PredictionPeriodLabel = new System.Windows.Forms.Label();
            this.PredictionPeriodControl = new System.Windows.Forms.ComboBox();
            this.PredictionModeButton = new System.Windows.Forms.RadioButton();
            this.SummaryModeButton = new System.Windows.Forms.RadioButton();
            this.HistoricalModeButton = new System.Windows.Forms.RadioButton();
            this.UnsavedValuesLabel2 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo2 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel2 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo2 = new System.Windows.Forms.PictureBox();
            this.DeparturesGroup = new System.Windows.Forms.GroupBox();
            this.DefaultNonBglDepTimesCtrl = new System.Windows.Forms.CheckBox();
            this.ExtendFinalCallLabel = new System.Windows.Forms.Label();
            this.ExtendFinalCallCtrl = new System.Windows.Forms.RichTextBox();
            this.DelayClosedFlightControl = new System.Windows.Forms.RichTextBox();
            this.DelayClosedFlightLabel = new System.Windows.Forms.Label();
            this.MinutesLabel6 = new System.Windows.Forms.Label();
            this.RemoveDeparturesPeriodControl = new System.Windows.Forms.RichTextBox();
            this.RemoveDeparturesPeriodLabel = new System.Windows.Forms.Label();
            this.HideDepartedDeparturesControl = new System.Windows.Forms.CheckBox();
            this.RemainsInViewPeriodControl = new System.Windows.Forms.RichTextBox();
            this.ArrivalsGroup = new System.Windows.Forms.GroupBox();
            this.DefaultNonBglArrTimesCtrl = new System.Windows.Forms.CheckBox();
            this.MinutesLabel3 = new System.Windows.Forms.Label();
            this.TerminatedArrivalPeriodControl = new System.Windows.Forms.RichTextBox();
            this.ArrivalScheduleOffsetControl = new System.Windows.Forms.RichTextBox();
            this.TerminatedArrivalPeriodLabel = new System.Windows.Forms.Label();
            this.BaggageReclaimPeriodLabel = new System.Windows.Forms.Label();
            this.BaggageReclaimPeriodControl = new System.Windows.Forms.RichTextBox();
            this.ArrivalScheduleOffsetLabel = new System.Windows.Forms.Label();
            this.LogosTab = new System.Windows.Forms.TabPage();
            this.aiPackageGroup = new System.Windows.Forms.GroupBox();
            this.aigLogosCtrl = new System.Windows.Forms.RadioButton();
            this.trafficGlobalLogosCtrl = new System.Windows.Forms.RadioButton();
            this.universalAiLogosCtrl = new System.Windows.Forms.RadioButton();
            this.noAiLogosCtrl = new System.Windows.Forms.RadioButton();
            this.ut2AiLogosCtrl = new System.Windows.Forms.RadioButton();
            this.trafficXLogosCtrl = new System.Windows.Forms.RadioButton();
            this.myTrafficXLogosCtrl = new System.Windows.Forms.RadioButton();
            this.orbxLogosCtrl = new System.Windows.Forms.RadioButton();
            this.AirportLogosGroup = new System.Windows.Forms.GroupBox();
            this.AirportLogoWidthLabel = new System.Windows.Forms.Label();
            this.AirportLogoWidthControl = new System.Windows.Forms.RichTextBox();
            this.AirportLogoHeightControl = new System.Windows.Forms.RichTextBox();
            this.AirportLogoHeightLabel = new System.Windows.Forms.Label();
            this.PixelsLabel4 = new System.Windows.Forms.Label();
            this.PixelsLabel3 = new System.Windows.Forms.Label();
            this.UnsavedValuesLabel6 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo6 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel6 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo6 = new System.Windows.Forms.PictureBox();
            this.AirlineLogosGroup = new System.Windows.Forms.GroupBox();
            this.AirlineLogoWidthLabel = new System.Windows.Forms.Label();
            this.AirlineLogoWidthControl = new System.Windows.Forms.RichTextBox();
            this.AirlineLogoHeightControl = new System.Windows.Forms.RichTextBox();
            this.AirlineLogoHeightLabel = new System.Windows.Forms.Label();
            this.PixelsLabel2 = new System.Windows.Forms.Label();
            this.PixelsLabel = new System.Windows.Forms.Label();
            this.UserLogosPathLabel = new System.Windows.Forms.Label();
            this.UserLogosPathControl = new System.Windows.Forms.RichTextBox();
            this.UserLogosPathButton = new System.Windows.Forms.Button();
            this.ObjectsTab = new System.Windows.Forms.TabPage();
            this.EditCallsignOverridesChoice = new System.Windows.Forms.RadioButton();
            this.TextLoadingLabel = new System.Windows.Forms.Label();
            this.FilterGroup = new System.Windows.Forms.GroupBox();
            this.FilterColumn1 = new System.Windows.Forms.RadioButton();
            this.FilterControl = new System.Windows.Forms.TextBox();
            this.FilterColumn2 = new System.Windows.Forms.RadioButton();
            this.LoadDefaultTextButton = new System.Windows.Forms.Button();
            this.LoadTextButton = new System.Windows.Forms.Button();
            this.EditDepartureStatesChoice = new System.Windows.Forms.RadioButton();
            this.EditArrivalStatesChoice = new System.Windows.Forms.RadioButton();
            this.EditHeadingsChoice = new System.Windows.Forms.RadioButton();
            this.EditAirportChoice = new System.Windows.Forms.RadioButton();
            this.EditAircraftChoice = new System.Windows.Forms.RadioButton();
            this.EditAirlinesChoice = new System.Windows.Forms.RadioButton();
            this.TextGrid = new System.Windows.Forms.DataGridView();
            this.UnsavedValuesLabel8 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo8 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel8 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo8 = new System.Windows.Forms.PictureBox();
            this.ColoursTab = new System.Windows.Forms.TabPage();
            this.AlternateColourGroup = new System.Windows.Forms.GroupBox();
            this.CAC_ColourButton = new System.Windows.Forms.Button();
            this.CAC_Colour = new System.Windows.Forms.PictureBox();
            this.CAC_Remark = new System.Windows.Forms.RadioButton();
            this.CAC_Code = new System.Windows.Forms.RadioButton();
            this.CAC_Schedule = new System.Windows.Forms.RadioButton();
            this.CAC_Airport = new System.Windows.Forms.RadioButton();
            this.CAC_Off = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.RowTextControlLabel1 = new System.Windows.Forms.Label();
            this.ColumnHeadingColourSample = new System.Windows.Forms.PictureBox();
            this.ColumnHeadingTextControlLabel1 = new System.Windows.Forms.Label();
            this.FlightsHeadingBackColorSample = new System.Windows.Forms.PictureBox();
            this.BoardHeadingTextControlLabel1 = new System.Windows.Forms.Label();
            this.ColumnHeadingColourButton = new System.Windows.Forms.Button();
            this.Row1BackColourLabel = new System.Windows.Forms.Label();
            this.ControlsBackColourButton = new System.Windows.Forms.Button();
            this.ControlsBackColourLabel = new System.Windows.Forms.Label();
            this.RowTextColourButton = new System.Windows.Forms.Button();
            this.ControlsBackColourSample = new System.Windows.Forms.PictureBox();
            this.FlightsHeadingBackColorButton = new System.Windows.Forms.Button();
            this.RowTextColourSample = new System.Windows.Forms.PictureBox();
            this.Row2BackColourSample = new System.Windows.Forms.PictureBox();
            this.BoardHeadingColourSample = new System.Windows.Forms.PictureBox();
            this.Row2BackColourButton = new System.Windows.Forms.Button();
            this.Row2BackColourLabel = new System.Windows.Forms.Label();
            this.BoardHeadingColourButton = new System.Windows.Forms.Button();
            this.Row1BackColourSample = new System.Windows.Forms.PictureBox();
            this.FlightsHeadingBackColorLabel = new System.Windows.Forms.Label();
            this.BoardBackColourSample = new System.Windows.Forms.PictureBox();
            this.Row1BackColourButton = new System.Windows.Forms.Button();
            this.BoardBackColorButton = new System.Windows.Forms.Button();
            this.BoardBackColourLabel = new System.Windows.Forms.Label();
            this.CC_Group = new System.Windows.Forms.GroupBox();
            this.CC_CancelledTFill = new System.Windows.Forms.CheckBox();
            this.CC_DelayedTFill = new System.Windows.Forms.CheckBox();
            this.CC_ArrivedTFill = new System.Windows.Forms.CheckBox();
            this.CC_DepartedTFill = new System.Windows.Forms.CheckBox();
            this.CC_BoardingTFill = new System.Windows.Forms.CheckBox();
            this.CC_CancelledLabel = new System.Windows.Forms.Label();
            this.CC_CancelledSample = new System.Windows.Forms.TextBox();
            this.CC_CancelledFillButton = new System.Windows.Forms.Button();
            this.CC_CancelledTextButton = new System.Windows.Forms.Button();
            this.CC_DelayedLabel = new System.Windows.Forms.Label();
            this.CC_DelayedSample = new System.Windows.Forms.TextBox();
            this.CC_DelayedFillButton = new System.Windows.Forms.Button();
            this.CC_DelayedTextButton = new System.Windows.Forms.Button();
            this.CC_ArrivedLabel = new System.Windows.Forms.Label();
            this.CC_ArrivedSample = new System.Windows.Forms.TextBox();
            this.CC_ArrivedFillButton = new System.Windows.Forms.Button();
            this.CC_ArrivedTextButton = new System.Windows.Forms.Button();
            this.CC_DepartedLabel = new System.Windows.Forms.Label();
            this.CC_DepartedSample = new System.Windows.Forms.TextBox();
            this.CC_DepartedFillButton = new System.Windows.Forms.Button();
            this.CC_DepartedTextButton = new System.Windows.Forms.Button();
            this.CC_BoardingLabel = new System.Windows.Forms.Label();
            this.CC_BoardingSample = new System.Windows.Forms.TextBox();
            this.CC_BoardingFillButton = new System.Windows.Forms.Button();
            this.CC_BoardingTextButton = new System.Windows.Forms.Button();
            this.CC_EnableControl = new System.Windows.Forms.CheckBox();
            this.UnsavedValuesLabel4 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo4 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel4 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo4 = new System.Windows.Forms.PictureBox();
            this.ColumnsTab = new System.Windows.Forms.TabPage();
            this.AllAirportsColumns = new System.Windows.Forms.GroupBox();
            this.ShowAllUserDistCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrDistCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllArrStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllLogoCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllUt2IdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllCallSignCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAirlineNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFlightTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAircraftRegCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFsStateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFlightNumCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAircraftTitleCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllFsIdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllHeadingCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAircraftTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllAltCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllSpeedCtrl = new System.Windows.Forms.CheckBox();
            this.ShowAllDepDistCtrl = new System.Windows.Forms.CheckBox();
            this.DepartureColumns = new System.Windows.Forms.GroupBox();
            this.ShowDepUserDistCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepDistCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepSpeedCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAltCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepHeadingCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAirlineNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAircraftRegCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepUt2IdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepCallSignCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFsIdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFsStateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAircraftTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepLogoCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAircraftTitleCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFlightNumCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepFlightTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowDepStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.UnsavedValuesLabel7 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo7 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel7 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo7 = new System.Windows.Forms.PictureBox();
            this.ArrivalsColumns = new System.Windows.Forms.GroupBox();
            this.ShowArrUserDistCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrLogoCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrUt2IdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrCallSignCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAirportCodesCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAirlineNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAircraftRegCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFsStateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAircraftTitleCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAirportNameCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrRunwayCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFsIdCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrHeadingCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFlightTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrGateCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAircraftTypeCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrFlightNumCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrAltCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrStateDescCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrSpeedCtrl = new System.Windows.Forms.CheckBox();
            this.ShowArrDistCtrl = new System.Windows.Forms.CheckBox();
            this.ControlTab = new System.Windows.Forms.TabPage();
            this.AirportsGroup = new System.Windows.Forms.GroupBox();
            this.AirportRealityBubbleControl = new System.Windows.Forms.CheckBox();
            this.ShowTodaysDataOnly = new System.Windows.Forms.CheckBox();
            this.AirportMovementDisplayLabel = new System.Windows.Forms.Label();
            this.AirportMovementThresholdControl = new System.Windows.Forms.RichTextBox();
            this.AutoFollowAirportControl = new System.Windows.Forms.CheckBox();
            this.ApproachControlGroup = new System.Windows.Forms.GroupBox();
            this.RecoverStuckAircraftControl = new System.Windows.Forms.CheckBox();
            this.RecoverTaxiInKillControl = new System.Windows.Forms.CheckBox();
            this.ApproachSeparationControl = new System.Windows.Forms.CheckBox();
            this.WarpDecisionPointLabel = new System.Windows.Forms.Label();
            this.WarpDecisionPointControl = new System.Windows.Forms.RichTextBox();
            this.MinimumSeparationLabel = new System.Windows.Forms.Label();
            this.MinimumSeparationControl = new System.Windows.Forms.RichTextBox();
            this.UnsavedValuesLabel1 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo1 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel1 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo1 = new System.Windows.Forms.PictureBox();
            this.WindowsBehaviourGroup = new System.Windows.Forms.GroupBox();
            this.TransparencyLabel = new System.Windows.Forms.Label();
            this.TransparencySlider = new System.Windows.Forms.TrackBar();
            this.AutoLayoutCtrl = new System.Windows.Forms.CheckBox();
            this.LanguageControlLabel = new System.Windows.Forms.Label();
            this.LanguageControl = new System.Windows.Forms.ComboBox();
            this.FoldToUpperControl = new System.Windows.Forms.CheckBox();
            this.AutoConnectControl = new System.Windows.Forms.CheckBox();
            this.AlwaysOnTopControl = new System.Windows.Forms.CheckBox();
            this.ScrollBarsControl = new System.Windows.Forms.CheckBox();
            this.FSKeystrokeForwardingGroup = new System.Windows.Forms.GroupBox();
            this.FSPreviousKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSPreviousKeyLabel = new System.Windows.Forms.Label();
            this.FSNextKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSDeparturesKeyLabel = new System.Windows.Forms.Label();
            this.FSNextKeyLabel = new System.Windows.Forms.Label();
            this.FSDeparturesKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSArrivalsKeyControl = new System.Windows.Forms.RichTextBox();
            this.FSArrivalsKeyLabel = new System.Windows.Forms.Label();
            this.SwitchOnShadowControl = new System.Windows.Forms.CheckBox();
            this.SettingsControl = new System.Windows.Forms.TabControl();
            this.FontsTab = new System.Windows.Forms.TabPage();
            this.AirportSampleLabel = new System.Windows.Forms.Label();
            this.AirportSampleCtrl = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MsgBoxFontButton = new System.Windows.Forms.Button();
            this.MsgBoxFontCtrl = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.FSTimeFontButton = new System.Windows.Forms.Button();
            this.FSTimeFontCtrl = new System.Windows.Forms.RichTextBox();
            this.BoardHeadingTextControlLabel = new System.Windows.Forms.Label();
            this.ColumnHeadingTextControlLabel = new System.Windows.Forms.Label();
            this.UnsavedValuesLabel20 = new System.Windows.Forms.Label();
            this.ColumnHeadingFontButton = new System.Windows.Forms.Button();
            this.RowTextControlLabel = new System.Windows.Forms.Label();
            this.RowTextFontButton = new System.Windows.Forms.Button();
            this.UnsavedValuesLogo20 = new System.Windows.Forms.PictureBox();
            this.ColumnHeadingFontControl = new System.Windows.Forms.RichTextBox();
            this.BoardHeadingFontControl = new System.Windows.Forms.RichTextBox();
            this.ReconnectStateLabel20 = new System.Windows.Forms.Label();
            this.BoardHeadingFontButton = new System.Windows.Forms.Button();
            this.RadioAndIndicatorsFontButton = new System.Windows.Forms.Button();
            this.ReconnectStateLogo20 = new System.Windows.Forms.PictureBox();
            this.RadioAndIndicatorsLabel = new System.Windows.Forms.Label();
            this.FSDateFontLabel = new System.Windows.Forms.Label();
            this.RowTextFontControl = new System.Windows.Forms.RichTextBox();
            this.RadioAndIndicatorsFontControl = new System.Windows.Forms.RichTextBox();
            this.FSDateFontButton = new System.Windows.Forms.Button();
            this.FSDateFontCtrl = new System.Windows.Forms.RichTextBox();
            this.AirportFontLabel = new System.Windows.Forms.Label();
            this.AirportFontButton = new System.Windows.Forms.Button();
            this.AirportFontControl = new System.Windows.Forms.RichTextBox();
            this.AiViewsTab = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.FollowAndShadowViewCtrl = new System.Windows.Forms.ComboBox();
            this.FollowAndShadowViewLabel = new System.Windows.Forms.Label();
            this.RestartFSLabel1 = new System.Windows.Forms.Label();
            this.RestartFSIcon1 = new System.Windows.Forms.PictureBox();
            this.UnsavedValuesLabel10 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo10 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel10 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo10 = new System.Windows.Forms.PictureBox();
            this.AiViewsSimKeys = new System.Windows.Forms.GroupBox();
            this.StbObsToggleKeyCtrl = new System.Windows.Forms.RichTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.FlybyAirAltOffsetCtrl = new System.Windows.Forms.NumericUpDown();
            this.FlybyAirAltOffsetLabel = new System.Windows.Forms.Label();
            this.FlybyGroundAltOffsetCtrl = new System.Windows.Forms.NumericUpDown();
            this.FlybyGroundAltOffsetLabel = new System.Windows.Forms.Label();
            this.FlybyClosestDistanceFactorCtrl = new System.Windows.Forms.NumericUpDown();
            this.FlybyClosestDistanceFactorLabel = new System.Windows.Forms.Label();
            this.EnableStbObserverCtrl = new System.Windows.Forms.CheckBox();
            this.StbObsToggleKeyLabel = new System.Windows.Forms.Label();
            this.StbObsZoomInKeyCtrl = new System.Windows.Forms.RichTextBox();
            this.AiObsZoomInKeyLabel = new System.Windows.Forms.Label();
            this.StbObsZoomOutKeyCtrl = new System.Windows.Forms.RichTextBox();
            this.AiObsZoomOutKeyLabel = new System.Windows.Forms.Label();
            this.DeploymentTab = new System.Windows.Forms.TabPage();
            this.ViewAiGroup = new System.Windows.Forms.GroupBox();
            this.ViewAiUnremovableIcon = new System.Windows.Forms.PictureBox();
            this.ViewAiUndeployableIcon = new System.Windows.Forms.PictureBox();
            this.ViewAiActionButton = new System.Windows.Forms.Button();
            this.ViewAiStatusLabel = new System.Windows.Forms.Label();
            this.ViewAiActionLabel = new System.Windows.Forms.Label();
            this.ViewAiStatusCtl = new System.Windows.Forms.Label();
            this.stbdsGroup = new System.Windows.Forms.GroupBox();
            this.LoadSimConnectCfgButton = new System.Windows.Forms.Button();
            this.SimHostnameLabel = new System.Windows.Forms.Label();
            this.SimHostNameCtrl = new System.Windows.Forms.RichTextBox();
            this.StbDsPortLabel = new System.Windows.Forms.Label();
            this.StbDsPortControl = new System.Windows.Forms.RichTextBox();
            this.noUT2Label = new System.Windows.Forms.RichTextBox();
            this.noUT2Warning = new System.Windows.Forms.PictureBox();
            this.ut2Group = new System.Windows.Forms.GroupBox();
            this.EnableUT2Support = new System.Windows.Forms.CheckBox();
            this.ut2StbPortLabel = new System.Windows.Forms.Label();
            this.ut2XmitPortControl = new System.Windows.Forms.RichTextBox();
            this.ut2StartKeyLabel = new System.Windows.Forms.Label();
            this.ut2HotKeyControl = new System.Windows.Forms.RichTextBox();
            this.RestartFSLabel = new System.Windows.Forms.Label();
            this.RestartFSIcon = new System.Windows.Forms.PictureBox();
            this.UnsavedValuesLabel9 = new System.Windows.Forms.Label();
            this.UnsavedValuesLogo9 = new System.Windows.Forms.PictureBox();
            this.ReconnectStateLabel9 = new System.Windows.Forms.Label();
            this.ReconnectStateLogo9 = new System.Windows.Forms.PictureBox();
            this.CommonSimContentGroup = new System.Windows.Forms.GroupBox();
            this.SimContentUnremovableIcon = new System.Windows.Forms.PictureBox();
            this.SimContentUndeployableIcon = new System.Windows.Forms.PictureBox();
            this.SimContentActionButton = new System.Windows.Forms.Button();
            this.SimContentStatusLabel = new System.Windows.Forms.Label();
            this.SimContentActionLabel = new System.Windows.Forms.Label();
            this.SimContentStatusCtl = new System.Windows.Forms.Label();
            this.AirportMovementThresholdLabel = new System.Windows.Forms.Label();
            this.enableDepartureFlapsCtrl = new System.Windows.Forms.CheckBox();
            this.StatisticsTab.SuspendLayout();
            this.AircraftStatsGroup.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.ut2Statistics.SuspendLayout();
            this.SoftwareLevelsGroup.SuspendLayout();
            this.AirportStatsGroup.SuspendLayout();
            this.CommandsTab.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.departureFlapsGroup.SuspendLayout();
            this.UserAircraftGroup.SuspendLayout();
            this.FinalCallEventGroup.SuspendLayout();
            this.FollowAIGroup.SuspendLayout();
            this.STBServerCommandsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo5)).BeginInit();
            this.ChaseAIGroup.SuspendLayout();
            this.DataInterpretationTab.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.CommonGroup.SuspendLayout();
            this.ut2InterpretationGroup.SuspendLayout();
            this.DisplayModeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo2)).BeginInit();
            this.DeparturesGroup.SuspendLayout();
            this.ArrivalsGroup.SuspendLayout();
            this.LogosTab.SuspendLayout();
            this.aiPackageGroup.SuspendLayout();
            this.AirportLogosGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo6)).BeginInit();
            this.AirlineLogosGroup.SuspendLayout();
            this.ObjectsTab.SuspendLayout();
            this.FilterGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo8)).BeginInit();
            this.ColoursTab.SuspendLayout();
            this.AlternateColourGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CAC_Colour)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ColumnHeadingColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlightsHeadingBackColorSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlsBackColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RowTextColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Row2BackColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoardHeadingColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Row1BackColourSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BoardBackColourSample)).BeginInit();
            this.CC_Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo4)).BeginInit();
            this.ColumnsTab.SuspendLayout();
            this.AllAirportsColumns.SuspendLayout();
            this.DepartureColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo7)).BeginInit();
            this.ArrivalsColumns.SuspendLayout();
            this.ControlTab.SuspendLayout();
            this.AirportsGroup.SuspendLayout();
            this.ApproachControlGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo1)).BeginInit();
            this.WindowsBehaviourGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TransparencySlider)).BeginInit();
            this.FSKeystrokeForwardingGroup.SuspendLayout();
            this.SettingsControl.SuspendLayout();
            this.FontsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo20)).BeginInit();
            this.AiViewsTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RestartFSIcon1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo10)).BeginInit();
            this.AiViewsSimKeys.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlybyAirAltOffsetCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlybyGroundAltOffsetCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FlybyClosestDistanceFactorCtrl)).BeginInit();
            this.DeploymentTab.SuspendLayout();
            this.ViewAiGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewAiUnremovableIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewAiUndeployableIcon)).BeginInit();
            this.stbdsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.noUT2Warning)).BeginInit();
            this.ut2Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RestartFSIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnsavedValuesLogo9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReconnectStateLogo9)).BeginInit();
            this.CommonSimContentGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SimContentUnremovableIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SimContentUndeployableIcon)).BeginInit();
            this.SuspendLayout();

            // SettingsOKButton
            this.SettingsOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsOKButton.Location = new System.Drawing.Point(800, 498);
            this.SettingsOKButton.Name = "SettingsOKButton";
            this.SettingsOKButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsOKButton.TabIndex = 0;
            this.SettingsOKButton.Text = "OK";
            this.SettingsOKButton.UseVisualStyleBackColor = true;
            this.SettingsOKButton.Click += new System.EventHandler(this.OK_Click);

            // SettingsCancelButton
            this.SettingsCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.SettingsCancelButton.Location = new System.Drawing.Point(881, 498);
            this.SettingsCancelButton.Name = "SettingsCancelButton";
            this.SettingsCancelButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsCancelButton.TabIndex = 25;
            this.SettingsCancelButton.Text = "Cancel";
            this.SettingsCancelButton.UseVisualStyleBackColor = true;
            this.SettingsCancelButton.Click += new System.EventHandler(this.CancelButton_Click);

            // SettingsLoadButton
            this.SettingsLoadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SettingsLoadButton.Location = new System.Drawing.Point(10, 498);
            this.SettingsLoadButton.Name = "SettingsLoadButton";
            this.SettingsLoadButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsLoadButton.TabIndex = 26;
            this.SettingsLoadButton.Text = "Load";
            this.SettingsLoadButton.UseVisualStyleBackColor = true;
            this.SettingsLoadButton.Click += new System.EventHandler(this.LoadButton_Click);

            // SettingsSaveButton
            this.SettingsSaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SettingsSaveButton.Location = new System.Drawing.Point(91, 498);
            this.SettingsSaveButton.Name = "SettingsSaveButton";
            this.SettingsSaveButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsSaveButton.TabIndex = 27;
            this.SettingsSaveButton.Text = "Save";
            this.SettingsSaveButton.UseVisualStyleBackColor = true;
            this.SettingsSaveButton.Click += new System.EventHandler(this.SaveButton_Click);

            // SettingsResetButton
            this.SettingsResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SettingsResetButton.Location = new System.Drawing.Point(172, 498);
            this.SettingsResetButton.Name = "SettingsResetButton";
            this.SettingsResetButton.Size = new System.Drawing.Size(75, 23);
            this.SettingsResetButton.TabIndex = 40;
            this.SettingsResetButton.Text = "Reset";
            this.SettingsResetButton.UseVisualStyleBackColor = true;
            this.SettingsResetButton.Click += new System.EventHandler(this.SettingsResetButton_Click);

            // openFileDialog1
            this.openFileDialog1.FileName = "openFileDialog1";

            // StatisticsTab
            this.StatisticsTab.AutoScroll = true;
            this.StatisticsTab.Controls.Add(this.AircraftStatsGroup);
            this.StatisticsTab.Controls.Add(this.groupBox1);
            this.StatisticsTab.Controls.Add(this.ut2Statistics);
            this.StatisticsTab.Controls.Add(this.SoftwareLevelsGroup);
            this.StatisticsTab.Controls.Add(this.AirportStatsGroup);
            this.StatisticsTab.Location = new System.Drawing.Point(4, 22);
            this.StatisticsTab.Name = "StatisticsTab";
            this.StatisticsTab.Size = new System.Drawing.Size(938, 462);
            this.StatisticsTab.TabIndex = 6;
            this.StatisticsTab.Text = "Statistics";
            this.StatisticsTab.UseVisualStyleBackColor = true;

            // AircraftStatsGroup
            this.AircraftStatsGroup.Controls.Add(this.userSimObjectId);
            this.AircraftStatsGroup.Controls.Add(this.label2);
            this.AircraftStatsGroup.Controls.Add(this.STBOperatedAircraftControl);
            this.AircraftStatsGroup.Controls.Add(this.DuplicateFlightsControl);
            this.AircraftStatsGroup.Controls.Add(this.DuplicateFlightsLabel);
            this.AircraftStatsGroup.Controls.Add(this.STBOperatedAircraft);
            this.AircraftStatsGroup.Controls.Add(this.FSAICountLabel);
            this.AircraftStatsGroup.Controls.Add(this.MTBFlightCountLabel);
            this.AircraftStatsGroup.Controls.Add(this.FSAICount);
            this.AircraftStatsGroup.Controls.Add(this.STBFlightCount);
            this.AircraftStatsGroup.Location = new System.Drawing.Point(15, 22);
            this.AircraftStatsGroup.Name = "AircraftStatsGroup";
            this.AircraftStatsGroup.Size = new System.Drawing.Size(212, 272);
            this.AircraftStatsGroup.TabIndex = 60;
            this.AircraftStatsGroup.TabStop = false;
            this.AircraftStatsGroup.Text = "Aircraft";

            // userSimObjectId
            this.userSimObjectId.Location = new System.Drawing.Point(9, 235);
            this.userSimObjectId.MaxLength = 3;
            this.userSimObjectId.Multiline = false;
            this.userSimObjectId.Name = "userSimObjectId";
            this.userSimObjectId.ReadOnly = true;
            this.userSimObjectId.Size = new System.Drawing.Size(194, 23);
            this.userSimObjectId.TabIndex = 65;
            this.userSimObjectId.Text = "";

            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 219);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 64;
            this.label2.Text = "User SimObject ID";

            // STBOperatedAircraftControl
            this.STBOperatedAircraftControl.Location = new System.Drawing.Point(9, 81);
            this.STBOperatedAircraftControl.MaxLength = 3;
            this.STBOperatedAircraftControl.Multiline = false;
            this.STBOperatedAircraftControl.Name = "STBOperatedAircraftControl";
            this.STBOperatedAircraftControl.ReadOnly = true;
            this.STBOperatedAircraftControl.Size = new System.Drawing.Size(194, 23);
            this.STBOperatedAircraftControl.TabIndex = 63;
            this.STBOperatedAircraftControl.Text = "";

            // DuplicateFlightsControl
            this.DuplicateFlightsControl.Location = new System.Drawing.Point(9, 181);
            this.DuplicateFlightsControl.MaxLength = 3;
            this.DuplicateFlightsControl.Multiline = false;
            this.DuplicateFlightsControl.Name = "DuplicateFlightsControl";
            this.DuplicateFlightsControl.ReadOnly = true;
            this.DuplicateFlightsControl.Size = new System.Drawing.Size(194, 23);
            this.DuplicateFlightsControl.TabIndex = 61;
            this.DuplicateFlightsControl.Text = "";

            // DuplicateFlightsLabel
            this.DuplicateFlightsLabel.AutoSize = true;
            this.DuplicateFlightsLabel.Location = new System.Drawing.Point(12, 165);
            this.DuplicateFlightsLabel.Name = "DuplicateFlightsLabel";
            this.DuplicateFlightsLabel.Size = new System.Drawing.Size(85, 13);
            this.DuplicateFlightsLabel.TabIndex = 60;
            this.DuplicateFlightsLabel.Text = "Duplicate Flights";

            // STBOperatedAircraft
            this.STBOperatedAircraft.AutoSize = true;
            this.STBOperatedAircraft.Location = new System.Drawing.Point(12, 65);
            this.STBOperatedAircraft.Name = "STBOperatedAircraft";
            this.STBOperatedAircraft.Size = new System.Drawing.Size(111, 13);
            this.STBOperatedAircraft.TabIndex = 62;
            this.STBOperatedAircraft.Text = "STB Operated Aircraft";

            // FSAICountLabel
            this.FSAICountLabel.AutoSize = true;
            this.FSAICountLabel.Location = new System.Drawing.Point(12, 20);
            this.FSAICountLabel.Name = "FSAICountLabel";
            this.FSAICountLabel.Size = new System.Drawing.Size(48, 13);
            this.FSAICountLabel.TabIndex = 57;
            this.FSAICountLabel.Text = "AI Count";

            // MTBFlightCountLabel
            this.MTBFlightCountLabel.AutoSize = true;
            this.MTBFlightCountLabel.Location = new System.Drawing.Point(12, 114);
            this.MTBFlightCountLabel.Name = "MTBFlightCountLabel";
            this.MTBFlightCountLabel.Size = new System.Drawing.Size(87, 13);
            this.MTBFlightCountLabel.TabIndex = 59;
            this.MTBFlightCountLabel.Text = "STB Flight Count";

            // FSAICount
            this.FSAICount.Location = new System.Drawing.Point(9, 36);
            this.FSAICount.MaxLength = 3;
            this.FSAICount.Multiline = false;
            this.FSAICount.Name = "FSAICount";
            this.FSAICount.ReadOnly = true;
            this.FSAICount.Size = new System.Drawing.Size(194, 23);
            this.FSAICount.TabIndex = 56;
            this.FSAICount.Text = "";

            // STBFlightCount
            this.STBFlightCount.Location = new System.Drawing.Point(9, 130);
            this.STBFlightCount.MaxLength = 3;
            this.STBFlightCount.Multiline = false;
            this.STBFlightCount.Name = "STBFlightCount";
            this.STBFlightCount.ReadOnly = true;
            this.STBFlightCount.Size = new System.Drawing.Size(194, 23);
            this.STBFlightCount.TabIndex = 58;
            this.STBFlightCount.Text = "";

            // groupBox1
            this.groupBox1.Controls.Add(this.ClientComputerName);
            this.groupBox1.Location = new System.Drawing.Point(15, 370);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(206, 67);
            this.groupBox1.TabIndex = 82;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "STB Client Computer Name";

            // ClientComputerName
            this.ClientComputerName.AutoSize = true;
            this.ClientComputerName.Location = new System.Drawing.Point(6, 29);
            this.ClientComputerName.Name = "ClientComputerName";
            this.ClientComputerName.Size = new System.Drawing.Size(106, 13);
            this.ClientComputerName.TabIndex = 82;
            this.ClientComputerName.Text = "ClientComputerName";

            // ut2Statistics
            this.ut2Statistics.Controls.Add(this.StbUt2ServerStateLabel);
            this.ut2Statistics.Controls.Add(this.ut2StateControl);
            this.ut2Statistics.Controls.Add(this.Ut2DroppedPacketsLabel);
            this.ut2Statistics.Controls.Add(this.ut2DroppedPackets);
            this.ut2Statistics.Controls.Add(this.u2LastCallbackLabel);
            this.ut2Statistics.Controls.Add(this.ut2LastCallback);
            this.ut2Statistics.Controls.Add(this.ut2CallbacksLabel);
            this.ut2Statistics.Controls.Add(this.ut2Callbacks);
            this.ut2Statistics.Location = new System.Drawing.Point(638, 223);
            this.ut2Statistics.Name = "ut2Statistics";
            this.ut2Statistics.Size = new System.Drawing.Size(284, 214);
            this.ut2Statistics.TabIndex = 80;
            this.ut2Statistics.TabStop = false;
            this.ut2Statistics.Text = "Ultimate Traffic 2";

            // StbUt2ServerStateLabel
            this.StbUt2ServerStateLabel.AutoSize = true;
            this.StbUt2ServerStateLabel.Location = new System.Drawing.Point(9, 24);
            this.StbUt2ServerStateLabel.Name = "StbUt2ServerStateLabel";
            this.StbUt2ServerStateLabel.Size = new System.Drawing.Size(114, 13);
            this.StbUt2ServerStateLabel.TabIndex = 85;
            this.StbUt2ServerStateLabel.Text = "STB UT2 Server State";

            // ut2StateControl
            this.ut2StateControl.Location = new System.Drawing.Point(11, 40);
            this.ut2StateControl.Name = "ut2StateControl";
            this.ut2StateControl.ReadOnly = true;
            this.ut2StateControl.Size = new System.Drawing.Size(152, 20);
            this.ut2StateControl.TabIndex = 84;

            // Ut2DroppedPacketsLabel
            this.Ut2DroppedPacketsLabel.AutoSize = true;
            this.Ut2DroppedPacketsLabel.Location = new System.Drawing.Point(9, 171);
            this.Ut2DroppedPacketsLabel.Name = "Ut2DroppedPacketsLabel";
            this.Ut2DroppedPacketsLabel.Size = new System.Drawing.Size(114, 13);
            this.Ut2DroppedPacketsLabel.TabIndex = 83;
            this.Ut2DroppedPacketsLabel.Text = "UT2 Dropped Packets";

            // ut2DroppedPackets
            this.ut2DroppedPackets.Location = new System.Drawing.Point(10, 187);
            this.ut2DroppedPackets.Name = "ut2DroppedPackets";
            this.ut2DroppedPackets.ReadOnly = true;
            this.ut2DroppedPackets.Size = new System.Drawing.Size(150, 20);
            this.ut2DroppedPackets.TabIndex = 82;

            // u2LastCallbackLabel
            this.u2LastCallbackLabel.AutoSize = true;
            this.u2LastCallbackLabel.Location = new System.Drawing.Point(9, 120);
            this.u2LastCallbackLabel.Name = "u2LastCallbackLabel";
            this.u2LastCallbackLabel.Size = new System.Drawing.Size(120, 13);
            this.u2LastCallbackLabel.TabIndex = 81;
            this.u2LastCallbackLabel.Text = "Last Callback Received";

            // ut2LastCallback
            this.ut2LastCallback.Location = new System.Drawing.Point(10, 136);
            this.ut2LastCallback.Name = "ut2LastCallback";
            this.ut2LastCallback.ReadOnly = true;
            this.ut2LastCallback.Size = new System.Drawing.Size(150, 20);
            this.ut2LastCallback.TabIndex = 80;

            // ut2CallbacksLabel
            this.ut2CallbacksLabel.AutoSize = true;
            this.ut2CallbacksLabel.Location = new System.Drawing.Point(9, 72);
            this.ut2CallbacksLabel.Name = "ut2CallbacksLabel";
            this.ut2CallbacksLabel.Size = new System.Drawing.Size(77, 13);
            this.ut2CallbacksLabel.TabIndex = 79;
            this.ut2CallbacksLabel.Text = "UT2 Callbacks";

            // ut2Callbacks
            this.ut2Callbacks.Location = new System.Drawing.Point(11, 88);
            this.ut2Callbacks.Name = "ut2Callbacks";
            this.ut2Callbacks.ReadOnly = true;
            this.ut2Callbacks.Size = new System.Drawing.Size(151, 20);
            this.ut2Callbacks.TabIndex = 78;

            // SoftwareLevelsGroup
            this.SoftwareLevelsGroup.Controls.Add(this.MyTrafficBoardVersionLabel);
            this.SoftwareLevelsGroup.Controls.Add(this.SimVersionLabel);
            this.SoftwareLevelsGroup.Controls.Add(this.MTBVersion);
            this.SoftwareLevelsGroup.Controls.Add(this.FSServerVersion);
            this.SoftwareLevelsGroup.Controls.Add(this.FSClientVersion);
            this.SoftwareLevelsGroup.Controls.Add(this.FSClientVersionLabel);
            this.SoftwareLevelsGroup.Location = new System.Drawing.Point(638, 22);
            this.SoftwareLevelsGroup.Name = "SoftwareLevelsGroup";
            this.SoftwareLevelsGroup.Size = new System.Drawing.Size(284, 166);
            this.SoftwareLevelsGroup.TabIndex = 62;
            this.SoftwareLevelsGroup.TabStop = false;
            this.SoftwareLevelsGroup.Text = "Software Version";

            // MyTrafficBoardVersionLabel
            this.MyTrafficBoardVersionLabel.AutoSize = true;
            this.MyTrafficBoardVersionLabel.Location = new System.Drawing.Point(9, 23);
            this.MyTrafficBoardVersionLabel.Name = "MyTrafficBoardVersionLabel";
            this.MyTrafficBoardVersionLabel.Size = new System.Drawing.Size(131, 13);
            this.MyTrafficBoardVersionLabel.TabIndex = 79;
            this.MyTrafficBoardVersionLabel.Text = "SuperTrafficBoard Version";

            // SimVersionLabel
            this.SimVersionLabel.AutoSize = true;
            this.SimVersionLabel.Location = new System.Drawing.Point(8, 114);
            this.SimVersionLabel.Name = "SimVersionLabel";
            this.SimVersionLabel.Size = new System.Drawing.Size(122, 13);
            this.SimVersionLabel.TabIndex = 74;
            this.SimVersionLabel.Text = "Simulator Server Version";

            // MTBVersion
            this.MTBVersion.Location = new System.Drawing.Point(11, 39);
            this.MTBVersion.Name = "MTBVersion";
            this.MTBVersion.ReadOnly = true;
            this.MTBVersion.Size = new System.Drawing.Size(267, 20);
            this.MTBVersion.TabIndex = 78;

            // FSServerVersion
            this.FSServerVersion.Location = new System.Drawing.Point(11, 130);
            this.FSServerVersion.Name = "FSServerVersion";
            this.FSServerVersion.ReadOnly = true;
            this.FSServerVersion.Size = new System.Drawing.Size(267, 20);
            this.FSServerVersion.TabIndex = 75;

            // FSClientVersion
            this.FSClientVersion.Location = new System.Drawing.Point(11, 85);
            this.FSClientVersion.Name = "FSClientVersion";
            this.FSClientVersion.ReadOnly = true;
            this.FSClientVersion.Size = new System.Drawing.Size(267, 20);
            this.FSClientVersion.TabIndex = 76;

            // FSClientVersionLabel
            this.FSClientVersionLabel.AutoSize = true;
            this.FSClientVersionLabel.Location = new System.Drawing.Point(8, 69);
            this.FSClientVersionLabel.Name = "FSClientVersionLabel";
            this.FSClientVersionLabel.Size = new System.Drawing.Size(117, 13);
            this.FSClientVersionLabel.TabIndex = 77;
            this.FSClientVersionLabel.Text = "Simulator Client Version";

            // AirportStatsGroup
            this.AirportStatsGroup.Controls.Add(this.CacheDeletionsLabel);
            this.AirportStatsGroup.Controls.Add(this.CacheDeletionsCount);
            this.AirportStatsGroup.Controls.Add(this.CacheMissesLabel);
            this.AirportStatsGroup.Controls.Add(this.CacheMissCount);
            this.AirportStatsGroup.Controls.Add(this.AirportCountLabel);
            this.AirportStatsGroup.Controls.Add(this.CacheHitsLabel);
            this.AirportStatsGroup.Controls.Add(this.AirportCount);
            this.AirportStatsGroup.Controls.Add(this.CacheHitCount);
            this.AirportStatsGroup.Location = new System.Drawing.Point(369, 22);
            this.AirportStatsGroup.Name = "AirportStatsGroup";
            this.AirportStatsGroup.Size = new System.Drawing.Size(135, 217);
            this.AirportStatsGroup.TabIndex = 61;
            this.AirportStatsGroup.TabStop = false;
            this.AirportStatsGroup.Text = "Airports";

            // CacheDeletionsLabel
            this.CacheDeletionsLabel.AutoSize = true;
            this.CacheDeletionsLabel.Location = new System.Drawing.Point(6, 165);
            this.CacheDeletionsLabel.Name = "CacheDeletionsLabel";
            this.CacheDeletionsLabel.Size = new System.Drawing.Size(85, 13);
            this.CacheDeletionsLabel.TabIndex = 63;
            this.CacheDeletionsLabel.Text = "Cache Deletions";

            // CacheDeletionsCount
            this.CacheDeletionsCount.Location = new System.Drawing.Point(6, 181);
            this.CacheDeletionsCount.MaxLength = 3;
            this.CacheDeletionsCount.Multiline = false;
            this.CacheDeletionsCount.Name = "CacheDeletionsCount";
            this.CacheDeletionsCount.ReadOnly = true;
            this.CacheDeletionsCount.Size = new System.Drawing.Size(124, 23);
            this.CacheDeletionsCount.TabIndex = 62;
            this.CacheDeletionsCount.Text = "";

            // CacheMissesLabel
            this.CacheMissesLabel.AutoSize = true;
            this.CacheMissesLabel.Location = new System.Drawing.Point(6, 114);
            this.CacheMissesLabel.Name = "CacheMissesLabel";
            this.CacheMissesLabel.Size = new System.Drawing.Size(73, 13);
            this.CacheMissesLabel.TabIndex = 61;
            this.CacheMissesLabel.Text = "Cache Misses";

            // CacheMissCount
            this.CacheMissCount.Location = new System.Drawing.Point(6, 130);
            this.CacheMissCount.MaxLength = 3;
            this.CacheMissCount.Multiline = false;
            this.CacheMissCount.Name = "CacheMissCount";
            this.CacheMissCount.ReadOnly = true;
            this.CacheMissCount.Size = new System.Drawing.Size(124, 23);
            this.CacheMissCount.TabIndex = 60;
            this.CacheMissCount.Text = "";

            // AirportCountLabel
            this.AirportCountLabel.AutoSize = true;
            this.AirportCountLabel.Location = new System.Drawing.Point(8, 20);
            this.AirportCountLabel.Name = "AirportCountLabel";
            this.AirportCountLabel.Size = new System.Drawing.Size(68, 13);
            this.AirportCountLabel.TabIndex = 57;
            this.AirportCountLabel.Text = "Airport Count";

            // CacheHitsLabel
            this.CacheHitsLabel.AutoSize = true;
            this.CacheHitsLabel.Location = new System.Drawing.Point(6, 65);
            this.CacheHitsLabel.Name = "CacheHitsLabel";
            this.CacheHitsLabel.Size = new System.Drawing.Size(59, 13);
            this.CacheHitsLabel.TabIndex = 59;
            this.CacheHitsLabel.Text = "Cache Hits";

            // AirportCount
            this.AirportCount.Location = new System.Drawing.Point(6, 36);
            this.AirportCount.MaxLength = 3;
            this.AirportCount.Multiline = false;
            this.AirportCount.Name = "AirportCount";
            this.AirportCount.ReadOnly = true;
            this.AirportCount.Size = new System.Drawing.Size(124, 23);
            this.AirportCount.TabIndex = 56;
            this.AirportCount.Text = "";

            // CacheHitCount
            this.CacheHitCount.Location = new System.Drawing.Point(6, 81);
            this.CacheHitCount.MaxLength = 3;
            this.CacheHitCount.Multiline = false;
            this.CacheHitCount.Name = "CacheHitCount";
            this.CacheHitCount.ReadOnly = true;
            this.CacheHitCount.Size = new System.Drawing.Size(124, 23);
            this.CacheHitCount.TabIndex = 58;
            this.CacheHitCount.Text = "";

            // CommandsTab
            this.CommandsTab.AutoScroll = true;
            this.CommandsTab.Controls.Add(this.IsSFCEnabledForNonBglLabel);
            this.CommandsTab.Controls.Add(this.groupBox5);
            this.CommandsTab.Controls.Add(this.IsSFCEnabledForNonBglCtl);
            this.CommandsTab.Controls.Add(this.departureFlapsGroup);
            this.CommandsTab.Controls.Add(this.disposeSimConnect);
            this.CommandsTab.Controls.Add(this.UserAircraftGroup);
            this.CommandsTab.Controls.Add(this.FollowAIGroup);
            this.CommandsTab.Controls.Add(this.STBServerCommandsGroup);
            this.CommandsTab.Controls.Add(this.UnsavedValuesLabel5);
            this.CommandsTab.Controls.Add(this.UnsavedValuesLogo5);
            this.CommandsTab.Controls.Add(this.ReconnectStateLabel5);
            this.CommandsTab.Controls.Add(this.ReconnectStateLogo5);
            this.CommandsTab.Controls.Add(this.ChaseAIGroup);
            this.CommandsTab.Location = new System.Drawing.Point(4, 22);
            this.CommandsTab.Name = "CommandsTab";
            this.CommandsTab.Padding = new System.Windows.Forms.Padding(3);
            this.CommandsTab.Size = new System.Drawing.Size(938, 462);
            this.CommandsTab.TabIndex = 3;
            this.CommandsTab.Text = "Commands";
            this.CommandsTab.UseVisualStyleBackColor = true;

            // IsSFCEnabledForNonBglLabel
            this.IsSFCEnabledForNonBglLabel.AutoSize = true;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
        }
    }
}
