/*
 * Builds part of a settings dialog and writes its edits back. The constructor keeps the caller's
 * settings and live lookup collections, fills the view, hot-key and UT2 controls, and picks which
 * text table to edit. If it is given an object key, it moves to that object's row, adding the row
 * when the key is absent. Helper methods enable, disable or hide the remote-sim, UT2 and
 * deployment widgets based on deployer checks and flags. When OK passes ValidateAndStoreValues,
 * ReturnTransientData copies each edited DataTable back into the live collections. The caller then
 * reads the change flags and the committed settings through read-only properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Airline;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.ExeConfigurator;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
	public sealed partial class SettingsNotebook : Form
	{
		/// <summary>
		/// The Hashtable, dictionaries and array are reference types, so storing them here lets
		/// ReturnTransientData change the caller's own collections rather than copies.
		/// selectedTable set to NO_VALUE means the last table and tab are restored from application
		/// settings. textObjectKey, when not null, picks a row in the aircraft, airlines or
		/// callsign-override table.
		/// </summary>
		public SettingsNotebook(StbSettings settings, ConfigurationDatabase liveAircraftDatabase, Dictionary<string, PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA> liveAirlineDatabase,
			Hashtable liveHeadingsDatabase, string[,,] liveStateTranslationsDatabase, Dictionary<string, string> liveCallsignOverridesDatabase,
			TEXT_TABLES selectedTable, string textObjectKey, List<string> followAiViews, bool showViewAiExConfig)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Keep a reference to the current settings
			//
			_settings = settings;

			// Stick our input data into our own storage
			//
			_liveAircraftDatabase = liveAircraftDatabase;
			_liveAirlinesDatabase = liveAirlineDatabase;
			_liveHeadingsDatabase = liveHeadingsDatabase;
			_liveStateTranslationsDatabase = liveStateTranslationsDatabase;
			_liveCallsignOverridesDatabase = liveCallsignOverridesDatabase;

			// The no-change entry is added before the view names, so it comes first in the list.
			ViewAIConfig.AddNoChangeToControl(FollowAndShadowViewCtrl);
			// View names are offered only when the extended view configuration is shown, matching
			// the AiViewsTab state set below.
			if (showViewAiExConfig)
			{
				foreach (string viewName in followAiViews)
				{
					FollowAndShadowViewCtrl.Items.Add(viewName);
				}
			}

			CreateToolTips();
			LoadIcons();
			SetStbDsControlsState();
			ConfigureHotKeyCtrls();
			ClientComputerName.Text = SystemInformation.ComputerName;
			userSimObjectId.Text = UserAircraft.simObjectId.ToString();

			//Get client configuration
			var clientConfig = ClientConfigFile.Instance;

			// When UT2 is unsupported, its controls are hidden rather than disabled.
			if (!clientConfig.isUt2Supported)
			{
				HideUt2Controls();
			}

			AiViewsTab.Enabled = showViewAiExConfig;

			// Records whether unsaved values already existed when the dialog opened, separately
			// from anything edited here.
			_unsavedValuesOnEntry = settings.unSavedValues;
			try
			{
				// For a first invocation, the stored int is turned back into a TEXT_TABLES value.
				// An int that matches no member gives an unnamed value that no case below handles,
				// so no choice is checked. Any other table forces the Objects tab.
				if (selectedTable.Equals(TEXT_TABLES.NO_VALUE))	// First invocation
				{
					int lastSelectedTab = Properties.Settings.Default.SelectedTextTable;
					selectedTable = (TEXT_TABLES)Enum.ToObject(typeof(TEXT_TABLES), lastSelectedTab);
					SettingsControl.SelectedIndex = Properties.Settings.Default.SelectedTab;
				}
				else SettingsControl.SelectedTab = ObjectsTab;

				// findRow searches _textTableBinding and _selectedDataTable, so in each case the
				// edit choice is checked before the row lookup.
				switch (selectedTable)
				{
					case TEXT_TABLES.AIRCRAFT:
						EditAircraftChoice.Checked = true;
						if (textObjectKey != null) findRow(Language.STRING_KEYS.DATABASE_PRIMARY_KEY_AIRCRAFT_ID, textObjectKey);
						break;
					case TEXT_TABLES.AIRLINES:
						EditAirlinesChoice.Checked = true;
						if (textObjectKey != null) findRow(Language.STRING_KEYS.DATABASE_PRIMARY_KEY_AIRLINES_IDENTIFIER, textObjectKey);
						break;
					case TEXT_TABLES.AIRPORTS:
						EditAirportChoice.Checked = true;
						break;
					case TEXT_TABLES.ARRIVALS:
						EditArrivalStatesChoice.Checked = true;
						break;
					case TEXT_TABLES.DEPARTURES:
						EditDepartureStatesChoice.Checked = true;
						break;
					case TEXT_TABLES.HEADINGS:
						EditHeadingsChoice.Checked = true;
						break;
					case TEXT_TABLES.CALLSIGN_OVERRIDES:
						EditCallsignOverridesChoice.Checked = true;
						if (textObjectKey != null) findRow(Language.STRING_KEYS.DATABASE_PRIMARY_KEY_CALLSIGN_OVERRIDES_CALLSIGN, textObjectKey);
						break;
				}
			}
			catch (NullReferenceException e)
			{
				EditAirlinesChoice.Checked = true;
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Exception received from loading notebook properties: {0}", e);
			}

			// The grid's context menu gets insert and delete entries with localized captions,
			// wired to AddRow and DeleteRow.
			_contextMenu.MenuItems.Add(Language.GetNLSText(Language.STRING_KEYS.CTLG_SETTINGS_INSERTROW), AddRow);
			_contextMenu.MenuItems.Add(Language.GetNLSText(Language.STRING_KEYS.CTLG_SETTINGS_DELETEROW), DeleteRow);

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SettingsNotebook.ctor");
		}

		/// <summary>
		/// Every command name goes into all twelve F-key combo boxes in the order getCommands
		/// returns, so all keys offer the same list.
		/// </summary>
		private void ConfigureHotKeyCtrls()
		{
			List<string> commands = UiCommandNames.getCommands();

			foreach (string commandName in commands)
			{
				F1HotKeyCommandCtrl.Items.Add(commandName);
				F2HotKeyCommandCtrl.Items.Add(commandName);
				F3HotKeyCommandCtrl.Items.Add(commandName);
				F4HotKeyCommandCtrl.Items.Add(commandName);
				F5HotKeyCommandCtrl.Items.Add(commandName);
				F6HotKeyCommandCtrl.Items.Add(commandName);
				F7HotKeyCommandCtrl.Items.Add(commandName);
				F8HotKeyCommandCtrl.Items.Add(commandName);
				F9HotKeyCommandCtrl.Items.Add(commandName);
				F10HotKeyCommandCtrl.Items.Add(commandName);
				F11HotKeyCommandCtrl.Items.Add(commandName);
				F12HotKeyCommandCtrl.Items.Add(commandName);
			}
		}

		private void HideUt2Controls()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SettingsNotebook.HideUt2Controls");
			ut2Group.Visible = false;
			ut2Statistics.Visible = false;
			ShowArrUt2IdCtrl.Visible = false;
			ShowDepUt2IdCtrl.Visible = false;
			ShowAllUt2IdCtrl.Visible = false;
			ut2InterpretationGroup.Visible = false;
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SettingsNotebook.HideUt2Controls");
		}

		/// <summary>
		/// Moves a control up by 25 pixels; a control at Y = 100 ends at Y = 75.
		/// </summary>
		private void ShiftWidgetUp(Control widget)
		{
			widget.Location = new Point(widget.Location.X, widget.Location.Y - 25);
		}

		/// <summary>
		/// Cuts a control's height by 50 pixels; a height of 200 becomes 150.
		/// </summary>
		private void ShrinkWidget(Control widget)
		{
			widget.Size = new Size(widget.Size.Width, widget.Size.Height - 50);
		}

		/// <summary>
		/// Centres the selected text in each of the listed value controls.
		/// </summary>
		private void SetAllignments()
		{
			DelayClosedFlightControl.SelectionAlignment = HorizontalAlignment.Center;
			ExtendFinalCallCtrl.SelectionAlignment = HorizontalAlignment.Center;
			NotInServicePeriodControl.SelectionAlignment = HorizontalAlignment.Center;
			RemoveDelayedFlightControl.SelectionAlignment = HorizontalAlignment.Center;
			RemainsInViewPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
			RemoveDeparturesPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
			DistancePrecisionControl.SelectionAlignment = HorizontalAlignment.Center;
			ArrivalScheduleOffsetControl.SelectionAlignment = HorizontalAlignment.Center;
			BaggageReclaimPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
			TerminatedArrivalPeriodControl.SelectionAlignment = HorizontalAlignment.Center;
		}

		public bool displayModeChanged
		{
			get { return _displayModeChanged; }
		}

		public bool restartStb
		{
			get { return _restartStb; }
		}

		/// <summary>
		/// These messages start as null and are filled by reference through UiDeployHelper, so each
		/// later refresh sees the previous text.
		/// </summary>
		private string _simContentUndeployableMsg = null;
		private string _viewAiUndeployableMsg = null;
		private string _simContentUnremovableMsg = null;
		private string _viewAiUnremovableMsg = null;
		private string _enhViewAiUnremovableMsg = null;

		/// <summary>
		/// The hot key needs UT2 enabled, deployable and not remote. The port needs UT2 enabled and
		/// either deployable or remote. For example, remote and not deployable gives a disabled hot
		/// key and an enabled port. The message from IsDeployable is not used here.
		/// </summary>
		private void SetUt2ControlState()
		{
			string message = null;
			bool isDeployable = _ut2.IsDeployable(ref message);

			SetUt2XmitHotKeyState(_settings.ut2Enabled && isDeployable && !_isFsRemote);
			SetUt2XmitPortState(_settings.ut2Enabled && (isDeployable || _isFsRemote));
			SetUt2MissingState();
			// The warning depends on the hot-key control showing the literal text "Missing".
			if (ut2HotKeyControl.Text == "Missing") // Assume UT2 not deployable
			{
				Language.Dialogue("Unable to locate configuration keys for STB in UT2.  Please ensure UT2 is updated to V2.07 or later.", Language.MsgSeverity.Warning, this);
			}
		}

		/// <summary>
		/// Sets the button caption to Uninstall and the label to the localized deployed text in
		/// dark green.
		/// </summary>
		private void SetInstalledState(Label stateLabel, Button actionButton)
		{
			actionButton.Text = "Uninstall";
			stateLabel.Text = Language.GetNLSText(Language.STRING_KEYS.DEPLOYED);
			stateLabel.ForeColor = Color.DarkGreen;
		}

		/// <summary>
		/// Sets the button caption to Install and the label to the localized undeployed text in
		/// red.
		/// </summary>
		private void SetUninstalledState(Label stateLabel, Button actionButton)
		{
			actionButton.Text = "Install";
			stateLabel.Text = Language.GetNLSText(Language.STRING_KEYS.UNDEPLOYED);
			stateLabel.ForeColor = Color.Red;
		}

		/// <summary>
		/// Hands the sim-content deployer and its widgets to the shared helper, which updates
		/// status, action and icons and keeps its messages in the two fields.
		/// </summary>
		private void SetSimContentWidgetsState()
		{
			UiDeployHelper.SetDeploymentWidgetsState(_simContent, ref _simContentUndeployableMsg, ref _simContentUnremovableMsg,
				SimContentStatusCtl, SimContentActionLabel, SimContentActionButton, SimContentUndeployableIcon, SimContentUnremovableIcon);
		}

		/// <summary>
		/// Same as the sim-content refresh, but for the view deployer and its own message fields
		/// and widgets.
		/// </summary>
		private void SetViewAiWidgetsState()
		{
			UiDeployHelper.SetDeploymentWidgetsState(_viewAiDeployer, ref _viewAiUndeployableMsg, ref _viewAiUnremovableMsg, ViewAiStatusCtl,
				ViewAiActionLabel, ViewAiActionButton, ViewAiUndeployableIcon, ViewAiUnremovableIcon);
		}

		/// <summary>
		/// The remote-connection group and its host and port fields are usable only when
		/// _isFsRemote is true.
		/// </summary>
		private void SetStbDsControlsState()
		{
			stbdsGroup.Enabled = _isFsRemote;
			SimHostnameLabel.Enabled = _isFsRemote;
			SimHostNameCtrl.Enabled = _isFsRemote;
			StbDsPortLabel.Enabled = _isFsRemote;
			StbDsPortControl.Enabled = _isFsRemote;
		}

		private void SetUt2XmitHotKeyState(bool isEnabled)
		{
			ut2StartKeyLabel.Enabled = isEnabled;
			ut2HotKeyControl.Enabled = isEnabled;
		}

		private void SetUt2XmitPortState(bool isEnabled)
		{
			ut2StbPortLabel.Enabled = isEnabled;
			ut2XmitPortControl.Enabled = isEnabled;
		}

		/// <summary>
		/// The missing-keys notice appears only if UT2 is supported, the enable box is ticked and
		/// the deployer reports not deployable. This reads the checkbox, whereas SetUt2ControlState
		/// reads _settings.ut2Enabled.
		/// </summary>
		private void SetUt2MissingState()
		{
			string message = null;
			var showMissingKeys = ClientConfigFile.Instance.isUt2Supported && EnableUT2Support.Checked && !_ut2.IsDeployable(ref message);
			noUT2Label.Visible = showMissingKeys;
			noUT2Warning.Visible = showMissingKeys;
		}

		/// <summary>
		/// One warning bitmap is created and shared by every unsaved-value, reconnect and restart
		/// logo.
		/// </summary>
		private void LoadIcons()
		{
			Image info = SystemIcons.Information.ToBitmap();
			Image warn = SystemIcons.Warning.ToBitmap();
			noUT2Warning.Image = info;
			UnsavedValuesLogo1.Image = warn;
			UnsavedValuesLogo2.Image = warn;
			UnsavedValuesLogo4.Image = warn;
			UnsavedValuesLogo5.Image = warn;
			UnsavedValuesLogo6.Image = warn;
			UnsavedValuesLogo7.Image = warn;
			UnsavedValuesLogo8.Image = warn;
			UnsavedValuesLogo9.Image = warn;
			UnsavedValuesLogo10.Image = warn;
			UnsavedValuesLogo20.Image = warn;
			ReconnectStateLogo1.Image = warn;
			ReconnectStateLogo2.Image = warn;
			ReconnectStateLogo4.Image = warn;
			ReconnectStateLogo5.Image = warn;
			ReconnectStateLogo6.Image = warn;
			ReconnectStateLogo7.Image = warn;
			ReconnectStateLogo8.Image = warn;
			ReconnectStateLogo9.Image = warn;
			ReconnectStateLogo10.Image = warn;
			ReconnectStateLogo20.Image = warn;
			RestartFSIcon.Image = warn;
			RestartFSIcon1.Image = warn;
		}

		// ReSharper disable once InconsistentNaming
		public bool ChangesCommitted
		{
			get { return _changesCommitted; }
		}

		/// <summary>
		/// Returns the same settings object passed to the constructor, holding whatever
		/// ValidateAndStoreValues wrote into it.
		/// </summary>
		public StbSettings getCommittedSettings()
		{
			return _settings;
		}

		/// <summary>
		/// Finds a row by matching value against the column whose header is the localized
		/// primary-key text. A result of -1 means no row has that key.
		/// </summary>
		private void findRow(Language.STRING_KEYS primaryKeyColumn, string value)
		{
			int position = _textTableBinding.Find(Language.GetNLSText(primaryKeyColumn), value);
			if (position > -1) _textTableBinding.Position = position;
			else
			{
				Language.Dialogue($"Object {value} is not configured.  Adding a new row", Language.MsgSeverity.Info, this);
				// The row is added to the bound table, keyed by the object, with the defaults of a
				// row the user adds (empty texts, passenger flights), and counts as an edit of the
				// table; the binding, and the grid with it, moves to it. The grid's new-row
				// placeholder is off while the row is added: under Mono the grid would otherwise
				// start a row of its own there.
				DataRow newRow = _selectedDataTable.NewRow();
				foreach (DataColumn column in _selectedDataTable.Columns)
					if (column.DataType == typeof(string)) newRow[column] = "";
					else if (column.DataType == typeof(FLIGHT_TYPE)) newRow[column] = FLIGHT_TYPE.PASSENGER;
				// The key goes in column 0 and overwrites the empty-string default given to it
				// above.
				newRow[0] = value;
				TextGrid.AllowUserToAddRows = false;
				_selectedDataTable.Rows.Add(newRow);
				TextGrid.AllowUserToAddRows = true;
				// The position is looked up again instead of assumed, because the binding's row
				// order need not match the order rows were added.
				_textTableBinding.Position = _textTableBinding.Find(Language.GetNLSText(primaryKeyColumn), value);
				TextGrid_ValueChanged(TextGrid, null);
			}
		}

		/// <summary>
		/// Nothing is committed and the dialog stays open unless validation succeeds.
		/// ChangesCommitted is set before Close, so the caller sees true once the form has closed.
		/// </summary>
		private void OK_Click(object sender, EventArgs e)
		{
			if (ValidateAndStoreValues())
			{
				ReturnTransientData();
				_changesCommitted = true;
				Close();
			}
		}

        #region Transient Data Not Associated with settings

		/// <summary>
		/// Edit state kept only for this dialog's lifetime and returned to the caller through
		/// properties or ReturnTransientData.
		/// </summary>
		private bool _changesCommitted = false;
		private bool _displayModeChanged = false;
		private bool _unsavedValuesOnEntry = false;
		private readonly ToolTip _settingsTips = new ToolTip();

		/// <summary>
		/// Each deployer is created with the form and queried by the widget-state helpers.
		/// </summary>
		private readonly Deployer.IDeployableObjects _simContent = new CommonSimContentDeployer(default(ApplicationType));
		private readonly Deployer.IDeployableObjects _viewAiDeployer = new FsCameraDeployer();
		private readonly Deployer.IDeployableObjects _enhViewAiDeployer = new SimConfigurationDeployer();
		private readonly Ut2Deployer _ut2 = new Ut2Deployer(true);

		private ConfigurationDatabase _liveAircraftDatabase = null;
		private DataTable _aircraftDataTable = null;
		private Dictionary<string, PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA> _liveAirlinesDatabase = null;
		private DataTable _airlinesDataTable = null;
		private Hashtable _liveHeadingsDatabase = null;
		private DataTable _headingsDataTable = null;
		private DataTable _arrivalStatesDataTable = null;
		private DataTable _departureStatesDataTable = null;
		private Dictionary<string, string> _liveCallsignOverridesDatabase = null;
		private DataTable _callsignOverridesTable = null;
		/// <summary>
		/// The table currently bound to the text grid; findRow adds new rows to it.
		/// </summary>
		private DataTable _selectedDataTable = null;
		/// <summary>
		/// Links _selectedDataTable to the grid; its Find and Position drive row selection in
		/// findRow.
		/// </summary>
		private BindingSource _textTableBinding = new BindingSource();
		private object _textCellValueBeforeEdit;
		private StbExeConfigFile _stbExeConfig = new StbExeConfigFile();
		private bool _restartStb = false;
		private bool _aircraftDataHasChanged = false;
		private bool _airlinesDataHasChanged = false;
		private bool _headingDataHasChanged = false;
		private bool _arrivalDataHasChanged = false;
		private bool _departureDataHasChanged = false;
		private bool _callsignOverridesHasChanged = false;
		private bool _ut2Updated = false;
		/// <summary>
		/// Set once when the form is built: true when FileHelper.FindSimConnect returns a non-null
		/// result.
		/// </summary>
		private bool _isFsRemote = FileHelper.FindSimConnect() != null;
		private ContextMenu _contextMenu = new ContextMenu();

		public bool AircraftDataHasChanged
		{
			get { return _aircraftDataHasChanged; }
		}

		public bool AirlinesDataHasChanged
		{
			get { return _airlinesDataHasChanged; }
		}

		/// <summary>
		/// Reports the headings change flag under this property name.
		/// </summary>
		public bool HeadersDataHasChagned
		{
			get { return _headingDataHasChanged; }
		}

		public bool ArrivalDataHasChanged
		{
			get { return _arrivalDataHasChanged; }
		}

		public bool DepartureDataHasChanged
		{
			get { return _departureDataHasChanged; }
		}

		public bool CallsignOverridesHasChanged
		{
			get { return _callsignOverridesHasChanged; }
		}

		/// <summary>
		/// Each flag, checked in turn, rebuilds one live collection from its DataTable; unchanged
		/// tables leave their live data untouched.
		/// </summary>
		private void ReturnTransientData()
		{
			if (_headingDataHasChanged)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SettingsNotebook: Heading data has changed.  Committing changes back to the board");
				// Headings are cleared and re-added as column 0 key and column 1 value.
				// Hashtable.Add throws on a repeated key, so keys must be unique.
				_liveHeadingsDatabase.Clear();
				DataRow[] rows = _headingsDataTable.Select();
				foreach (DataRow row in rows) _liveHeadingsDatabase.Add(row[0], row[1]);
			}

			if (_arrivalDataHasChanged)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SettingsNotebook: Arrival data has changed.  Committing changes back to the board");
				// Slot 0 of the first dimension holds arrival wording and slot 1 holds departure
				// wording, indexed by the enum values' ints. For example, a flight type of 1 and a
				// state of 3 writes [0, 1, 3].
				foreach (FLIGHT_TYPE flightType in Enum.GetValues(typeof(FLIGHT_TYPE)))
				{
					// NO_VALUE flight types are skipped, so their slots in the live array keep
					// whatever wording they already had.
					if (!flightType.Equals(FLIGHT_TYPE.NO_VALUE))
						foreach (NORMALISED_ARRIVAL_STATE arrivalState in Enum.GetValues(typeof(NORMALISED_ARRIVAL_STATE)))
						{
							object[] dbKey = new object[2] { flightType, arrivalState };
							// Rows.Find uses the table's two-column primary key (flight type,
							// state). Every such pair must have a row, because the text in column
							// 2 is read straight away.
							DataRow row = _arrivalStatesDataTable.Rows.Find(dbKey);
							_liveStateTranslationsDatabase[0, (int)flightType, (int)arrivalState] = (string)row[2];
						}
				}
			}

			if (_departureDataHasChanged)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SettingsNotebook: Departures data has changed.  Committing changes back to the board");
				foreach (FLIGHT_TYPE flightType in Enum.GetValues(typeof(FLIGHT_TYPE)))
				{
					if (!flightType.Equals(FLIGHT_TYPE.NO_VALUE))
						foreach (NORMALISED_DEPARTURE_STATE departureState in Enum.GetValues(typeof(NORMALISED_DEPARTURE_STATE)))
						{
							object[] dbKey = new object[2] { flightType, departureState };
							DataRow row = _departureStatesDataTable.Rows.Find(dbKey);
							// The same as for arrivals, but filling the departure slot 1 of the
							// live array.
							_liveStateTranslationsDatabase[1, (int)flightType, (int)departureState] = (string)row[2];
						}
				}
			}

			if (_aircraftDataHasChanged)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SettingsNotebook: Aircraft data has changed.  Committing changes back to the board");
				// Aircraft data is not rebuilt here; the whole DataTable is handed to the live
				// database to reload.
				_liveAircraftDatabase.ReloadConfigurationDatabase(_aircraftDataTable);
			}

			if (_airlinesDataHasChanged)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SettingsNotebook: Airline data has changed.  Committing changes back to the board");
				_liveAirlinesDatabase.Clear();
				DataRow[] rows = _airlinesDataTable.Select();
				foreach (DataRow row in rows)
				{
					// Columns 1 to 4 build the airline's configuration, with column 4 read as a
					// FLIGHT_TYPE. The airline is keyed by column 0, which must be unique for
					// Dictionary.Add.
					PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA airlineDetails = new PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA((string)row[1], (string)row[2], (string)row[3], (FLIGHT_TYPE)row[4]);
					_liveAirlinesDatabase.Add((string)row[0], airlineDetails);
				}
			}

			if (_callsignOverridesHasChanged)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SettingsNotebook: Callsign Overrides data has changed.  Committing changes back to the board");
				// Overrides are rebuilt as column 0 callsign mapped to column 1 text.
				// Dictionary.Add throws if a callsign appears twice.
				_liveCallsignOverridesDatabase.Clear();
				DataRow[] rows = _callsignOverridesTable.Select();
				foreach (DataRow row in rows)
				{
					_liveCallsignOverridesDatabase.Add((string)row[0], (string)row[1]);
				}
			}
		}

		#endregion
	}
}
