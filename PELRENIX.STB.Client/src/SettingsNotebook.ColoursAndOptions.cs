/*
 * Backs the settings form's handlers for flight-state text tables, editable text grids, display
 * mode, colours and UT2/STB deployment. Most handlers copy a control's value into _settings, set
 * _settings.unSavedValues and show the unsaved indicator, but only while _supressEvents is false.
 * Edit checks rely on call order: TextGrid_CellBeginEdit stores the cell's old value in
 * _textCellValueBeforeEdit and TextGrid_CellEndEdit puts it back. Lookup tables are built the
 * first time they are needed and then reused. DeployUt2StbChanges checks every port, hotkey and
 * host-name field before it writes any configuration.
 */
namespace PELRENIX.STB.Client
{
    using static PELRENIX.Simulator.Objects.Aircraft;
    using static PELRENIX.Simulator.Objects.Flights;
    using PELRENIX.STB.Messages;
    using PELRENIX.STB.Simulator;
    using PELRENIX.STB.Simulator.Names;
    using PELRENIX.STB.StandaloneExeConfigurator;
    using PELRENIX.STB.Utilities;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// Fills _arrivalStatesDataTable with one row for each pair of flight type and arrival
        /// state. Column 0 holds the type, column 1 the state and column 2 the text from
        /// _liveStateTranslationsDatabase with first index 0. Rows are only added here and never
        /// cleared, so each call adds another full set.
        /// </summary>
        private void LoadArrivalStatesTable()
        {
            foreach (FLIGHT_TYPE type in Enum.GetValues(typeof(FLIGHT_TYPE)))
            {
                // NO_VALUE gets no rows, so each table holds one row for every real flight type and
                // every state. For example, 3 real types and 8 states give 24 rows.
                if (!type.Equals(FLIGHT_TYPE.NO_VALUE))
                {
                    foreach (NORMALISED_ARRIVAL_STATE state in Enum.GetValues(typeof(NORMALISED_ARRIVAL_STATE)))
                    {
                        DataRow row = this._arrivalStatesDataTable.NewRow();
                        row[0] = type;
                        row[1] = state;
                        // Both enum values are cast to int to index the database, so its second
                        // and third indices follow the enums' numeric values and not their order
                        // of declaration.
                        row[2] = this._liveStateTranslationsDatabase[0, (int) type, (int) state];
                        this._arrivalStatesDataTable.Rows.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// Does the same for departures: fills _departureStatesDataTable from first index 1 of
        /// _liveStateTranslationsDatabase, with the NORMALISED_DEPARTURE_STATE values as the inner
        /// loop.
        /// </summary>
        private void LoadDepartureStatesTable()
        {
            foreach (FLIGHT_TYPE type in Enum.GetValues(typeof(FLIGHT_TYPE)))
            {
                // Leaves out NO_VALUE, as the arrival loop does, so neither table has rows for it.
                if (!type.Equals(FLIGHT_TYPE.NO_VALUE))
                {
                    foreach (NORMALISED_DEPARTURE_STATE state in Enum.GetValues(typeof(NORMALISED_DEPARTURE_STATE)))
                    {
                        DataRow row = this._departureStatesDataTable.NewRow();
                        row[0] = type;
                        row[1] = state;
                        row[2] = this._liveStateTranslationsDatabase[1, (int) type, (int) state];
                        this._departureStatesDataTable.Rows.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the value a cell holds as its edit begins, for TextGrid_CellEndEdit to put back.
        /// </summary>
        private void TextGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The DataGridView indexer takes the column first, then the row.
            _textCellValueBeforeEdit = ((DataGridView) sender)[e.ColumnIndex, e.RowIndex].Value;
        }

        /// <summary>
        /// Applies three rules when a text-grid edit ends: a null or DBNull value becomes an empty
        /// string, text containing a comma is rejected, and column 0 of the airlines and airports
        /// tables is upper-cased.
        /// </summary>
        private void TextGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView view = (DataGridView) sender;
            DataGridViewCell cell = view[e.ColumnIndex, e.RowIndex];
            // Both kinds of missing value are turned into "" first, so the ToString call below
            // always has a value to work on; clearing a cell gives "".
            if ((cell.Value == DBNull.Value) || (cell.Value == null))
            {
                cell.Value = "";
            }
            string str = cell.Value.ToString();
            // A comma in any cell shows warning msg374 and cancels the edit: the edit has already
            // ended here, so the value the cell held when it began is put back.
            if (str.IndexOf(',') > -1)
            {
                Language.Dialogue(Language.STRING_KEYS.msg374, Language.MsgSeverity.Warning, this);
                cell.Value = _textCellValueBeforeEdit;
            }
            // Runs after the comma check, so a value that was put back is upper-cased too; for
            // example "abc" typed into column 0 of the airlines table is stored as "ABC".
            if ((e.ColumnIndex == 0) && (this._selectedTextTable.Equals(TEXT_TABLES.AIRLINES) || this._selectedTextTable.Equals(TEXT_TABLES.AIRPORTS)))
            {
                cell.Value = cell.Value.ToString().ToUpper();
            }
        }

        /// <summary>
        /// Copies the hide-duplicates checkbox into _settings.hideDuplicates and marks the settings
        /// as unsaved.
        /// </summary>
        private void hideDuplicatesControl_CheckedChanged(object sender, EventArgs e)
        {
            // While _supressEvents is set, code can change the checkbox without writing a setting
            // or showing the unsaved indicator.
            if (!this._supressEvents)
            {
                this._settings.hideDuplicates = this.hideDuplicatesControl.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Gives a new grid row its first values, chosen by each cell's ValueType: empty text for
        /// strings, PASSENGER for FLIGHT_TYPE and 0 for ushort. Cells of any other type keep the
        /// grid's own default.
        /// </summary>
        private void TextGrid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            foreach (DataGridViewCell cell in e.Row.Cells)
            {
                Type valueType = cell.ValueType;
                if (cell.ValueType == typeof(string))
                {
                    cell.Value = "";
                }
                else if (cell.ValueType == typeof(FLIGHT_TYPE))
                {
                    cell.Value = FLIGHT_TYPE.PASSENGER;
                }
                else if (cell.ValueType == typeof(ushort))
                {
                    cell.Value = 0;
                }
            }
        }

        /// <summary>
        /// Sets _settings.displayMode from the mode radio buttons, checking Summary, then
        /// Historical, then Prediction; the first checked one wins. If none is checked, displayMode
        /// keeps its old value.
        /// </summary>
        private void InterpretModeButtons()
        {
            if (this.SummaryModeButton.Checked)
            {
                this._settings.displayMode = StbSettings.DISPLAY_MODE.SUMMARY;
            }
            else if (this.HistoricalModeButton.Checked)
            {
                this._settings.displayMode = StbSettings.DISPLAY_MODE.HISTORY;
            }
            else if (this.PredictionModeButton.Checked)
            {
                this._settings.displayMode = StbSettings.DISPLAY_MODE.PREDICTIONS;
            }
        }

        /// <summary>
        /// Selecting summary mode disables the prediction controls. Unlike the other mode handlers,
        /// this one also disables the terminated and remove-departure period controls and sets the
        /// unsaved flag when events are suppressed.
        /// </summary>
        private void SummaryModeButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this.InterpretModeButtons();
                this.SetPredictionControlsState(false);
                this._displayModeChanged = true;
            }
            this.SetTerminatedVisibility(false);
            this._settings.unSavedValues = true;
            this.SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Acts only when the callsign-overrides choice becomes checked. The table is built from
        /// _liveCallsignOverridesDatabase the first time only, so later selections reuse it
        /// together with any edits made in the grid.
        /// </summary>
        private void CallsignOverridesButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.EditCallsignOverridesChoice.Checked)
            {
                if (this._callsignOverridesTable == null)
                {
                    this.CreateCallsignOverridesTable();
                    // Each dictionary key becomes column 0 and its value column 1; these positions
                    // match the ordinals set in CreateCallsignOverridesTable.
                    foreach (string str in this._liveCallsignOverridesDatabase.Keys)
                    {
                        DataRow row = this._callsignOverridesTable.NewRow();
                        row[0] = str;
                        row[1] = this._liveCallsignOverridesDatabase[str];
                        this._callsignOverridesTable.Rows.Add(row);
                    }
                }
                // Records the selection so that TextGrid_CellEndEdit knows which table is being
                // edited; callsign overrides are not upper-cased.
                this._selectedTextTable = TEXT_TABLES.CALLSIGN_OVERRIDES;
                this._selectedDataTable = this._callsignOverridesTable;
                this.ConfigureTextTableSelection(false, false, true, true);
            }
        }

        /// <summary>
        /// Builds a table of two string columns; the ATC identifier in column 0 is the primary key.
        /// Column names come from localised text, so other code here uses the positions 0 and 1
        /// rather than the names.
        /// </summary>
        private void CreateCallsignOverridesTable()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("SettingsNotebook: Creating Callsign Overrides Table.", new object[0]);
            }
            this._callsignOverridesTable = new DataTable("CallSign Overrides Table");
            // With CaseSensitive set, keys that differ only in letter case count as different
            // rows.
            this._callsignOverridesTable.CaseSensitive = true;
            DataColumn[] columnArray = new DataColumn[1];
            DataColumn column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_ATC_IDENTIFIER);
            column.ReadOnly = false;
            column.Unique = false;
            this._callsignOverridesTable.Columns.Add(column);
            column.SetOrdinal(0);
            columnArray[0] = column;
            // In ADO.NET, making a column the primary key forces it to be unique and non-null,
            // even though Unique was set to false above.
            this._callsignOverridesTable.PrimaryKey = columnArray;
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_SIMULATOR_CALLSIGN);
            column.ReadOnly = false;
            column.Unique = false;
            this._callsignOverridesTable.Columns.Add(column);
            column.SetOrdinal(1);
        }

