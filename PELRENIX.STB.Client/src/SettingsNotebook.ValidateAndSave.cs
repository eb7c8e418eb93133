/*
 * Part of the settings form that turns the edited text fields into values in the shared _settings
 * object, writes settings and edited tables to text files, reloads them from disk, and handles a
 * few control events and NLS label texts. On Save, SaveButton_Click calls ValidateAndStoreValues
 * and then SaveSettings. SaveSettings writes each loaded DataTable through SaveTextData and writes
 * the settings text file last. On Load, LoadButton_Click reads a fresh StbSettings, refills every
 * table, and only then replaces _settings and reapplies it to the form. State shared across these
 * methods includes _settings, the data tables with their changed flags, and the flags
 * _supressEvents, _ut2Updated and _restartStb.
 */
namespace PELRENIX.STB.Client
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using PELRENIX.Simulator.Objects;
    using static PELRENIX.Simulator.Objects.Flights;
    using PELRENIX.STB.Messages;
    using PELRENIX.STB.Utilities;

    #region views

    /// <summary>
    /// User interface for system settings
    /// </summary>
    public sealed partial class SettingsNotebook : Form
    {
        #region Validation

        /// <summary>
        /// Checks the fields in a fixed order and writes each value into _settings as soon as it
        /// passes. At the first bad field it shows an error dialogue and returns false, so any
        /// fields checked before it are already stored in _settings while the rest keep their old
        /// values. It returns true only after every check passes and any pending UT2 deployment
        /// succeeds. SaveButton_Click relies on this to decide whether SaveSettings runs.
        /// </summary>
        private bool ValidateAndStoreValues()
        {
            // Scratch variables reused by every TryParse below; each one is overwritten before it
            // is read.
            ushort ushortValue;
            short shortValue;
            float floatValue;
            double doubleValue;

            // ushort.TryParse fails on empty text, non-numeric text, negative numbers and values
            // above 65535, so each of those shows the dialogue and stops validation.
            if (ushort.TryParse(NotInServicePeriodControl.Text, out ushortValue))
            {
                // The entered minute count is scaled by 60 before it is stored, so an entry of 5
                // is stored as 300; the same scaling applies to the other period fields below.
                _settings.notInServicePeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language
                    .Dialogue(
                        "An invalid minutes value was entered for the 'Remove Not in Service Aircraft after' period.",
                        Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(RemoveDelayedFlightControl.Text, out ushortValue))
            {
                _settings.delayedFlightPeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_TIMED_FLIGHT_TIME,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(BaggageReclaimPeriodControl.Text, out ushortValue))
            {
                _settings.baggageReclaimPeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_BAGGAGE_PERIOD,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(RemoveDeparturesPeriodControl.Text, out ushortValue))
            {
                _settings.removeDeparturesPeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_DEPARTURE_PERIOD,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(RemainsInViewPeriodControl.Text, out ushortValue))
            {
                _settings.remainsInViewPeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_REMAINS_IN_VIEW,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(TerminatedArrivalPeriodControl.Text, out ushortValue))
            {
                _settings.terminatedFlightPeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_TERMINATED_ARRIVAL,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(ArrivalScheduleOffsetControl.Text, out ushortValue))
            {
                // This field keeps two forms of the value: the raw minute count and the count
                // times 60. An entry of 15 stores arrivalOffsetMinutes = 15 and
                // arrivalScheduleOffset = 900.
                _settings.arrivalOffsetMinutes = ushortValue;
                _settings.arrivalScheduleOffset = ushortValue * 60;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_OFFSET, Language.MsgSeverity.Error,
                    this);
                return false;
            }

            // Stored exactly as entered, with no scaling.
            if (ushort.TryParse(AirportMovementThresholdControl.Text, out ushortValue))
            {
                _settings.airportMovementThreshold = ushortValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_MOVEMENT,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // The bounds are inclusive, so 0.0 and 10.0 pass and 10.01 fails. double.TryParse uses
            // the current culture, so the decimal separator follows the user's locale. Text such
            // as "NaN" parses, but it fails both comparisons and is rejected.
            if (double.TryParse(FlybyClosestDistanceFactorCtrl.Text, out doubleValue) && 0.0 <= doubleValue &&
                10.0 >= doubleValue)
            {
                _settings.flybyClosestDistanceFactor = doubleValue;
            }
            else
            {
                Language.Dialogue(
                    "An invalid value was entered for the Flyby Observer Closest Distance Factor.  Enter a value between 0.0 and 10.0.",
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // Inclusive range of 0 to 500; negative values are rejected.
            if (double.TryParse(FlybyGroundAltOffsetCtrl.Text, out doubleValue) && 0.0 <= doubleValue &&
                500.0 >= doubleValue)
            {
                _settings.flybyGroundAltitudeOffset = doubleValue;
            }
            else
            {
                Language.Dialogue(
                    "An invalid value was entered for the Flyby Observer Ground Altitude Offset.  Enter a value between 0 and 500.",
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // This is the only flyby offset that accepts negatives, with an inclusive range of
            // -500 to 500.
            if (double.TryParse(FlybyAirAltOffsetCtrl.Text, out doubleValue) && -500.0 <= doubleValue &&
                500.0 >= doubleValue)
            {
                _settings.flybyAirbourneAltitudeOffset = doubleValue;
            }
            else
            {
                Language.Dialogue(
                    "An invalid value was entered for the Flyby Observer Airbourne Altitude Offset.  Enter a value between -500 and 500.",
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // The value must be strictly positive, so 0 is rejected while any positive double
            // passes.
            if (double.TryParse(ChaseInitialDistance.Text, out doubleValue) && doubleValue > 0)
            {
                _settings.chaseInitialDistance = doubleValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_CHASE_OBSERVER,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // Bearings from 0 to 359 pass; 360 fails because it equals 0.
            if (ushort.TryParse(ChaseInitialBearing.Text, out ushortValue) && ushortValue < 360)
            {
                _settings.chaseInitialBearing = ushortValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_CHASE_BEARING,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // Parsed as a signed short, so negative offsets down to -32768 are accepted.
            if (short.TryParse(ChaseAltitudeOffsetControl.Text, out shortValue))
            {
                _settings.chaseAltitudeOffset = shortValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_CHASE_ALTITUDE,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(DelayClosedFlightControl.Text, out ushortValue))
            {
                _settings.closedFlightPeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_CLOSED_FLIGHT_TIME,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // Only a successful parse is required here; the stored value is scaled by 60 like the
            // other periods.
            if (ushort.TryParse(ExtendFinalCallCtrl.Text, out ushortValue))
            {
                _settings.finalCallExtendedPeriod = (ushort)(ushortValue * 60);
            }
            else
            {
                Language.Dialogue(
                    "An invalid value was entered for the Final Call Extended Period.  Enter a value between 0 and 20.",
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // Precision must be a single digit from 0 to 9; 10 fails the check.
            if (ushort.TryParse(DistancePrecisionControl.Text, out ushortValue) && ushortValue < 10)
            {
                _settings.distancePrecision = ushortValue;
            }
            else
            {
                Language.Dialogue(
                    "An invalid value was entered for distance calculation precision.  Please enter a value between 0 and 9.",
                    Language.MsgSeverity.Error, this);
                return false;
            }

            // The four logo dimensions are stored unscaled and accept any ushort, including 0.
            if (ushort.TryParse(AirlineLogoWidthControl.Text, out ushortValue))
            {
                _settings.airlineLogoWidth = ushortValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_LOGOWIDTH, Language.MsgSeverity.Error,
                    this);
                return false;
            }

            if (ushort.TryParse(AirlineLogoHeightControl.Text, out ushortValue))
            {
                _settings.airlineLogoHeight = ushortValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_LOGOHEIGHT, Language.MsgSeverity.Error,
                    this);
                return false;
            }

            if (ushort.TryParse(AirportLogoWidthControl.Text, out ushortValue))
            {
                _settings.airportLogoWidth = ushortValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_AP_LOGOWIDTH, Language.MsgSeverity.Error,
                    this);
                return false;
            }

            if (ushort.TryParse(AirportLogoHeightControl.Text, out ushortValue))
            {
                _settings.airportLogoHeight = ushortValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_AP_LOGOHEIGHT, Language.MsgSeverity.Error,
                    this);
                return false;
            }

            // Any parseable double is accepted here, including zero and negative values.
            if (double.TryParse(FollowAIInitialDistanceControl.Text, out doubleValue))
            {
                _settings.followAiDistance = doubleValue;
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.FMC_ML_INVALID_FOLLOW_AI_DISTANCE,
                    Language.MsgSeverity.Error, this);
                return false;
            }

            if (ushort.TryParse(DepartureFlapsCtrl.Text, out ushortValue))
            {
                _settings.defaultFlapsHandle = ushortValue;
            }
            else
            {
                Language.Dialogue(
                    "The value for default departure flaps control must be between 0 and 6.",
                    Language.MsgSeverity.Error,
                    this);
                return false;
            }

            // The separation and warp decision fields are parsed only when
            // enforceApproachSeparation is already set in _settings. Otherwise their text is
            // ignored, even if it is invalid, and the previously stored values stay in place.
            if (_settings.enforceApproachSeparation)
            {
                // Both values must be strictly greater than 0.
                if (float.TryParse(MinimumSeparationControl.Text, out floatValue) && 0 < floatValue)
                {
                    _settings.minimumSeparation = floatValue;
                }
                else
                {
                    Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_SEPARATION,
                        Language.MsgSeverity.Error, this);
                    return false;
                }

                if (float.TryParse(WarpDecisionPointControl.Text, out floatValue) && 0 < floatValue)
                {
                    _settings.warpDecisionPoint = floatValue;
                }
                else
                {
                    Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_WARP_DECISION,
                        Language.MsgSeverity.Error, this);
                    return false;
                }
            }

            // The logo folder is read from _settings, not from a text box in this method. A null
            // or empty path passes. A non-empty path must name a directory that exists at the
            // moment of saving.
            if (_settings.userLogoPath != null && !_settings.userLogoPath.Equals("") &&
                !Directory.Exists(_settings.userLogoPath))
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_INVALID_LOGO_PATH, Language.MsgSeverity.Error,
                    this);
                return false;
            }

            // The key bindings are copied verbatim with no checks. They are reached only after
            // every numeric field has passed.
            _settings.fsPreviousKey = FSPreviousKeyControl.Text;
            _settings.fsNextKey = FSNextKeyControl.Text;
            _settings.fsArrivalsKey = FSArrivalsKeyControl.Text;
            _settings.fsDeparturesKey = FSDeparturesKeyControl.Text;
            _settings.stbObsZoomInKey = StbObsZoomInKeyCtrl.Text;
            _settings.stbObsZoomOutKey = StbObsZoomOutKeyCtrl.Text;
            _settings.stbObsToggleSideKey = StbObsToggleKeyCtrl.Text;

            // The UT2 deployment runs last, so it happens only when every other field is valid. If
            // it fails, _ut2Updated stays set and the next save tries again. If it succeeds, the
            // flag is cleared and _restartStb records that a restart is needed.
            if (_ut2Updated)
            {
                bool success = DeployUt2StbChanges();

                if (!success)
                {
                    return false;
                }

                _ut2Updated = false;
                _restartStb = true;
            }

            return true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Replaces rowTextFont only when the shared font helper returns a font, which means the
        /// user confirmed the dialogue.
        /// </summary>
        private void RowTextFontButton_Click(object sender, EventArgs e)
        {
            Font fontResult = FontButton_Click(RowTextFontControl, _settings.rowTextFont);
            if (fontResult != null)
            {
                _settings.rowTextFont = fontResult;
            }
        }

        /// <summary>
        /// Shared helper for the font buttons. It seeds the form's single font dialogue with
        /// currentFont. On OK it writes a readable description into fontControl, marks the settings
        /// as unsaved and returns the chosen font. On any other result it returns null and changes
        /// nothing, and the caller decides where the font is stored.
        /// </summary>
        private Font FontButton_Click(RichTextBox fontControl, Font currentFont)
        {
            aFontDialogue.Font = currentFont;

            DialogResult resultOK = aFontDialogue.ShowDialog(this);
            if (resultOK.Equals(DialogResult.OK))
            {
                fontControl.Text = FontToString(aFontDialogue.Font);
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
                return aFontDialogue.Font;
            }

            return null;
        }

        /// <summary>
        /// Builds the description as family name, size, then the optional style words. For example,
        /// a 12pt bold Arial font gives "Arial 12 Bold", and a bold italic font gives "Arial 12
        /// Bold Italic". GetName(0) asks for the family name in the neutral language. A null style
        /// string formats as nothing, so plain fonts get no trailing words. The size is formatted
        /// with the current culture.
        /// </summary>
        private string FontToString(Font aFont)
        {
            string boldStr = null;
            if (aFont.Bold)
            {
                boldStr = " Bold";
            }

            string italicStr = null;
            if (aFont.Italic)
            {
                italicStr = " Italic";
            }

            return String.Format("{0} {1}{2}{3}", aFont.FontFamily.GetName(0), aFont.Size, boldStr, italicStr);
        }

        /// <summary>
        /// While _supressEvents is set, changes to the check box are neither copied into _settings
        /// nor flagged as unsaved.
        /// </summary>
        private void ScrollBarsControl_CheckedChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.areScrollBarsEnabled = ScrollBarsControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // The unsaved flag is cleared only if the form opened with no unsaved values. If
            // changes were already pending when the form opened, the flag stays set after closing.
            if (!_unsavedValuesOnEntry && _settings.unSavedValues)
            {
                _settings.unSavedValues = false;
            }

            Close();
        }

        /// <summary>
        /// Writes the table as plain text, one row per line with values separated by commas. append
        /// is false, so the target file is overwritten and encoded as UTF-8. The default folder is
        /// NlsData; callers pass another folder when the file lives elsewhere.
        /// </summary>
        private void SaveTextData(string file, System.Data.DataTable dt,
            FileHelper.StbFamilyAppDataFolders folder = FileHelper.StbFamilyAppDataFolders.NlsData)
        {
            FileHelper fh = FileHelper.Instance;
            string databaseFile = fh.GetStbFamilyAppDataFilePath(file, folder, true);
            StreamWriter writer = new StreamWriter(databaseFile, false, Encoding.UTF8);

            // Select with no filter and no sort returns the table's current rows in table order,
            // so rows marked as deleted are not written.
            DataRow[] rows = dt.Select(null, null);
            foreach (DataRow row in rows)
            {
                StringBuilder line = new StringBuilder();
                foreach (DataColumn col in dt.Columns)
                {
                    var tmpColValue = row[col];

                    // Columns with the flight type or normalised state enum types are cast back to
                    // their enum before appending, so the enum value's name is written.
                    if (col.DataType == typeof(Aircraft.FLIGHT_TYPE))
                    {
                        line.Append((Aircraft.FLIGHT_TYPE)tmpColValue);
                    }
                    else if (col.DataType == typeof(NORMALISED_ARRIVAL_STATE))
                    {
                        line.Append((NORMALISED_ARRIVAL_STATE)tmpColValue);
                    }
                    else if (col.DataType == typeof(NORMALISED_DEPARTURE_STATE))
                    {
                        line.Append((NORMALISED_DEPARTURE_STATE)tmpColValue);
                    }
                    else
                    {
                        line.Append(tmpColValue);
                    }

                    // A comma follows every value, including the last one.
                    line.Append(',');
                }

                // The final character is dropped to remove the trailing comma, so values A, B and
                // C produce "A,B,C,", which is written as "A,B,C".
                writer.WriteLine(line.ToString(0, line.Length - 1));
            }

            writer.Close();
        }

        /// <summary>
        /// Nothing is written to disk unless validation passes. On failure the error dialogue has
        /// already been shown and the unsaved indicator stays visible.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("> SaveButton_Click");
            }

            if (ValidateAndStoreValues())
            {
                SaveSettings();
                SetUnSavedValuesVisibility(false);
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_SAVE_COMPLETE, Language.MsgSeverity.Info, this);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("< SaveButton_Click");
            }
        }

        /// <summary>
        /// Writes each table that has been loaded and skips the null ones. The callsign overrides
        /// are the exception: they are written only when their changed flag is set. The column
        /// heading and state file names come from getNLSFileName using the current language code.
        /// The settings text file is written last. This method does no validation itself, so
        /// callers are expected to run ValidateAndStoreValues first, as SaveButton_Click does.
        /// </summary>
        public void SaveSettings()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("> SaveSettings");
            }

            if (_aircraftDataTable != null)
            {
                // The aircraft file is read from the Data folder (Aircraft.LoadAircraftData), so it is written there.
                SaveTextData("Aircraft.txt", _aircraftDataTable, FileHelper.StbFamilyAppDataFolders.DATA);
            }

            if (_airlinesDataTable != null)
            {
                SaveTextData("Airlines.txt", _airlinesDataTable);
            }

            if (_callsignOverridesHasChanged)
            {
                SaveTextData("CallsignOverrides.txt", _callsignOverridesTable);
            }

            if (_headingsDataTable != null)
            {
                SaveTextData(Language.getNLSFileName("ColumnHeadings.txt", _settings.languageCode), _headingsDataTable);
            }

            if (_arrivalStatesDataTable != null)
            {
                SaveTextData(Language.getNLSFileName("ArrivalStates.txt", _settings.languageCode),
                    _arrivalStatesDataTable);
            }

            if (_departureStatesDataTable != null)
            {
                SaveTextData(Language.getNLSFileName("DepartureStates.txt", _settings.languageCode),
                    _departureStatesDataTable);
            }

            _settings.WriteToTextFile();
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("< SaveSettings");
            }
        }

        private void LoadButton_Click(object sender, EventArgs e)
        {
            // The settings are read into a temporary object so that _settings stays unchanged
            // until every table has been reloaded. If no settings file exists, the form is left
            // untouched.
            StbSettings tmpSettings = new StbSettings();
            if (tmpSettings.SettingsPathExists)
            {
                tmpSettings.ReadFromTextFile(this);

                // Each table is created only if it does not exist yet, then refilled from disk.
                // Its changed flag is set afterwards so the reloaded contents count as changed.
                if (_aircraftDataTable == null)
                {
                    CreateAircraftTable();
                }

                PELRENIX.Simulator.Objects.Aircraft.LoadAircraftData(_aircraftDataTable);
                _aircraftDataHasChanged = true;

                if (_airlinesDataTable == null)
                {
                    CreateAirlinesTable();
                }

                StbFileHelper.LoadAirlineData(_airlinesDataTable);
                _airlinesDataHasChanged = true;

                if (_callsignOverridesTable == null)
                {
                    CreateCallsignOverridesTable();
                }

                StbFileHelper.LoadCallsignOverridesData(_callsignOverridesTable);
                _callsignOverridesHasChanged = true;

                if (_headingsDataTable == null)
                {
                    CreateHeadersTable();
                }

                // This runs before _settings is replaced, so the headings and state texts are
                // loaded using the language code just read from the file, not the one that was
                // in effect before the load.
                StbFileHelper.LoadColumnHeadings(_headingsDataTable, tmpSettings.languageCode);
                _headingDataHasChanged = true;

                if (_arrivalStatesDataTable == null)
                {
                    CreateArrivalStatesTable();
                }

                StbFileHelper.LoadStateTranslations(_arrivalStatesDataTable, tmpSettings.languageCode,
                    Aircraft.FLIGHT_CONTEXT.ARRIVALS);
                _arrivalDataHasChanged = true;

                if (_departureStatesDataTable == null)
                {
                    CreateDepartureStatesTable();
                }

                StbFileHelper.LoadStateTranslations(_departureStatesDataTable, tmpSettings.languageCode,
                    Aircraft.FLIGHT_CONTEXT.DEPARTURES);
                _departureDataHasChanged = true;

                // The swap happens after the table loads because they read tmpSettings.
                // ApplySettingsToForm and ApplyNLSToForm come after it so they show the loaded
                // values and language.
                _settings = tmpSettings;

                ApplySettingsToForm();
                ApplyNLSToForm();

                // After a load, a reconnect is marked as mandatory.
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);

                // The form now matches what is on disk, so the unsaved flag and indicator are
                // cleared.
                _settings.unSavedValues = false;
                SetUnSavedValuesVisibility(false);

                Language.Dialogue(Language.STRING_KEYS.SETTINGS_LOAD_COMPLETE, Language.MsgSeverity.Info,
                    this);
            }
            else
            {
                Language.Dialogue(Language.STRING_KEYS.SETTINGS_NONE_FOUND, Language.MsgSeverity.Error, this);
            }
        }

        /// <summary>
        /// Reset status varibales when settings form opened
        /// </summary>
        public void ResetStateVariables()
        {
            // Clears _changesCommitted and sets the reconnect state back to no action.
            _changesCommitted = false;
            SetFSReconnectState(TB_ACTION_REQUIRED.NO_ACTION);
        }



        private void AlwaysOnTopControl_CheckedChanged(object sender, EventArgs e)
        {
            // Follows the same pattern as the scroll bar handler: while _supressEvents is set the
            // change is ignored, and otherwise it is stored and flagged as unsaved.
            if (!_supressEvents)
            {
                _settings.alwaysOnTopValue = AlwaysOnTopControl.Checked;
                _settings.unSavedValues = true;
                SetUnSavedValuesVisibility(true);
            }
        }

        #endregion

        /// <summary>
        /// Apply NLS text for presentation tab
        /// </summary>
        public void ApplyNlsToPresentationTab()
        {
            // Paired controls, such as a label and its "1" twin, take their text from the same NLS
            // key.
            RowTextControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TEXTCOLOUR);
            RowTextControlLabel1.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TEXTCOLOUR);
            ControlsBackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_CONTROLSCOLOUR);
            ColumnHeadingTextControlLabel.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_HEADINGTEXTCOLOUR);
            ColumnHeadingTextControlLabel1.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_HEADINGTEXTCOLOUR);
            BoardHeadingTextControlLabel.Text =
                Language.GetNLSText(Language.STRING_KEYS.SETTINGS_BOARDHEADINGTEXTCOLOUR);
            BoardHeadingTextControlLabel1.Text =
                Language.GetNLSText(Language.STRING_KEYS.SETTINGS_BOARDHEADINGTEXTCOLOUR);
            BoardBackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_DISPLAYBACKCOLOUR);
            ControlsBackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_CONTROLSCOLOUR);
            Row1BackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_ROW1COLOUR);
            Row2BackColourLabel.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_ROW2COLOUR);
            BoardHeadingFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_FONT);
            ColumnHeadingFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_FONT);
            RowTextFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_FONT);
            RadioAndIndicatorsFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_FONT);
            FSDateFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_FONT);
            AirportFontButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_FONT);
            BoardHeadingColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_COLOUR);
            ColumnHeadingColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_COLOUR);
            RowTextColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_COLOUR);
            Row1BackColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_COLOUR);
            Row2BackColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_COLOUR);
            BoardBackColorButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_COLOUR);
            ControlsBackColourButton.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_COLOUR);

            // SetToolTip replaces any earlier text for a control, so calling this method again
            // after a language change refreshes the tooltips in place. A colour sample and its
            // label share one tip key.
            _settingsTips.SetToolTip(AlternateColourGroup, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_21));
            _settingsTips.SetToolTip(CAC_Off, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_22));
            _settingsTips.SetToolTip(CAC_Remark, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_23));
            _settingsTips.SetToolTip(CAC_Schedule, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_24));
            _settingsTips.SetToolTip(CAC_Code, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_25));
            _settingsTips.SetToolTip(CAC_Airport, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_26));
            _settingsTips.SetToolTip(CAC_Colour, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_27));
            _settingsTips.SetToolTip(CAC_ColourButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_27));
            _settingsTips.SetToolTip(CC_Group, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_28));
            _settingsTips.SetToolTip(CC_EnableControl, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_29));
            _settingsTips.SetToolTip(CC_BoardingLabel, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_30));
            _settingsTips.SetToolTip(CC_BoardingSample, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_30));
            _settingsTips.SetToolTip(CC_BoardingTextButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_31));
            _settingsTips.SetToolTip(CC_BoardingFillButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_32));
            _settingsTips.SetToolTip(CC_BoardingTFill, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_33));
            _settingsTips.SetToolTip(CC_DepartedLabel, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_34));
            _settingsTips.SetToolTip(CC_DepartedSample, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_34));
            _settingsTips.SetToolTip(CC_DepartedTextButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_35));
            _settingsTips.SetToolTip(CC_DepartedFillButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_36));
            _settingsTips.SetToolTip(CC_DepartedTFill, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_37));
            _settingsTips.SetToolTip(CC_ArrivedLabel, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_38));
            _settingsTips.SetToolTip(CC_ArrivedSample, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_38));
            _settingsTips.SetToolTip(CC_ArrivedTextButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_39));
            _settingsTips.SetToolTip(CC_ArrivedFillButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_40));
            _settingsTips.SetToolTip(CC_ArrivedTFill, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_41));
            _settingsTips.SetToolTip(CC_DelayedLabel, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_42));
            _settingsTips.SetToolTip(CC_DelayedSample, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_42));
            _settingsTips.SetToolTip(CC_DelayedTextButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_43));
            _settingsTips.SetToolTip(CC_DelayedFillButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_44));
            _settingsTips.SetToolTip(CC_DelayedTFill, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_45));
            _settingsTips.SetToolTip(CC_CancelledLabel, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_46));
            _settingsTips.SetToolTip(CC_CancelledSample, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_46));
            _settingsTips.SetToolTip(CC_CancelledTextButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_46));
            _settingsTips.SetToolTip(CC_CancelledFillButton, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_48));
            _settingsTips.SetToolTip(CC_CancelledTFill, Language.GetNLSText(Language.STRING_KEYS.SETTINGS_TIP_49));
        }

        /// <summary>
        /// Apply NLS text for deployment tab
        /// </summary>
        public void ApplyNlsToDeploymentTab()
        {
            // Only the tab caption is translated here.
            DeploymentTab.Text = Language.GetNLSText(Language.STRING_KEYS.SETTINGS_EXPORT_TAB);
        }
    }
        #endregion

}
