/*
 * Handlers for the settings notebook's display and connection options and for its text-table
 * editor, all writing into _settings and raising the unsaved-changes indicator. The departure
 * column checkboxes switch the visible flag on the matching depColProps entry, and the two
 * connection checkboxes also report whether a reconnect or restart is needed. The Edit…Choice
 * radio handlers build each DataTable the first time it is picked and keep it for later picks.
 * They point _selectedTextTable and _selectedDataTable at it and rebind TextGrid through
 * _textTableBinding. Grid edits, file reloads, filtering, context-menu row deletion and cell error
 * dialogs then act on whichever table is selected, and each table keeps its own changed flag.
 */
using System;
using System.Windows.Forms;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    partial class SettingsNotebook
    {
        /// <summary>
        /// Shows or hides the departure board's public airline name column; the same pattern is
        /// repeated by the handlers below, each for a different AI_DATA_TABLE_COLUMNS entry.
        /// </summary>
        void ShowDepAirlineNameCtrl_CheckedChanged(object sender, EventArgs e)
        {
            // _supressEvents lets the form set the checkbox from saved settings without the change
            // being treated as a user edit and flagged as unsaved.
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepAirlineNameCtrl_CheckedChanged");

                // depColProps is indexed by the AI_DATA_TABLE_COLUMNS value. The entry is changed in
                // place, and the board reads visibility from it.
                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
                colProps.visible = ShowDepAirlineNameCtrl.Checked;

                // Both the settings flag and the on-screen indicator are set, so the user sees at
                // once that there are changes to save.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepAirlineNameCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// Same flow as the airline name handler, but for the ATC_AIRLINE_NAME column, which this
        /// checkbox labels as call sign.
        /// </summary>
        void ShowDepCallSignCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepCallSignCtrl_CheckedChanged");

                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
                colProps.visible = ShowDepCallSignCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepCallSignCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// Toggles visibility of the AIRLINE_LOGO column in the departure column properties.
        /// </summary>
        void ShowDepLogoCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepLogoCtrl_CheckedChanged");

                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO];
                colProps.visible = ShowDepLogoCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepLogoCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// Toggles visibility of the AIRCRAFT_TYPE column in the departure column properties.
        /// </summary>
        void ShowDepAircraftTypeCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepAircraftTypeCtrl_CheckedChanged");

                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
                colProps.visible = ShowDepAircraftTypeCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepAircraftTypeCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// The registration checkbox drives the ATC_ID column, not a column named after
        /// registration.
        /// </summary>
        void ShowDepAircraftRegCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepAircraftRegCtrl_CheckedChanged");

                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID];
                colProps.visible = ShowDepAircraftRegCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepAircraftRegCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// Toggles visibility of the AIRCRAFT_TITLE column in the departure column properties.
        /// </summary>
        void ShowDepAircraftTitleCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepAircraftTitleCtrl_CheckedChanged");

                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
                colProps.visible = ShowDepAircraftTitleCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepAircraftTitleCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// Toggles visibility of the FS_OBJECT_ID column in the departure column properties.
        /// </summary>
        void ShowDepFsIdCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepFsIdCtrl_CheckedChanged");

                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                colProps.visible = ShowDepFsIdCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepFsIdCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// The state checkbox drives the NLS_FS_STATE column.
        /// </summary>
        void ShowDepFsStateCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> {0}()", "ShowDepFsStateCtrl_CheckedChanged");

                AIColumnProperties colProps = (AIColumnProperties)_settings.depColProps[(int)STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];
                colProps.visible = ShowDepFsStateCtrl.Checked;

                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< {0}() Visible:{1}", "ShowDepFsStateCtrl_CheckedChanged", colProps.visible);
            }
        }

        /// <summary>
        /// Stores the auto-follow-airport option with no _supressEvents check.
        /// </summary>
        void AutoFollowAirportControl_CheckedChanged(object sender, System.EventArgs e)
        {
            _settings.autoFollowAirport = AutoFollowAirportControl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            // A change here only makes a reconnect optional, whereas auto-connect below asks for a
            // restart.
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_OPTIONAL);
        }

        /// <summary>
        /// Stores the auto-connect option and marks it unsaved.
        /// </summary>
        void AutoConnectControl_CheckedChanged(object sender, System.EventArgs e)
        {
            _settings.autoConnect = AutoConnectControl.Checked;
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
            // RESTART_TB is passed here, a stronger requirement than the RECONNECT_OPTIONAL used
            // for auto-follow.
            SetFSReconnectState(TB_ACTION_REQUIRED.RESTART_TB);
        }

        /// <summary>
        /// Only marks settings as unsaved; the edited path is not copied into _settings here.
        /// </summary>
        void FSMyDocumentsControl_TextChanged(object sender, System.EventArgs e)
        {
            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Runs on every grid cell value change and records which text table became dirty, so that
        /// only changed tables need handling later.
        /// </summary>
        void TextGrid_ValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // The choices are tested in order and the first checked one wins. If none of them is
            // checked, for example when the airports choice is selected, no per-table flag is set,
            // but the general unsaved flag below still is.
            if (EditAirlinesChoice.Checked)
                _airlinesDataHasChanged = true;

            else if (EditAircraftChoice.Checked)
                _aircraftDataHasChanged = true;

            else if (EditCallsignOverridesChoice.Checked)
                _callsignOverridesHasChanged = true;

            else if (EditHeadingsChoice.Checked)
                _headingDataHasChanged = true;

            else if (EditArrivalStatesChoice.Checked)
                _arrivalDataHasChanged = true;

            else if (EditDepartureStatesChoice.Checked)
                _departureDataHasChanged = true;

            _settings.unSavedValues = true;
            SetUnSavedValuesVisibility(true);
        }

        /// <summary>
        /// Rebinds TextGrid to _selectedDataTable and applies per-table editing rules. Callers must
        /// set _selectedDataTable first, and the table must have at least two columns, because
        /// columns 0 and 1 are indexed directly.
        /// </summary>
        void ConfigureTextTableSelection(bool col1ReadOnly, bool col2ReadOnly, bool addRowsEnabled, bool filterEnabled)
        {
            // The grid lets go of the binding while its list changes, and is bound again below.
            TextGrid.DataSource = null;
            // Clearing the filter first means a filter built for the previous table's column names
            // is never applied to the new table.
            _textTableBinding.Filter = null;
            _textTableBinding.DataSource = null;
            _textTableBinding.DataSource = _selectedDataTable;
            TextGrid.DataSource = _textTableBinding;
            // Read-only is applied at grid level, so a column can be editable in the DataTable yet
            // locked for the user, as the headings key column is.
            TextGrid.Columns[0].ReadOnly = col1ReadOnly;
            TextGrid.Columns[1].ReadOnly = col2ReadOnly;
            TextGrid.AllowUserToAddRows = addRowsEnabled;
            // The filter radio buttons are labelled with the selected table's own,
            // language-dependent column names, the same names the filter expression uses.
            FilterColumn1.Text = _selectedDataTable.Columns[0].ColumnName;
            FilterColumn2.Text = _selectedDataTable.Columns[1].ColumnName;

            // Filtering is enabled only for the airlines and aircraft tables, per the callers. The
            // filter text is cleared when filtering is enabled so an old search string is not left
            // in the box.
            if (filterEnabled)
            {
                FilterControl.Text = null;
                FilterGroup.Enabled = true;
            }

            else
            {
                FilterGroup.Enabled = false;
            }
        }

        /// <summary>
        /// CheckedChanged fires on both the choice being left and the one being picked; the Checked
        /// test makes only the newly picked choice act.
        /// </summary>
        void EditAirlinesChoice_CheckedChanged(object sender, EventArgs e)
        {
            if (EditAirlinesChoice.Checked)
            {
                // Built only once: switching away and back reuses the same DataTable, so unsaved
                // grid edits survive between selections.
                if (_airlinesDataTable == null)
                {
                    CreateAirlinesTable();

                    // overlay current value of dictionary
                    foreach (string airlineCode in _liveAirlinesDatabase.Keys)
                    {
                        System.Data.DataRow row = _airlinesDataTable.NewRow();

                        // Populate the row with the current values from the dictionary
                        PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA fields = _liveAirlinesDatabase[airlineCode];

                        // Each dictionary key becomes the callsign cell, and the remaining cells
                        // are copied from that entry's configuration data.
                        row[(int)AIRLINE_DATABASE_COLUMNS.CALLSIGN] = airlineCode;
                        row[(int)AIRLINE_DATABASE_COLUMNS.AIRLINE_NAME] = fields.publicAirlineName;
                        row[(int)AIRLINE_DATABASE_COLUMNS.FLIGHT_CATEGORY] = fields.flightType;
                        row[(int)AIRLINE_DATABASE_COLUMNS.IATA] = fields.iataCode;
                        row[(int)AIRLINE_DATABASE_COLUMNS.ICAO] = fields.icaoCode;

                        // Add the newly created row to the collection
                        _airlinesDataTable.Rows.Add(row);
                    }
                }

                // Both fields are set before ConfigureTextTableSelection, which reads
                // _selectedDataTable.
                _selectedTextTable = TEXT_TABLES.AIRLINES;
                _selectedDataTable = _airlinesDataTable;
                // Airlines allow editing of both key and value columns, adding rows and filtering.
                ConfigureTextTableSelection(false, false, true, true);
            }
        }

        /// <summary>
        /// Same lazy build as airlines, but the aircraft rows are filled by the live aircraft
        /// database itself.
        /// </summary>
        void EditAircraftChoice_CheckedChanged(object sender, EventArgs e)
        {
            if (EditAircraftChoice.Checked)
            {
                if (_aircraftDataTable == null)
                {
                    CreateAircraftTable();
                    _liveAircraftDatabase.PopulateDataTable(_aircraftDataTable);
                }

                _selectedTextTable = TEXT_TABLES.AIRCRAFT;
                _selectedDataTable = _aircraftDataTable;
                // Aircraft get the same editing rules as airlines: both columns editable, rows
                // addable, filter on.
                ConfigureTextTableSelection(false, false, true, true);
            }
        }

        /// <summary>
        /// Saves the open tab index and the selected text table, as an int, to the user's
        /// application settings when the form closes.
        /// </summary>
        void TBSettingsForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            Properties.Settings.Default.SelectedTab = SettingsControl.SelectedIndex;
            Properties.Settings.Default.SelectedTextTable = (int)_selectedTextTable;
            Properties.Settings.Default.Save();
        }

        void EditAirportChoice_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Headings: the table is built from the live headings dictionary on first selection.
        /// </summary>
        void EditHeadingsChoice_CheckedChanged(object sender, EventArgs e)
        {
            if (EditHeadingsChoice.Checked)
            {
                if (_headingsDataTable == null)
                {
                    CreateHeadersTable();
                    LoadHeadersTable();
                }

                _selectedTextTable = TEXT_TABLES.HEADINGS;
                _selectedDataTable = _headingsDataTable;
                // The key column is locked and rows cannot be added, so only the heading text can
                // be changed.
                ConfigureTextTableSelection(true, false, false, false);
                // Sorted by key after binding so the codes appear in a stable order regardless of
                // dictionary enumeration order.
                TextGrid.Sort(TextGrid.Columns[(int)GENERIC_TEXT_COLUMNS.KEY], System.ComponentModel.ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Arrival state translations: built and loaded once, then reused.
        /// </summary>
        void EditArrivalStatesChoice_CheckedChanged(object sender, EventArgs e)
        {
            if (EditArrivalStatesChoice.Checked)
            {
                if (_arrivalStatesDataTable == null)
                {
                    CreateArrivalStatesTable();
                    LoadArrivalStatesTable();
                }

                _selectedTextTable = TEXT_TABLES.ARRIVALS;
                _selectedDataTable = _arrivalStatesDataTable;
                // Both columns 0 and 1 are locked in the grid; the third column, the state text,
                // is the only editable one.
                ConfigureTextTableSelection(true, true, false, false);
            }
        }

        /// <summary>
        /// Departure state translations, handled exactly like arrivals with their own table.
        /// </summary>
        void EditDepartureStatesChoice_CheckedChanged(object sender, EventArgs e)
        {
            if (EditDepartureStatesChoice.Checked)
            {
                if (_departureStatesDataTable == null)
                {
                    CreateDepartureStatesTable();
                    LoadDepartureStatesTable();
                }

                _selectedTextTable = TEXT_TABLES.DEPARTURES;
                _selectedDataTable = _departureStatesDataTable;
                // As for arrivals, only the state text column stays editable.
                ConfigureTextTableSelection(true, true, false, false);
            }
        }

        /// <summary>
        /// After the user confirms, reloads the selected table from its shipped default file,
        /// replacing the current contents, and marks that table changed.
        /// </summary>
        void LoadDefaultTextButton_Click(object sender, EventArgs e)
        {
            // Prompt operator to confirm action
            DialogResult userChoice = MessageBox.Show(Language.GetNLSText(Language.STRING_KEYS.MB_OVERWRITE_TEXT),
                Application.ProductName,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);

            if (userChoice.Equals(DialogResult.Yes))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("{0}: Loading default text", "LoadDefaultTextButton_CLick");

                int selectedRow;

                // TEXT_TABLES values with no case here, such as AIRPORTS, load nothing but still
                // mark settings as unsaved below.
                switch (_selectedTextTable)
                {
                    case TEXT_TABLES.AIRCRAFT:
                        // Default files use relative Data/ paths, so they resolve against the
                        // process's current directory.
                        PELRENIX.Simulator.Objects.Aircraft.LoadAircraftData(_aircraftDataTable, @"Data/Aircraft.txt", true);
                        _aircraftDataHasChanged = true;
                        break;

                    case TEXT_TABLES.AIRLINES:
                        StbFileHelper.LoadAirlineData(_airlinesDataTable, @"Data/Airlines.txt", true);
                        _airlinesDataHasChanged = true;
                        break;

                    case TEXT_TABLES.CALLSIGN_OVERRIDES:
                        StbFileHelper.LoadStringCollection(_callsignOverridesTable, @"Data/CallsignOverrides.txt", true, true);
                        _callsignOverridesHasChanged = true;
                        break;

                    case TEXT_TABLES.HEADINGS:
                        // The top visible row is saved before the reload and restored after it, so
                        // the user stays at the same place in the list.
                        selectedRow = TextGrid.FirstDisplayedScrollingRowIndex;
                        // The file name is chosen for the current language code, so the defaults
                        // match the user's language.
                        StbFileHelper.LoadStringCollection(_headingsDataTable, Language.getNLSFileName(@"Data/NLS/ColumnHeadings.txt", _settings.languageCode), true, true);
                        TextGrid.FirstDisplayedScrollingRowIndex = selectedRow;
                        _headingDataHasChanged = true;
                        break;

                    case TEXT_TABLES.ARRIVALS:
                        selectedRow = TextGrid.FirstDisplayedScrollingRowIndex;
                        // Unlike the headings path, this path uses double slashes as separators.
                        StbFileHelper.LoadStateTranslations(_arrivalStatesDataTable, Language.getNLSFileName(@"Data//NLS//ArrivalStates.txt", _settings.languageCode), PELRENIX.Simulator.Objects.Aircraft.FLIGHT_CONTEXT.ARRIVALS, true, true);
                        TextGrid.FirstDisplayedScrollingRowIndex = selectedRow;
                        _arrivalDataHasChanged = true;
                        break;

                    case TEXT_TABLES.DEPARTURES:
                        selectedRow = TextGrid.FirstDisplayedScrollingRowIndex;
                        StbFileHelper.LoadStateTranslations(_departureStatesDataTable, Language.getNLSFileName(@"Data//NLS//DepartureStates.txt", _settings.languageCode), PELRENIX.Simulator.Objects.Aircraft.FLIGHT_CONTEXT.DEPARTURES, true, true);
                        TextGrid.FirstDisplayedScrollingRowIndex = selectedRow;
                        _departureDataHasChanged = true;
                        break;
                }

                // Set once after the switch for whichever table was reloaded.
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        /// <summary>
        /// Opens the row context menu on right-click, only for tables whose rows can be added or
        /// removed by the user.
        /// </summary>
        void TextGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right
                && (_selectedTextTable.Equals(TEXT_TABLES.AIRCRAFT)
                || _selectedTextTable.Equals(TEXT_TABLES.AIRLINES)
                || _selectedTextTable.Equals(TEXT_TABLES.CALLSIGN_OVERRIDES)
                || _selectedTextTable.Equals(TEXT_TABLES.AIRPORTS)))
            {
                // RowIndex is -1 when the click is not on a data row; DeleteRow checks the stored
                // index before using it.
                DataGridView.HitTestInfo hit = TextGrid.HitTest(e.X, e.Y);
                _selectedRow = hit.RowIndex;

                // _selectedRow is set before the menu is shown because the menu's handlers read it
                // after the click.
                _contextMenu.Show(TextGrid, new System.Drawing.Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Removes the row last right-clicked, looked up by the key in its first cell.
        /// </summary>
        void DeleteRow(object sender, System.EventArgs e)
        {
            // Rejects -1 from a miss in the hit test and any index past the end, such as after
            // rows were removed.
            if (_selectedRow < 0 || _selectedRow >= TextGrid.Rows.Count)
                return;

            switch (_selectedTextTable)
            {
                case TEXT_TABLES.AIRCRAFT:
                    {
                        // The key is read from the grid row, whose position can differ from the
                        // table row when sorted or filtered. The row is then found by primary key
                        // in the DataTable.
                        string selectedKey = (string)TextGrid.Rows[_selectedRow].Cells[0].Value;
                        // Rows.Find works only because the table has a primary key; a null result
                        // leaves the table and its changed flag untouched.
                        System.Data.DataRow hRow = _aircraftDataTable.Rows.Find(selectedKey);

                        if (hRow != null)
                        {
                            _aircraftDataTable.Rows.Remove(hRow);
                            _aircraftDataHasChanged = true;
                        }
                    }
                    break;

                case TEXT_TABLES.AIRLINES:
                    {
                        string selectedKey = (string)TextGrid.Rows[_selectedRow].Cells[0].Value;
                        System.Data.DataRow hRow = _airlinesDataTable.Rows.Find(selectedKey);

                        if (hRow != null)
                        {
                            _airlinesDataTable.Rows.Remove(hRow);
                            _airlinesDataHasChanged = true;
                        }
                    }
                    break;

                case TEXT_TABLES.CALLSIGN_OVERRIDES:
                    {
                        string selectedKey = (string)TextGrid.Rows[_selectedRow].Cells[0].Value;
                        System.Data.DataRow hRow = _callsignOverridesTable.Rows.Find(selectedKey);

                        if (hRow != null)
                        {
                            _callsignOverridesTable.Rows.Remove(hRow);
                            _callsignOverridesHasChanged = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Scrolls to and selects the first cell of the grid's last row. With AllowUserToAddRows
        /// on, that row is the new-row placeholder, so the user can start typing a new entry.
        /// </summary>
        void AddRow(object sender, System.EventArgs e)
        {
            TextGrid.FirstDisplayedScrollingRowIndex = TextGrid.Rows.Count - 1;
            TextGrid.Rows[TextGrid.Rows.Count - 1].Cells[0].Selected = true;
        }

        /// <summary>
        /// After confirmation, lets the user pick a text file and loads it into the selected table,
        /// remembering the chosen folder for next time.
        /// </summary>
        void LoadTextButton_Click(object sender, EventArgs e)
        {
            // Prompt operator to confirm action
            DialogResult userChoice = MessageBox.Show(Language.GetNLSText(Language.STRING_KEYS.MB_OVERWRITE_TEXT),
                Application.ProductName,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);

            if (userChoice.Equals(DialogResult.Yes))
            {
                // Retrieve the last path that the user loaded text from

                string path = default;

                try
                {
                    // The stored last folder is read from user settings; a NullReferenceException
                    // is caught and treated as no stored folder.
                    path = Properties.Settings.Default.DefaultTextFilePath;
                }

                catch (System.NullReferenceException exception2)
                {
                    path = null;
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Exception received from loading windows properties: {0}", exception2);
                }

                // Without a stored folder, the dialog opens in a Samples folder under the current
                // directory.
                if (string.IsNullOrEmpty(path))
                {
                    path = string.Format("{0}\\Samples", System.IO.Directory.GetCurrentDirectory());
                }

                // Create the OpenFileDialog object
                // Give the dialog your own settings
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.CheckFileExists = true;
                dlg.InitialDirectory = path;

                // Each table gets a file-name pattern matching its default file's name, plus an
                // all-files choice; AIRPORTS has a pattern here though no loader below.
                switch (_selectedTextTable)
                {
                    case TEXT_TABLES.AIRCRAFT:
                        dlg.Filter = "Aircraft Text Files (Aircraft*.txt)|Aircraft*.txt|All Files (*.*)|*.*";
                        break;

                    case TEXT_TABLES.AIRLINES:
                        dlg.Filter = "Airline Text Files (Airlines*.txt)|Airlines*.txt|All Files (*.*)|*.*";
                        break;

                    case TEXT_TABLES.AIRPORTS:
                        dlg.Filter = "Airport Text Files (AirportNames*.txt)|AirportNames*.txt|All Files (*.*)|*.*";
                        break;

                    case TEXT_TABLES.CALLSIGN_OVERRIDES:
                        dlg.Filter = "Airline Text Files (CallsignsOverrides*.txt)|CallsignOverrides*.txt|All Files (*.*)|*.*";
                        break;

                    case TEXT_TABLES.ARRIVALS:
                        dlg.Filter = "Arrival States Text Files (ArrivalStates*.txt)|ArrivalStates*.txt|All Files (*.*)|*.*";
                        break;

                    case TEXT_TABLES.DEPARTURES:
                        dlg.Filter = "Departure States Text Files (DepartureStates*.txt)|DepartureStates*.txt|All Files (*.*)|*.*";
                        break;

                    case TEXT_TABLES.HEADINGS:
                        dlg.Filter = "Headings Text Files (ColumnHeadings*.txt)|ColumnHeadings*.txt|All Files (*.*)|*.*";
                        break;
                }

                // Saved so the working directory can be restored after the dialog, because the
                // relative Data/ paths used by the default loaders depend on it.
                string currentDir = System.IO.Directory.GetCurrentDirectory();

                // Show the dialog and get result.
                DialogResult dialogResult = dlg.ShowDialog(this);
                if (dialogResult.Equals(DialogResult.OK)) // Test result.
                {
                    // Get the selected directory in the form only, for persistance but not actual loading of data
                    string selectedPath = System.IO.Path.GetDirectoryName(dlg.FileName);
                    // Only the folder is persisted, so the next dialog opens there without
                    // preselecting a file.
                    Properties.Settings.Default.DefaultTextFilePath = selectedPath;
                    Properties.Settings.Default.Save();

                    // Load the user choses file
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("{0}: Reading data from user selected file", "LoadTextButton_Click");

                    // Loads from the chosen file with the same loaders as the default reload, and
                    // sets that table's changed flag.
                    switch (_selectedTextTable)
                    {
                        case TEXT_TABLES.AIRCRAFT:
                            PELRENIX.Simulator.Objects.Aircraft.LoadAircraftData(_aircraftDataTable, dlg.FileName, true);
                            _aircraftDataHasChanged = true;
                            break;

                        case TEXT_TABLES.AIRLINES:
                            StbFileHelper.LoadAirlineData(_airlinesDataTable, dlg.FileName, true);
                            _airlinesDataHasChanged = true;
                            break;

                        case TEXT_TABLES.CALLSIGN_OVERRIDES:
                            StbFileHelper.LoadStringCollection(_callsignOverridesTable, dlg.FileName, true, true);
                            _callsignOverridesHasChanged = true;
                            break;

                        case TEXT_TABLES.HEADINGS:
                            // The headings load here passes false as its last argument, where the
                            // default reload passes true.
                            StbFileHelper.LoadStringCollection(_headingsDataTable, dlg.FileName, true, false);
                            _headingDataHasChanged = true;
                            break;

                        case TEXT_TABLES.ARRIVALS:
                            StbFileHelper.LoadStateTranslations(_arrivalStatesDataTable, dlg.FileName, PELRENIX.Simulator.Objects.Aircraft.FLIGHT_CONTEXT.ARRIVALS, true, true);
                            _arrivalDataHasChanged = true;
                            break;

                        case TEXT_TABLES.DEPARTURES:
                            StbFileHelper.LoadStateTranslations(_departureStatesDataTable, dlg.FileName, PELRENIX.Simulator.Objects.Aircraft.FLIGHT_CONTEXT.DEPARTURES, true, true);
                            _departureDataHasChanged = true;
                            break;
                    }

                    // Restores the directory captured before the dialog was shown.
                    System.IO.Directory.SetCurrentDirectory(currentDir);

                    _settings.unSavedValues = true;
                    SetUnSavedValuesVisibility(true);
                }
            }
        }

        /// <summary>
        /// Builds the empty two-column headings table: a unique string code that is also the
        /// primary key, and its string description.
        /// </summary>
        void CreateHeadersTable()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("{0}: Creating Headers Table.", "SettingsNotebook");

            _headingsDataTable = new System.Data.DataTable("Heading Text");

            // Create the HeaderCode readonly column
            System.Data.DataColumn column;
            column = new System.Data.DataColumn();
            column.DataType = System.Type.GetType("System.String");
            // Column names come from localized text, so they change with the UI language and are
            // used directly in the filter expression.
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.HDR_CODE);
            column.ReadOnly = false;
            // Unique plus primary key makes a duplicate code raise a ConstraintException, which
            // TextGrid_DataError reports to the user.
            column.Unique = true;
            _headingsDataTable.Columns.Add(column);
            column.SetOrdinal(0);

            // make this column the primary key
            System.Data.DataColumn[] PrimaryKeyColumns = new System.Data.DataColumn[1];
            PrimaryKeyColumns[0] = column;
            _headingsDataTable.PrimaryKey = PrimaryKeyColumns;

            // Create the HeaderText column
            column = new System.Data.DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.HDR_DESCRIPTION);
            column.ReadOnly = false;
            column.Unique = false;
            _headingsDataTable.Columns.Add(column);
            column.SetOrdinal(1);
        }
        
        /// <summary>
        /// Copies each code and text pair from the live headings dictionary into the table by
        /// column position; CreateHeadersTable must run first.
        /// </summary>
        void LoadHeadersTable()
        {
            foreach (string code in _liveHeadingsDatabase.Keys)
            {
                System.Data.DataRow row = _headingsDataTable.NewRow();

                row[0] = code;
                row[1] = _liveHeadingsDatabase[code];
                _headingsDataTable.Rows.Add(row);
            }
        }

        void CreateAirportsTable()
        {
        }

        /// <summary>
        /// Builds a prefix filter on the chosen column from the filter box text. It is also called
        /// with null arguments when the column choice changes.
        /// </summary>
        void TextFilterControl_TextChanged(object sender, EventArgs e)
        {
            string columnName;

            // FilterColumn1 selects the first column; otherwise the second column is filtered.
            if (FilterColumn1.Checked)
                columnName = _selectedDataTable.Columns[0].ColumnName;

            else
                columnName = _selectedDataTable.Columns[1].ColumnName;

            System.Text.StringBuilder filterText = new System.Text.StringBuilder();
            // Escapes the text for a DataColumn LIKE expression. Quotes are doubled, and the
            // wildcard and bracket characters are wrapped in brackets so they match literally. For
            // example, O'B* becomes O''B[*].
            foreach (char c in FilterControl.Text)
            {
                if (c == '\'') filterText.Append("''");
                else if (c == '*' || c == '%' || c == '[' || c == ']') filterText.Append('[').Append(c).Append(']');
                else filterText.Append(c);
            }

            // A trailing % makes it a starts-with match, so the example becomes [Name] like
            // 'O''B[*]%'; empty text gives just '%'.
            _textTableBinding.Filter = string.Format("[{0}] like '{1}%'", columnName, filterText);
        }

        /// <summary>
        /// Reapplies the current filter text to the newly chosen first column.
        /// </summary>
        void FilterColumn1_CheckedChanged(object sender, EventArgs e)
        {
            TextFilterControl_TextChanged(null, null);
        }

        /// <summary>
        /// Reapplies the current filter text to the newly chosen second column.
        /// </summary>
        void FilterColumn2_CheckedChanged(object sender, EventArgs e)
        {
            TextFilterControl_TextChanged(null, null);
        }

        /// <summary>
        /// Turns grid data errors into localized dialogs: key constraint violations cancel the
        /// edit, and bad flight type or number values show a warning naming the column and the
        /// row's key.
        /// </summary>
        void TextGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            DataGridViewCell cell = dataGridView[e.ColumnIndex, e.RowIndex];

            // For example, a duplicate primary key typed into a key cell lands here, and the edit
            // is cancelled so the old value stays.
            if (e.Exception is System.Data.ConstraintException)
            {
                Language.Dialogue(Language.STRING_KEYS.CONTRAINT_EXCEPTION, new string[1] { e.Exception.Message }, Language.MsgSeverity.Info, this);
                e.Cancel = true;
            }
            else if (cell.ValueType.Equals(typeof(PELRENIX.Simulator.Objects.Aircraft.FLIGHT_TYPE)))
            {
                // The message is built from the column header and the row's key cell, so the user
                // can see which entry holds the bad value.
                string[] values = new string[2] { dataGridView.Columns[e.ColumnIndex].HeaderText, dataGridView.Rows[e.RowIndex].Cells[(int)GENERIC_TEXT_COLUMNS.KEY].Value.ToString() };
                Language.STRING_KEYS language_key = Language.STRING_KEYS.INVALID_VALUE2;
                Language.Dialogue(language_key, values, Language.MsgSeverity.Warning, this);
                // Suppresses the grid's own exception so only the localized warning is shown.
                e.ThrowException = false;
            }
            else if (cell.ValueType.Equals(typeof(ushort)))
            {
                string[] values = new string[2] { dataGridView.Columns[e.ColumnIndex].HeaderText, dataGridView.Rows[e.RowIndex].Cells[(int)GENERIC_TEXT_COLUMNS.KEY].Value.ToString() };
                Language.STRING_KEYS language_key = Language.STRING_KEYS.INVALID_VALUE3;
                Language.Dialogue(language_key, values, Language.MsgSeverity.Warning, this);
                e.ThrowException = false;
            }
        }

        /// <summary>
        /// Builds the empty arrival states table: flight type and normalised state columns form a
        /// composite primary key, and a string column holds the display text.
        /// </summary>
        void CreateArrivalStatesTable()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("{0}: Creating Arrival States Table.", "SettingsNotebook");

            _arrivalStatesDataTable = new System.Data.DataTable("Arrival States Table");

            // Create the Flight Type readonly column
            System.Data.DataColumn column;
            column = new System.Data.DataColumn();
            column.DataType = typeof(PELRENIX.Simulator.Objects.Aircraft.FLIGHT_TYPE);
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COL_HDR_FLIGHT_TYPE);
            // ReadOnly at the DataTable level keeps the key values from being edited once rows are
            // in the table.
            column.ReadOnly = true;
            column.Unique = false;
            _arrivalStatesDataTable.Columns.Add(column);
            column.SetOrdinal(0);

            // make this column the primary key
            System.Data.DataColumn[] PrimaryKeyColumns = new System.Data.DataColumn[2];
            // The key array is filled as each column is made, and assigned to the table only after
            // all three columns exist.
            PrimaryKeyColumns[0] = column;

            // Create the State column
            column = new System.Data.DataColumn();
            column.DataType = typeof(PELRENIX.Simulator.Objects.Flights.NORMALISED_ARRIVAL_STATE); 
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COL_HDR_SIM_STATE_NUMBER);
            column.ReadOnly = true;
            column.Unique = false;
            _arrivalStatesDataTable.Columns.Add(column);
            column.SetOrdinal(1);

            // Together with the flight type, the state makes each row unique, so each flight type
            // can hold one text per arrival state.
            PrimaryKeyColumns[1] = column;

            // Create the StateText column
            column = new System.Data.DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COL_HDR_SIM_STATE_TEXT);
            column.ReadOnly = false;
            column.Unique = false;
            _arrivalStatesDataTable.Columns.Add(column);
            column.SetOrdinal(2);

            // bind the primary key columns to the data table
            _arrivalStatesDataTable.PrimaryKey = PrimaryKeyColumns;
        }

        /// <summary>
        /// Builds the departure states table with the same layout and key as arrivals, but typed
        /// with the departure state enum.
        /// </summary>
        void CreateDepartureStatesTable()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("{0}: Creating Airports Table.", "SettingsNotebook");

            _departureStatesDataTable = new System.Data.DataTable("Departure States Table");

            // Create the Flight Type readonly column
            System.Data.DataColumn column;
            column = new System.Data.DataColumn();
            column.DataType = typeof(PELRENIX.Simulator.Objects.Aircraft.FLIGHT_TYPE);
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COL_HDR_FLIGHT_TYPE);
            column.ReadOnly = true;
            column.Unique = false;
            _departureStatesDataTable.Columns.Add(column);
            column.SetOrdinal(0);

            // make this column the primary key
            System.Data.DataColumn[] PrimaryKeyColumns = new System.Data.DataColumn[2];
            PrimaryKeyColumns[0] = column;

            // Create the State column
            column = new System.Data.DataColumn();
            // Only this enum type differs from the arrival table, so the two tables cannot hold
            // each other's states.
            column.DataType = typeof(PELRENIX.Simulator.Objects.Flights.NORMALISED_DEPARTURE_STATE);
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COL_HDR_SIM_STATE_NUMBER);
            column.ReadOnly = true;
            column.Unique = false;
            _departureStatesDataTable.Columns.Add(column);
            column.SetOrdinal(1);

            // The composite key is flight type plus departure state, assigned to the table after
            // the text column is added.
            PrimaryKeyColumns[1] = column;

            // Create the StateText column
            column = new System.Data.DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = Language.GetNLSText(Language.STRING_KEYS.COL_HDR_SIM_STATE_TEXT);
            column.ReadOnly = false;
            column.Unique = false;
            _departureStatesDataTable.Columns.Add(column);
            column.SetOrdinal(2);

            // bind the primary key columns to the data table
            _departureStatesDataTable.PrimaryKey = PrimaryKeyColumns;
        }
    }
}