        /// <summary>
        /// Builds the aircraft table. Aircraft type in column 0 is the unique primary key,
        /// registration is column 1, and three UInt16 columns follow: category, max level and climb
        /// rate. Each UInt16 column has a default that NewRow fills in.
        /// </summary>
        private void CreateAircraftTable()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("SettingsNotebook: Creating Aircraft Table.", new object[0]);
            }
            this._aircraftDataTable = new DataTable("Aircraft Data");
            this._aircraftDataTable.CaseSensitive = true;
            DataColumn[] columnArray = new DataColumn[1];
            DataColumn column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_AIRCRAFT_TYPE);
            column.ReadOnly = false;
            column.Unique = true;
            this._aircraftDataTable.Columns.Add(column);
            column.SetOrdinal(0);
            columnArray[0] = column;
            this._aircraftDataTable.PrimaryKey = columnArray;
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_REGISTRATION);
            column.ReadOnly = false;
            column.Unique = false;
            this._aircraftDataTable.Columns.Add(column);
            column.SetOrdinal(1);
            column = new DataColumn();
            column.DataType = Type.GetType("System.UInt16");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_CATEGORY);
            column.ReadOnly = false;
            column.Unique = false;
            column.DefaultValue = 3;
            this._aircraftDataTable.Columns.Add(column);
            column.SetOrdinal(2);
            column = new DataColumn();
            column.DataType = Type.GetType("System.UInt16");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_MAX_LEVEL);
            column.ReadOnly = false;
            column.Unique = false;
            // 0x2710 is 10000.
            column.DefaultValue = (object) 0x2710;
            this._aircraftDataTable.Columns.Add(column);
            column.SetOrdinal(3);
            column = new DataColumn();
            column.DataType = Type.GetType("System.UInt16");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_CLIMB_RATE);
            column.ReadOnly = false;
            column.Unique = false;
            column.DefaultValue = (object) 300;
            this._aircraftDataTable.Columns.Add(column);
            column.SetOrdinal(4);
        }

        /// <summary>
        /// Builds the airlines table with the ICAO designator as the unique primary key, then
        /// airline name, two code columns and an operation type. Only the two code columns have
        /// fixed English names; the others use localised labels.
        /// </summary>
        private void CreateAirlinesTable()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("SettingsNotebook: Creating Airlines Table.", new object[0]);
            }
            this._airlinesDataTable = new DataTable("Airline Data");
            this._airlinesDataTable.CaseSensitive = true;
            DataColumn[] columnArray = new DataColumn[1];
            DataColumn column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_ICAO);
            column.ReadOnly = false;
            column.Unique = true;
            this._airlinesDataTable.Columns.Add(column);
            column.SetOrdinal(0);
            columnArray[0] = column;
            this._airlinesDataTable.PrimaryKey = columnArray;
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_AIRLINE_NAME);
            column.ReadOnly = false;
            column.Unique = false;
            this._airlinesDataTable.Columns.Add(column);
            column.SetOrdinal(1);
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "IATA Code";
            column.ReadOnly = false;
            column.Unique = false;
            this._airlinesDataTable.Columns.Add(column);
            column.SetOrdinal(2);
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "ICAO Code";
            column.ReadOnly = false;
            column.Unique = false;
            this._airlinesDataTable.Columns.Add(column);
            column.SetOrdinal(3);
            column = new DataColumn();
            // This column holds the FLIGHT_TYPE enum, so a grid cell of that value type gets
            // PASSENGER from TextGrid_DefaultValuesNeeded.
            column.DataType = typeof(FLIGHT_TYPE);
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.TB_LABEL_OPERATION_TYPE);
            column.ReadOnly = false;
            column.Unique = false;
            this._airlinesDataTable.Columns.Add(column);
            column.SetOrdinal(4);
        }

        /// <summary>
        /// The _supressEvents guard covers only the copy into _settings.foldToUpperCase. Even a
        /// suppressed change makes a reconnect mandatory and marks the settings as unsaved.
        /// </summary>
        private void FoldToUpperControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.foldToUpperCase = this.FoldToUpperControl.Checked;
            }
            this.SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
            this._settings.unSavedValues = true;
            this.SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Here the reconnect request is only RECONNECT_OPTIONAL, and it is inside the guard, so a
        /// suppressed change has no effect.
        /// </summary>
        private void RecoverTaxiInKillControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.recoverTaxiInKill = this.RecoverTaxiInKillControl.Checked;
                this.SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Selecting detailed mode disables the prediction controls and records the mode change.
        /// The terminated-period controls are enabled even when events are suppressed.
        /// </summary>
        private void DetailedModeButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this.InterpretModeButtons();
                this.SetPredictionControlsState(false);
                this._displayModeChanged = true;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
            this.SetTerminatedVisibility(true);
        }

        /// <summary>
        /// Despite its name, this sets Enabled on the two period controls, not Visible.
        /// </summary>
        private void SetTerminatedVisibility(bool enabled)
        {
            this.TerminatedArrivalPeriodControl.Enabled = enabled;
            this.RemoveDeparturesPeriodControl.Enabled = enabled;
        }

        /// <summary>
        /// Only marks the settings as unsaved; this handler does not parse or store the text.
        /// </summary>
        private void RemoveDeparturesPeriodControl_TextChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        private void RecoverStuckAircraftControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.recoverStuckAircraft = this.RecoverStuckAircraftControl.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        private void SwitchOnShadowControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.switchViewForShadow = this.SwitchOnShadowControl.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Deploy returns success and writes a failure reason into str. On success the content
        /// widgets are refreshed and a simulator restart is requested; on failure only the warning
        /// with that reason is shown.
        /// </summary>
        private void CommonSimContentDeploy_Click(object sender, EventArgs e)
        {
            string str = null;
            if (this._simContent.Deploy(ref str))
            {
                this.SetSimContentWidgetsState();
                this.SetRestartFSState();
            }
            else
            {
                Language.Dialogue(string.Format("The STB Common Simulator Content (WeltaTor Invisible Aircraft and Simulator Plugin) cannot be installed for the following reason:\n\n{0}", str), Language.MsgSeverity.Warning, this);
            }
        }

        /// <summary>
        /// No result from Remove is checked; the widgets and the restart state are refreshed
        /// afterwards in every case.
        /// </summary>
        private void CommonSimContentRemove_Click(object sender, EventArgs e)
        {
            this._simContent.Remove();
            this.SetSimContentWidgetsState();
            this.SetRestartFSState();
        }

        /// <summary>
        /// Besides storing the choice, this shows the reconnect indicator, because the new setting
        /// takes effect through the connection.
        /// </summary>
        private void UseSTBServerDeleteAIControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.useSTBServerForDeleteAI = this.UseSTBServerDeleteAIControl.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
                this.SetFSReconnectVisibility(true);
            }
        }

        /// <summary>
        /// Selecting prediction mode is the only mode choice that enables the prediction controls;
        /// the terminated-period controls are enabled even when events are suppressed.
        /// </summary>
        private void PredictionButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this.InterpretModeButtons();
                this.SetPredictionControlsState(true);
                this._displayModeChanged = true;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
            this.SetTerminatedVisibility(true);
        }

        /// <summary>
        /// FontButton_Click shows a font choice for the given control and current font. A null
        /// result leaves the stored font unchanged; the font handlers below follow the same
        /// pattern.
        /// </summary>
        private void RadioAndIndicatorsFontButton_Click(object sender, EventArgs e)
        {
            Font font = this.FontButton_Click(this.RadioAndIndicatorsFontControl, this._settings.rbiFont);
            if (font != null)
            {
                this._settings.rbiFont = font;
            }
        }

        private void FSDateFontButton_Click(object sender, EventArgs e)
        {
            Font font = this.FontButton_Click(this.FSDateFontCtrl, this._settings.fsDateFont);
            if (font != null)
            {
                this._settings.fsDateFont = font;
            }
        }

        private void AirportFontButton_Click(object sender, EventArgs e)
        {
            Font font = this.FontButton_Click(this.AirportFontControl, this._settings.airportSelectionFont);
            if (font != null)
            {
                this._settings.airportSelectionFont = font;
            }
        }

        /// <summary>
        /// The success value returned by DeployUt2StbChanges is not used here.
        /// </summary>
        private void ut2DeployButton_Click(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this.DeployUt2StbChanges();
            }
        }

        /// <summary>
        /// Checks the fields in a fixed order: UT2 port, hotkey, simulator host name, then data
        /// server port. The first failure shows a warning and returns false before anything is
        /// written. Only when every check passes are the UT2 and STB settings applied and true
        /// returned.
        /// </summary>
        private bool DeployUt2StbChanges()
        {
            int ut2Port = 0;
            // A port must parse as an int in the range 1 to 65535; for example "0", "70000" and
            // "abc" are all rejected.
            if ((!int.TryParse(this.ut2XmitPortControl.Text, out ut2Port) || (ut2Port < 1)) || (ut2Port > 0xffff))
            {
                Language.Dialogue(string.Format("Value {0} is invalid for the UT2 Transmission port number.  Please select a value between 1 and 65535.", this.ut2XmitPortControl.Text), Language.MsgSeverity.Warning, this);
                return false;
            }
            // A hotkey is needed only while its control is enabled; text that is only whitespace
            // counts as blank.
            if (this.ut2HotKeyControl.Enabled && (this.ut2HotKeyControl.Text.Trim() == ""))
            {
                Language.Dialogue("You must specify a non-blank value for the UT2 Start Transmission Hotkey.", Language.MsgSeverity.Warning, this);
                return false;
            }
            // The trimmed name is the value that is checked and then saved, so spaces around it
            // are dropped.
            string simHostName = this.SimHostNameCtrl.Text.Trim();
            if (this.SimHostNameCtrl.Enabled && (simHostName == ""))
            {
                Language.Dialogue(string.Format("You must specify a non-blank value for the {0} Computer Name.", FlightSimulator.GetSimulatorName()), Language.MsgSeverity.Warning, this);
                return false;
            }
            int stbDsPort = 0;
            if ((!int.TryParse(this.StbDsPortControl.Text, out stbDsPort) || (stbDsPort < 1)) || (stbDsPort > 0xffff))
            {
                Language.Dialogue(string.Format("Value {0} is invalid for the STB Data Server port number.  Please select a value between 1 and 65535.", this.StbDsPortControl.Text), Language.MsgSeverity.Warning, this);
                return false;
            }
            string deploymentText = "";
            // The UT2 module is set up and deployed only when FileHelper.FindSimConnect returns
            // null.
            if (FileHelper.FindSimConnect() == null)
            {
                this._ut2.Set(this.ut2HotKeyControl.Text, ut2Port);
                string errorMessage = null;
                // The message written by Deploy is not examined, and the method goes on to the STB
                // update whatever the outcome.
                this._ut2.Deploy(ref errorMessage);
                // The deployment string is built only when Platform.GetOsVersion() is above 5, the
                // same test that guards ApplyConfiguration below.
                if (Platform.GetOsVersion() > 5)
                {
                    deploymentText = Helper.BuildUt2DeploymentString(this.ut2HotKeyControl.Text, "localhost", ut2Port);
                }
            }
            // The STB configuration is updated every time the checks pass, whether or not the UT2
            // step ran.
            this._stbExeConfig.Update(ut2Port, simHostName, stbDsPort);
            if (Platform.GetOsVersion() > 5)
            {
                // The STB part is appended after any UT2 part, so ApplyConfiguration gets both in
                // that order, or only the STB part if the UT2 step was skipped.
                deploymentText = deploymentText + Helper.BuildStbDeploymentString(simHostName, stbDsPort, ut2Port);
                UacElevated.ApplyConfiguration(deploymentText);
            }
            return true;
        }

        /// <summary>
        /// A hotkey change is recorded in _ut2Updated and requests a simulator restart.
        /// </summary>
        private void ut2HotKeyControl_TextChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._ut2Updated = true;
                this.SetRestartFSState();
            }
        }

        /// <summary>
        /// A port change needs a TB restart. It also requests a simulator restart when
        /// FindSimConnect returns null, the same case in which DeployUt2StbChanges deploys the UT2
        /// module.
        /// </summary>
        private void ut2XmitPortControl_TextChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._ut2Updated = true;
                this.SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
                if (FileHelper.FindSimConnect() == null)
                {
                    this.SetRestartFSState();
                }
            }
        }

        /// <summary>
        /// A host-name change marks the UT2/STB settings as updated and needs a TB restart; no
        /// simulator restart is requested.
        /// </summary>
        private void FsxHostnameControl_TextChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._ut2Updated = true;
                this.SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
            }
        }

        /// <summary>
        /// Treated the same way as a host-name change: the settings are marked as updated and a TB
        /// restart is needed.
        /// </summary>
        private void StbDsPortControl_TextChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._ut2Updated = true;
                this.SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
            }
        }

        /// <summary>
        /// Sets the visible flag of entry 0x24 (36) in _settings.depColProps from the checkbox,
        /// with verbose trace lines on entry and exit.
        /// </summary>
        private void ShowDepUt2IdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    TraceLogEx.Write("> ShowDepUt2IdCtrl_CheckedChanged()", new object[0]);
                }
                AIColumnProperties properties = (AIColumnProperties) this._settings.depColProps[0x24];
                properties.visible = this.ShowDepUt2IdCtrl.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    TraceLogEx.Write("< ShowDepUt2IdCtrl_CheckedChanged() Visible:" + properties.visible.ToString(), new object[0]);
                }
            }
        }

        /// <summary>
        /// This handler and the next one show the unsaved indicator without setting
        /// _settings.unSavedValues.
        /// </summary>
        private void hideNISAircraftControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.hideNotInService = this.hideNISAircraftControl.Checked;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        private void HideIncompleteFlightsControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.hideIncomplete = this.HideIncompleteFlightsControl.Checked;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The box holds hours, and the setting stores seconds: "2" becomes 2 × 60 × 60 = 7200.
        /// Empty text is ignored, and text that is not a number makes Convert.ToUInt32 throw.
        /// </summary>
        private void PredictionPeriodControl_TextChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents && (this.PredictionPeriodControl.Text != ""))
            {
                uint num = Convert.ToUInt32(this.PredictionPeriodControl.Text);
                this._settings.predictionPeriod = num * 60 * 60;
                this._displayModeChanged = true;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Only marks the settings as unsaved; the threshold text is not parsed here.
        /// </summary>
        private void AirportThresholdControl_TextChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Reads AirportRealityBubbleControl, whatever the handler's name suggests, and stores it
        /// in listAirportsOutsideBubble.
        /// </summary>
        private void checkBox8_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.listAirportsOutsideBubble = this.AirportRealityBubbleControl.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Reads ShowTodaysDataOnly into _settings.showTodaysDataOnly.
        /// </summary>
        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.showTodaysDataOnly = this.ShowTodaysDataOnly.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// After storing the flag, refreshes the enabled state of the UT2 controls through
        /// SetUt2ControlState.
        /// </summary>
        private void EnableUT2Support_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.ut2Enabled = this.EnableUT2Support.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
                this.SetUt2ControlState();
            }
        }

        /// <summary>
        /// Only records that the display mode changed; the period itself is read in
        /// PredictionPeriodControl_TextChanged.
        /// </summary>
        private void PredictionPeriodControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._displayModeChanged = true;
            }
        }

        /// <summary>
        /// The IFR and VFR slider handlers both flag a display mode change and show the unsaved
        /// indicator.
        /// </summary>
        private void HonourIfrSliders_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.honourIfrSliders = this.HonourIfrSliders.Checked;
                this._displayModeChanged = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        private void HonourVfrSliders_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._supressEvents)
            {
                this._settings.honourVfrSliders = this.HonourVfrSliders.Checked;
                this._displayModeChanged = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// The colour swatch and its button go on or off together.
        /// </summary>
        private void SetCacControlState(bool enabled)
        {
            this.CAC_Colour.Enabled = enabled;
            this.CAC_ColourButton.Enabled = enabled;
        }

        /// <summary>
        /// The alternate-colour radio handlers have no _supressEvents guard and do not mark the
        /// settings as unsaved. OFF is the only choice that disables the colour controls.
        /// </summary>
        private void CAC_Off_CheckedChanged(object sender, EventArgs e)
        {
            this.SetCacControlState(false);
            this._settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.OFF;
        }

        /// <summary>
        /// Each of the other four choices enables the colour controls and picks which column is
        /// coloured.
        /// </summary>
        private void CAC_Airport_CheckedChanged(object sender, EventArgs e)
        {
            this.SetCacControlState(true);
            this._settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.AIRPORTS;
        }

        private void CAC_Schedule_CheckedChanged(object sender, EventArgs e)
        {
            this.SetCacControlState(true);
            this._settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.TIMES;
        }

        private void CAC_Code_CheckedChanged(object sender, EventArgs e)
        {
            this.SetCacControlState(true);
            this._settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.FLIGHT_NUMBER;
        }

        private void CAC_Remark_CheckedChanged(object sender, EventArgs e)
        {
            this.SetCacControlState(true);
            this._settings.alternateColourColumn = StbSettings.ALTERNATE_COLOUR_COLUMN.STATES;
        }

        /// <summary>
        /// The dialogue opens with the current colour. Cancel changes nothing; OK updates the
        /// swatch and the setting and marks the settings as unsaved.
        /// </summary>
        private void CAC_ColourButton_Click(object sender, EventArgs e)
        {
            this.aColourDialogue.Color = this._settings.alternateColumnColour;
            if (this.aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                this.CAC_Colour.BackColor = this.aColourDialogue.Color;
                this._settings.alternateColumnColour = this.aColourDialogue.Color;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Clicking the swatch does exactly what clicking its button does.
        /// </summary>
        private void CAC_Colour_Click(object sender, EventArgs e)
        {
            this.CAC_ColourButton_Click(sender, e);
        }

        /// <summary>
        /// The controls' enabled state is set before the guard, so it follows the checkbox even
        /// during a suppressed change; the setting itself is written only when events are not
        /// suppressed.
        /// </summary>
        private void CC_EnableControl_CheckedChanged(object sender, EventArgs e)
        {
            this.SetContextColourControlsState();
            if (!this._supressEvents)
            {
                this._settings.enableContextColours = this.CC_EnableControl.Checked;
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Every context-colour control follows the checkbox, including the fill buttons. Enabling
        /// the checkbox therefore re-enables a fill button that a ...TFill handler had disabled.
        /// </summary>
        private void SetContextColourControlsState()
        {
            this.CC_ArrivedFillButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_ArrivedLabel.Enabled = this.CC_EnableControl.Checked;
            this.CC_ArrivedSample.Enabled = this.CC_EnableControl.Checked;
            this.CC_ArrivedTextButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_ArrivedTFill.Enabled = this.CC_EnableControl.Checked;
            this.CC_BoardingFillButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_BoardingLabel.Enabled = this.CC_EnableControl.Checked;
            this.CC_BoardingSample.Enabled = this.CC_EnableControl.Checked;
            this.CC_BoardingTextButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_BoardingTFill.Enabled = this.CC_EnableControl.Checked;
            this.CC_CancelledFillButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_CancelledLabel.Enabled = this.CC_EnableControl.Checked;
            this.CC_CancelledSample.Enabled = this.CC_EnableControl.Checked;
            this.CC_CancelledTextButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_CancelledTFill.Enabled = this.CC_EnableControl.Checked;
            this.CC_DelayedFillButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_DelayedLabel.Enabled = this.CC_EnableControl.Checked;
            this.CC_DelayedSample.Enabled = this.CC_EnableControl.Checked;
            this.CC_DelayedTextButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_DelayedTFill.Enabled = this.CC_EnableControl.Checked;
            this.CC_DepartedLabel.Enabled = this.CC_EnableControl.Checked;
            this.CC_DepartedSample.Enabled = this.CC_EnableControl.Checked;
            this.CC_DepartedTextButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_DepartedFillButton.Enabled = this.CC_EnableControl.Checked;
            this.CC_DepartedTFill.Enabled = this.CC_EnableControl.Checked;
        }

        /// <summary>
        /// Because currentColour is passed by ref, a confirmed choice is written into the _settings
        /// field the caller passed. isForeColour picks fore or fill for both the dialogue's
        /// starting colour and the sample box updated to show the result.
        /// </summary>
        private void PresentCCDialogue(ref StbSettings.TextColour currentColour, TextBox sample, bool isForeColour)
        {
            if (isForeColour)
            {
                this.aColourDialogue.Color = currentColour.fore;
            }
            else
            {
                this.aColourDialogue.Color = currentColour.fill;
            }
            if (this.aColourDialogue.ShowDialog(this).Equals(DialogResult.OK))
            {
                this._settings.unSavedValues = true;
                this.SetUnSavedValuesVisibility(true);
                if (isForeColour)
                {
                    sample.ForeColor = this.aColourDialogue.Color;
                    currentColour.fore = this.aColourDialogue.Color;
                }
                else
                {
                    sample.BackColor = this.aColourDialogue.Color;
                    currentColour.fill = this.aColourDialogue.Color;
                }
            }
        }

        private void CC_BoardingTextButton_Click(object sender, EventArgs e)
        {
            // Boarding text colour goes through PresentCCDialogue as a fore colour; the fill
            // button below uses the same field for its fill.
            this.PresentCCDialogue(ref this._settings.boardingTextColours, this.CC_BoardingSample, true);
        }

        private void CC_BoardingFillButton_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.boardingTextColours, this.CC_BoardingSample, false);
        }

        /// <summary>
        /// A checked transparent fill shows row1BackColour in the sample and disables the fill
        /// button; clearing it brings back the stored fill. This handler and the other TFill
        /// handlers below are unguarded and do not mark the settings as unsaved.
        /// </summary>
        private void CC_BoardingTFill_CheckedChanged(object sender, EventArgs e)
        {
            this._settings.boardingTextColours.transparentFill = this.CC_BoardingTFill.Checked;
            if (this.CC_BoardingTFill.Checked)
            {
                this.CC_BoardingSample.BackColor = this._settings.row1BackColour;
                this.CC_BoardingFillButton.Enabled = false;
            }
            else
            {
                this.CC_BoardingSample.BackColor = this._settings.boardingTextColours.fill;
                this.CC_BoardingFillButton.Enabled = true;
            }
        }

        private void CC_DepartedTextButton_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.departedTextColours, this.CC_DepartedSample, true);
        }

        private void CC_DepartedFillButton_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.departedTextColours, this.CC_DepartedSample, false);
        }

        /// <summary>
        /// Same transparent-fill handling as boarding, applied to the departed colours.
        /// </summary>
        private void CC_DepartedTFill_CheckedChanged(object sender, EventArgs e)
        {
            this._settings.departedTextColours.transparentFill = this.CC_DepartedTFill.Checked;
            if (this.CC_DepartedTFill.Checked)
            {
                this.CC_DepartedSample.BackColor = this._settings.row1BackColour;
                this.CC_DepartedFillButton.Enabled = false;
            }
            else
            {
                this.CC_DepartedSample.BackColor = this._settings.departedTextColours.fill;
                this.CC_DepartedFillButton.Enabled = true;
            }
        }

        private void CC_ArrivedText_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.arrivedTextColours, this.CC_ArrivedSample, true);
        }

        private void CC_ArrivedFill_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.arrivedTextColours, this.CC_ArrivedSample, false);
        }

        /// <summary>
        /// Same transparent-fill handling, applied to the arrived colours.
        /// </summary>
        private void CC_ArrivedTFill_CheckedChanged(object sender, EventArgs e)
        {
            this._settings.arrivedTextColours.transparentFill = this.CC_ArrivedTFill.Checked;
            if (this.CC_ArrivedTFill.Checked)
            {
                this.CC_ArrivedSample.BackColor = this._settings.row1BackColour;
                this.CC_ArrivedFillButton.Enabled = false;
            }
            else
            {
                this.CC_ArrivedSample.BackColor = this._settings.arrivedTextColours.fill;
                this.CC_ArrivedFillButton.Enabled = true;
            }
        }

        private void CC_DelayedTextButton_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.delayedTextColours, this.CC_DelayedSample, true);
        }

        private void CC_DelayedFillButton_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.delayedTextColours, this.CC_DelayedSample, false);
        }

        /// <summary>
        /// Same transparent-fill handling, applied to the delayed colours.
        /// </summary>
        private void CC_DelayedTFill_CheckedChanged(object sender, EventArgs e)
        {
            this._settings.delayedTextColours.transparentFill = this.CC_DelayedTFill.Checked;
            if (this.CC_DelayedTFill.Checked)
            {
                this.CC_DelayedSample.BackColor = this._settings.row1BackColour;
                this.CC_DelayedFillButton.Enabled = false;
            }
            else
            {
                this.CC_DelayedSample.BackColor = this._settings.delayedTextColours.fill;
                this.CC_DelayedFillButton.Enabled = true;
            }
        }

        /// <summary>
        /// Cancelled text colour goes through PresentCCDialogue as a fore colour, the same way as
        /// the other text buttons.
        /// </summary>
        private void CC_CancelledTextButton_Click(object sender, EventArgs e)
        {
            this.PresentCCDialogue(ref this._settings.cancelledTextColours, this.CC_CancelledSample, true);
        }
    }
}
