/*
 * Loads comma-separated UTF-8 text files into caller-supplied in-memory collections: column
 * headings, arrival and departure state translations, airline configuration and callsign
 * overrides. Each convenience overload first looks for the file in the NLS application data folder
 * through FileHelper and otherwise falls back to a relative default path, then hands the path to a
 * path-based loader. Each loader checks the file size, picks its storage branch from the runtime
 * type of the target object, then reads line by line. Blank lines and lines starting with '#' are
 * skipped, and an optional dialogue reports how many lines were stored out of how many were read.
 * The class holds only constants, so no state is shared between calls.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Airline;
using CONFIGURATION_DATA = PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA;
using static PELRENIX.Simulator.Objects.Flights;

namespace PELRENIX.STB.Client
{
    #region FOLDERS STATIC CLASS

    /// <summary>
    /// Constants and static loaders only; every method takes the collection to fill as a plain
    /// object and inspects its runtime type.
    /// </summary>
    public sealed class StbFileHelper
    {
        public const string COLUMN_HEADINGS_FILE = "ColumnHeadings.txt";
        /// <summary>
        /// Relative default paths resolve against the process's current directory, because
        /// File.Exists and FileInfo are given them unchanged.
        /// </summary>
        public const string COLUMN_HEADINGS_DEFAULT_PATH = "Data/NLS/ColumnHeadings.txt";

        public const string ARRIVAL_TRANSLATIONS_FILE = "ArrivalStates.txt";
        public const string DEPARTURE_TRANSLATIONS_FILE = "DepartureStates.txt";
        public const string ARRIVAL_TRANSLATIONS_DEFAULT_PATH = "Data//NLS//ArrivalStates.txt";
        public const string DEPARTURE_TRANSLATIONS_DEFAULT_PATH = "Data//NLS//DepartureStates.txt";

        public const string AIRLINE_FILE = "Airlines.txt";
        public const string AIRLINE_DEFAULT_PATH = "Data/Airlines.txt";
        public const string CLIENT_SETTINGS_FILE = "settings.txt";

        public const string CALLSIGN_OVERRIDES_FILE = "CallsignOverrides.txt";
        public const string CALLSIGN_OVERRIDES_DEFAULT_PATH = "Data/CallsignOverrides.txt";

        /// <summary>
        /// Column indexes used when writing translation rows into a DataTable; column 2, the
        /// display text, has no name here.
        /// </summary>
        private enum STRING_CACHE_COLUMNS : int
        {
            KEY = 0,
            VALUE = 1,
        }

        #region public static void LoadColumnHeadings(object dataCollection, string languageCode)

        /// <summary>
        /// The language code goes through Language.getNLSFileName for both the application data
        /// file name and the fallback path, and the target is cleared before loading.
        /// </summary>
        public static void LoadColumnHeadings(object dataCollection, string languageCode)
        {
            FileHelper FH = PELRENIX.STB.Utilities.FileHelper.Instance;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadColumnHeadings: FileHelper Instance " + FH.ToString());
            string filename = Language.getNLSFileName(COLUMN_HEADINGS_FILE, languageCode);
            string path = FH.GetStbFamilyAppDataFilePath(filename, FileHelper.StbFamilyAppDataFolders.NlsData, false);
            // Falls back to the relative default only when the application data copy does not
            // exist; the fallback itself is not checked, so a missing default surfaces as an
            // exception from FileInfo.Length in the loader.
            if (!File.Exists(path))
                path = Language.getNLSFileName(COLUMN_HEADINGS_DEFAULT_PATH, languageCode);
            LoadStringCollection(dataCollection, path, false, true);
        }

        #endregion

        #region public static void LoadAirlineData(object airlineDatabase) 

        /// <summary>
        /// Airline data is not language specific, so the fixed file name and fixed default path are
        /// used without a language code.
        /// </summary>
        public static void LoadAirlineData(object airlineDatabase)
        {
            FileHelper FH = PELRENIX.STB.Utilities.FileHelper.Instance;
            string path = FH.GetStbFamilyAppDataFilePath(AIRLINE_FILE, FileHelper.StbFamilyAppDataFolders.NlsData, false);
            if (!File.Exists(path))
                path = AIRLINE_DEFAULT_PATH;
            LoadAirlineData(airlineDatabase, path, false);
        }

        #endregion

        #region public static void LoadStringCollection(object anObject, string path, bool confirmationMessage, bool clearObject)

        /// <summary>
        /// Reads "key,value" lines into a Hashtable, a Dictionary&lt;string,string&gt; or a
        /// DataTable; for any other object type, lines are read and counted but nothing is stored.
        /// </summary>
        public static void LoadStringCollection(object anObject, string path, bool confirmationMessage, bool clearObject)
        {
            FileInfo info = new FileInfo(path);
            // The file must exist, because FileInfo.Length throws FileNotFoundException for a
            // missing file; an empty file shows an error dialogue and leaves the target untouched,
            // even when clearObject is true.
            if (info.Length == 0)
            {
                Language.Dialogue(Language.STRING_KEYS.NO_CONTENTS_IN_FILE, new String[] { path }, Language.MsgSeverity.Error, null);
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadStringCollection: Reading string data from {0}", path);
            
            Hashtable h = null;
            DataTable t = null;
			Dictionary<string, string> d = null;
            // Clearing happens once, before reading, so with clearObject true the target ends up
            // holding only this file's entries.
            if (anObject is Hashtable)
            {
                h = (Hashtable)anObject;
                if (clearObject) h.Clear();
            }
            else if (anObject is Dictionary<string, string>)
            {
                d = (Dictionary<string, string>)anObject;
                if (clearObject) d.Clear();
            }
            else if (anObject is DataTable)
            {
                t = (DataTable)anObject;
                if (clearObject) t.Rows.Clear();
            }
            StreamReader r = new StreamReader(path, System.Text.Encoding.UTF8);
            string input = null;
            ushort inputLines = 0, loadedLines = 0;
            while ((input = r.ReadLine()) != null)
            {
                input = input.Trim();
                // The whole line is trimmed first, so indented '#' lines also count as comments.
                if (!input.Equals("") && !(input[0] == '#'))
                {
                    inputLines++;
                    // Only a line with at least one comma is stored; a line without a comma is
                    // still counted in inputLines, which makes the confirmation counts differ.
                    string[] key_value_pair = input.Split(new char[] { ',' });
                    if (key_value_pair.Length > 1)
                    {
                        if (anObject is Hashtable)
                        {
                            // When merging into existing contents, the file's value replaces the
                            // old entry. The key is not trimmed but the value is, so "Gate , Porte
                            // " stores the key "Gate " with the value "Porte"; any fields after
                            // the second are ignored.
                            if (!clearObject && h.Contains(key_value_pair[0]))
                                h.Remove(key_value_pair[0]);
                            h.Add(key_value_pair[0], key_value_pair[1].Trim());
                            loadedLines++;
                        }
                        else if (anObject is Dictionary<string, string>)
                        {
                            if (!clearObject && d.ContainsKey(key_value_pair[0]))
                                d.Remove(key_value_pair[0]);
                            d.Add(key_value_pair[0], key_value_pair[1].Trim());
                            loadedLines++;
                        }
                        else if (anObject is DataTable)
                        {
                            if (!clearObject)
                            {
                                // Rows.Find needs the DataTable to have a primary key; the old row
                                // with the same key is deleted so that the new row can take its
                                // place.
                                DataRow oldRow = t.Rows.Find(key_value_pair[0]);
                                if (oldRow != null)
                                    oldRow.Delete();
                            }
                            // The whole split array becomes the row's values, so every field fills
                            // a column in order and the value is not trimmed here. A line with
                            // more fields than the table has columns makes Rows.Add throw.
                            t.Rows.Add(key_value_pair);
                            loadedLines++;
                        }
                    }
                }
            }
            r.Close();
            // loadedLines counts only stored lines and inputLines counts all non-comment lines, so
            // the dialogue reads, for example, "8 of 10" when two lines had no comma.
            if (confirmationMessage)
            {
                string[] args = { loadedLines.ToString(), inputLines.ToString() };
                Language.Dialogue(Language.STRING_KEYS.MERGED_COUNT_FROM_TOTAL, args, Language.MsgSeverity.Info, null);
            }
        }

        #endregion

        #region public static void LoadStateTranslations(object dataCollection, string languageCode, FLIGHT_CONTEXT context)

        /// <summary>
        /// Picks the arrival or departure file by context; any other context value loads nothing.
        /// Both branches clear a DataTable target and show no confirmation.
        /// </summary>
        public static void LoadStateTranslations(object dataCollection, string languageCode, FLIGHT_CONTEXT context)
        {
            string path;
            FileHelper FH = PELRENIX.STB.Utilities.FileHelper.Instance;
            if (context.Equals(FLIGHT_CONTEXT.ARRIVALS))
            {
                string filename = Language.getNLSFileName(ARRIVAL_TRANSLATIONS_FILE, languageCode);
                path = FH.GetStbFamilyAppDataFilePath(filename, FileHelper.StbFamilyAppDataFolders.NlsData, false);
                if (!File.Exists(path))
                    path = Language.getNLSFileName(ARRIVAL_TRANSLATIONS_DEFAULT_PATH, languageCode);
                LoadStateTranslations(dataCollection, path, FLIGHT_CONTEXT.ARRIVALS, false, true);
            }
            else if (context.Equals(FLIGHT_CONTEXT.DEPARTURES))
            {
                string filename = Language.getNLSFileName(DEPARTURE_TRANSLATIONS_FILE, languageCode);
                path = FH.GetStbFamilyAppDataFilePath(filename, FileHelper.StbFamilyAppDataFolders.NlsData, false);
                if (!File.Exists(path))
                    path = Language.getNLSFileName(DEPARTURE_TRANSLATIONS_DEFAULT_PATH, languageCode);
                LoadStateTranslations(dataCollection, path, FLIGHT_CONTEXT.DEPARTURES, false, true);
            }
        }

        #endregion

        #region public static void LoadStateTranslations(object anObject, string path, FLIGHT_CONTEXT context, bool confirmationMessage, bool clearObject)

        /// <summary>
        /// Each line is "flight type,state,text" and the state is parsed against the arrival or
        /// departure state enum depending on context; every context other than DEPARTURES is read
        /// as arrivals.
        /// </summary>
        public static void LoadStateTranslations(object anObject, string path, FLIGHT_CONTEXT context, bool confirmationMessage, bool clearObject)
        {
            FileInfo info = new FileInfo(path);
            if (info.Length == 0)
            {
                Language.Dialogue(Language.STRING_KEYS.NO_CONTENTS_IN_FILE, new String[] { path }, Language.MsgSeverity.Warning, null);
                return;
            }

            DataTable dataTable = null;
            // A string[,,] target is indexed [context, flight type, state] and is never cleared;
            // each line overwrites one cell, and cells the file does not mention keep their
            // earlier text.
            string[,,] stringArray = null;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadStateTranslations: Reading context {0} from {1} into object {2}.", context, path, anObject);
            if (anObject is DataTable)
            {
                dataTable = (DataTable)anObject;
                if (clearObject) dataTable.Rows.Clear();
            }
            else if (anObject is string[,,])
                stringArray = (string[,,])anObject;
            StreamReader r = new StreamReader(path, System.Text.Encoding.UTF8);
            string input = null;
            ushort inputLines = 0, loadedLines = 0;
            while ((input = r.ReadLine()) != null)
            {
                input = input.Trim();
                if (!input.Equals("") && !(input[0] == '#'))
                {
                    inputLines++;
                    // Both counters are incremented before parsing, and nothing below catches
                    // parse errors, so they are always equal when the confirmation dialogue is
                    // shown.
                    loadedLines++;
                    string[] key_value_pair = input.Split(new char[] { ',' });
                    // Enum.Parse ignores case but throws ArgumentException for an unknown name,
                    // and a line with fewer than three fields throws on indexing. Either one
                    // aborts the whole load, because there is no try block here.
                    FLIGHT_TYPE fType = (FLIGHT_TYPE)Enum.Parse(typeof(FLIGHT_TYPE), key_value_pair[0], true);
                    if (context.Equals(FLIGHT_CONTEXT.DEPARTURES))
                    {
                        NORMALISED_DEPARTURE_STATE dState = (NORMALISED_DEPARTURE_STATE)Enum.Parse(typeof(NORMALISED_DEPARTURE_STATE), key_value_pair[1], true);
                        // The array's dimensions must cover the enum values used as indexes. Text
                        // containing a comma is cut at the first comma, and only the third field
                        // is kept.
                        if (anObject is string[,,])
                            stringArray[Convert.ToInt16(FLIGHT_CONTEXT.DEPARTURES), (int)fType, (int)dState] = key_value_pair[2];
                        else if (anObject is DataTable)
                        {
                            DataRow newRow = dataTable.NewRow();
                            // Rows are only appended, never matched against existing ones, so
                            // loading without clearing can add a second row for the same flight
                            // type and state.
                            newRow[(int)STRING_CACHE_COLUMNS.KEY] = fType;
                            newRow[(int)STRING_CACHE_COLUMNS.VALUE] = dState;
                            newRow[2] = key_value_pair[2];
                            dataTable.Rows.Add(newRow);
                        }
                    }
                    else
                    {
                        NORMALISED_ARRIVAL_STATE aState = (NORMALISED_ARRIVAL_STATE)Enum.Parse(typeof(NORMALISED_ARRIVAL_STATE), key_value_pair[1], true);
                        if (anObject is string[,,])
                            stringArray[Convert.ToInt16(FLIGHT_CONTEXT.ARRIVALS), (int)fType, (int)aState] = key_value_pair[2];
                        else if (anObject is DataTable)
                        {
                            DataRow newRow = dataTable.NewRow();
                            newRow[(int)STRING_CACHE_COLUMNS.KEY] = fType;
                            newRow[(int)STRING_CACHE_COLUMNS.VALUE] = aState;
                            newRow[2] = key_value_pair[2];
                            dataTable.Rows.Add(newRow);
                        }
                    }
                }
            }
            r.Close();
            if (confirmationMessage)
            {
                string[] args = { loadedLines.ToString(), inputLines.ToString() };
                Language.Dialogue(Language.STRING_KEYS.MERGED_COUNT_FROM_TOTAL, args, Language.MsgSeverity.Info, null);
            }
        }

        #endregion

        #region public static void LoadAirlineData(object airlineDatabase, string path, bool confirmationMessage)

        /// <summary>
        /// Each line is "key,field1,field2,field3,flight type". The target is always cleared first,
        /// whatever the caller wants, so this is a full replace and never a merge.
        /// </summary>
        public static void LoadAirlineData(object airlineDatabase, string path, bool confirmationMessage)
        {
            FileInfo info = new FileInfo(path);
            if (info.Length == 0)
            {
                Language.Dialogue(Language.STRING_KEYS.NO_CONTENTS_IN_FILE, new String[] { path }, Language.MsgSeverity.Warning, null);
                return;
            }
            
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Reading airline data from {0}", path);
            DataTable t = null;
            Dictionary<string, CONFIGURATION_DATA> d = null;
            if (airlineDatabase is DataTable)
            {
                t = (DataTable)airlineDatabase;
                t.Clear();
            }
            else if (airlineDatabase is Dictionary<string, CONFIGURATION_DATA>)
            {
                d = (Dictionary<string, CONFIGURATION_DATA>)airlineDatabase;
                d.Clear();
            }
            StreamReader r = new StreamReader(path, System.Text.Encoding.UTF8);
            string input = null;
            ushort inputLines = 0, loadedLines = 0;
            while ((input = r.ReadLine()) != null)
            {
                input = input.Trim();
                if (!input.Equals("") && !(input[0] == '#'))
                {
                    inputLines++;
                    string[] data_elements = input.Split(new char[] { ',' });
                    try
                    {
                        // An unknown flight type name throws ArgumentException; the catch below
                        // reports the line's fields in a warning dialogue and skips only that
                        // line. A line with fewer than five fields is not caught here.
                        FLIGHT_TYPE FType = (FLIGHT_TYPE)Enum.Parse(typeof(FLIGHT_TYPE), data_elements[4], true);
                        if (airlineDatabase is DataTable)
                        {
                            data_elements[4] = FType.GetHashCode().ToString();
                            DataRow row = t.NewRow();
                            row[0] = data_elements[0];
                            row[1] = data_elements[1];
                            row[2] = data_elements[2];
                            row[3] = data_elements[3];
                            // The parsed enum value is stored in column 4, and the text fields are
                            // stored unchanged in columns 0 to 3.
                            row[4] = FType;
                            try
                            {
                                t.Rows.Add(row);
                                loadedLines++;
                            }
                            catch (ConstraintException e)
                            {
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadAirlineData, input:{0}, exception:{1}", input, e);
                            }
                        }
                        else if (airlineDatabase is Dictionary<string, CONFIGURATION_DATA>)
                        {   // If the key is not already there, let's add a new key/configdata pair ....
                            // This branch also keeps the first occurrence of a key, matching the
                            // DataTable behaviour, so a later duplicate line is read but not
                            // counted as loaded.
                            if (!d.ContainsKey(data_elements[0]))
                            {
                                d.Add(data_elements[0], new CONFIGURATION_DATA(data_elements[1], data_elements[2], data_elements[3], FType));
                                loadedLines++;
                            } // ... otherwise ignore this input
                        }
                    }
                    catch (ArgumentException)
                    {
                        Language.Dialogue(Language.STRING_KEYS.BAD_FLIGHT_DESC, data_elements, Language.MsgSeverity.Warning, null);
                    }
                }
            }
            r.Close();
            if (confirmationMessage)
            {
                string[] args = { loadedLines.ToString(), inputLines.ToString() };
                Language.Dialogue(Language.STRING_KEYS.MERGED_COUNT_FROM_TOTAL, args, Language.MsgSeverity.Info, null);
            }
        }

        #endregion

        #region public static void LoadCallsignOverridesData(object callsignOverridesData) 

        /// <summary>
        /// Callsign overrides use the plain key/value loader with clearing on and no confirmation,
        /// looked up in the same NLS data folder without a language code.
        /// </summary>
        public static void LoadCallsignOverridesData(object callsignOverridesData)
        {
            FileHelper FH = PELRENIX.STB.Utilities.FileHelper.Instance;
            string path = FH.GetStbFamilyAppDataFilePath(CALLSIGN_OVERRIDES_FILE, FileHelper.StbFamilyAppDataFolders.NlsData, false);
            if (!File.Exists(path))
                path = CALLSIGN_OVERRIDES_DEFAULT_PATH;
            LoadStringCollection(callsignOverridesData, path, false, true);
        }

        #endregion
    }

    #endregion
}
