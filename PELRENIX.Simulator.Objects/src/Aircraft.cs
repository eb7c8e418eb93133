/*
 * Defines the aircraft data shapes shared with the simulator and holds a name-keyed table of
 * per-aircraft settings. Fixed, packed structs give the byte layout of data blocks that are
 * marshalled field by field, and string constants name the flight states. LoadAircraftData reads a
 * comma-separated file into either a DataTable for editing or the dictionary inside
 * ConfigurationDatabase. ConfigurationDatabase then answers lookups of cruise altitude, departure
 * flaps and display name, and falling back to defaults when a record or value is absent. Reload
 * and Populate copy the same five columns between that dictionary and a DataTable.
 */
#region Using directives

using PELRENIX.STB.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using static PELRENIX.STB.Messages.Language;
using static PELRENIX.STB.Messages.TraceLogEx;
using static PELRENIX.STB.Utilities.FileHelper;

#endregion

namespace PELRENIX.Simulator.Objects {
    public static class Aircraft {
        /// <summary>
        /// Flight-state labels. Most are lower case, but PREDICTED_STATE is capitalised, so ordinal
        /// comparisons against it must match that case. TAKEOFF_PREFIX "take" is the common start
        /// of both TAKE_OFF_1_STATE and TAKE_OFF_2_STATE.
        /// </summary>
        public const string PREFLIGHT_STATE = "preflight support";
        public const string POSTFLIGHT_STATE = "postflight support";
        public const string FLIGHT_PLAN_STATE = "flt plan";
        public const string CLEARANCE_STATE = "clearance";
        public const string START_UP_STATE = "startup";
        public const string PUSH_BACK_1_STATE = "push back 1";
        public const string PUSH_BACK_2_STATE = "push back 2";
        public const string PRE_TAXI_OUT_STATE = "pre taxi out";
        public const string TAXI_OUT_STATE = "taxi out";
        public const string TAKE_OFF_1_STATE = "takeoff 1";
        public const string TAKE_OFF_2_STATE = "takeoff 2";
        public const string ENROUTE_STATE = "enroute";
        public const string PATTERN_STATE = "pattern";
        public const string LANDING_STATE = "landing";
        public const string GO_AROUND_STATE = "go around";
        public const string ROLL_OUT_STATE = "rollout";
        public const string TAXI_IN_STATE = "taxi in";
        public const string SHUTDOWN_STATE = "shutdown";
        public const string SLEEP_STATE = "sleep";
        public const string NO_DATA_STATE = "no data";
        public const string TAKEOFF_PREFIX = "take";
        public const string UNKNOWN_STATE = "unknown";
        public const string SLEW_STATE = "slew";
        public const string INIT_STATE = "init";
        public const string DEPARTURE_SLEEP = "departure sleep";
        public const string ARRIVAL_SLEEP = "arrival sleep";
        public const string PREDICTED_STATE = "Scheduled";

        /// <summary>
        /// Joins make and model with one space, so ("Cessna", "172") gives "Cessna 172".
        /// string.Format renders a null argument as empty, so a null model gives "Cessna " with a
        /// trailing space. This is the type text that SCHEDULE_AIRCRAFT_DATA stores.
        /// </summary>
        public static string FormatType(string aircraftMake, string aircraftModel) {
            return string.Format("{0} {1}", aircraftMake, aircraftModel);
        }


        /// <summary>
        /// Sequential layout with Pack = 1 puts the fields in declaration order with no padding.
        /// Reordering fields or changing a type shifts every later byte, and marshalled data would
        /// then be read into the wrong fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SIMOBJECT_SITUATION_FOR_OBSERVER {
            public double latitude;
            public double longitude;
            public double airspeed;
            public double verticalSpeed;
            public double lateralSpeed;
            public double altitude;
            public double altAboveGround;
            public double heading;
            public double modelRadius;
            /// <summary>
            /// ByValTStr stores state as an inline 32-character buffer instead of a pointer, so it
            /// takes a fixed width in the layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string state;

            /// <summary>
            /// Builds a diagnostic line of the numeric fields only; state is left out.
            /// </summary>
            public override string ToString() {
                StringBuilder builder = new StringBuilder();

                builder.Append("latitude:");
                builder.Append(this.latitude);
                builder.Append(", longitude");
                builder.Append(this.longitude);
                builder.Append(", airspeed:");
                builder.Append(this.airspeed);
                builder.Append(", verticalSpeed:");
                builder.Append(this.verticalSpeed);
                builder.Append(", lateralSpeed:");
                builder.Append(this.lateralSpeed);
                builder.Append(", altitude:");
                builder.Append(this.altitude);
                builder.Append(", altAboveGround:");
                builder.Append(this.altAboveGround);
                builder.Append(", heading:");
                builder.Append(this.heading);
                builder.Append(", modelRadius:");
                builder.Append(this.modelRadius);

                return builder.ToString();
            }
        }

        /// <summary>
        /// Same packed rule as above. Each ByValTStr SizeConst is part of the byte layout, so
        /// changing 8 to 16 moves every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AI_FIXED_DATA_GROUP {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string departureIcao;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string arrivalIcao;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string fsState;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string parking;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string atcAirlineName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string flightNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string runway;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftMake;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftModel;
            public uint daySecondsL;
            public int weekDayL;
            public long absoluteTime;
            public int estArrival;
            public int estDeparture;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string atcID;
            public int daySecondsZ;
            public int weekDayZ;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string aircraftTitle;
            public uint isSlewActive;
            public uint onGround;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string atIcao;
            public int timeZone;

            /// <summary>
            /// The estimate fields are shown as offsets from now and as those offsets added to
            /// daySecondsZ. For example, estDeparture 600 with daySecondsZ 36000 prints "600
            /// seconds from now, 36600Z day seconds". The sum is not wrapped at a day boundary, so
            /// 86000 + 1000 prints 87000.
            /// </summary>
            public override string ToString() {
                StringBuilder builder = new StringBuilder();

                builder.Append("AtcId:");
                builder.Append(this.atcID);
                builder.Append(", ");
                builder.Append("Callsign:");
                builder.Append(this.atcAirlineName);
                builder.Append(", ");
                builder.Append("From:");
                builder.Append(this.departureIcao);
                builder.Append(", ");
                builder.Append("To:");
                builder.Append(this.arrivalIcao);
                builder.Append(", ");
                builder.Append("FsState:");
                builder.Append(this.fsState);
                builder.Append(", ");
                builder.Append("OnGround:");
                builder.Append(this.onGround);
                builder.Append(", ");
                builder.Append("estDeparture @ (");
                builder.Append(this.estDeparture);
                builder.Append(" seconds from now, ");
                builder.Append(this.estDeparture + this.daySecondsZ);
                builder.Append("Z day seconds)");
                builder.Append(", ");
                builder.Append("estArrival @ (");
                builder.Append(this.estArrival);
                builder.Append(" seconds from now, ");
                builder.Append(this.estArrival + this.daySecondsZ);
                builder.Append("Z day seconds)");
                builder.Append(", ");
                builder.Append("NowDayOfWeekZ: ");
                builder.Append(this.weekDayZ);

                return builder.ToString();
            }
        }

        /// <summary>
        /// Read-only settings record, filled through the constructor only. A default instance has a
        /// null name and zeros, which is what a failed TryGetValue returns.
        /// </summary>
        public struct CONFIGURATION_DATA {
            private string _name;
            private ushort _departureFlaps;
            private ushort _cruiseAltitude;
            private ushort _cruiseSpeed;

            public CONFIGURATION_DATA(string name, ushort departureFlaps, ushort cruiseAltitide, ushort cruiseSpeed) {
                this._name = name;
                this._departureFlaps = departureFlaps;
                this._cruiseAltitude = cruiseAltitide;
                this._cruiseSpeed = cruiseSpeed;
            }

            public string name {
                get { return _name; }
            }

            public ushort departureFlaps {
                get { return _departureFlaps; }
            }

            public ushort cruiseAltitude {
                get { return _cruiseAltitude; }
            }

            public ushort cruiseSpeed {
                get { return _cruiseSpeed; }
            }
        }
        /// <summary>
        /// Dictionary keyed by the aircraft name as used in the file's first column. The
        /// constructor fills it at once from the aircraft file through LoadAircraftData, so an
        /// instance is usable right after construction.
        /// </summary>
        public class ConfigurationDatabase {
            private Dictionary<string, Aircraft.CONFIGURATION_DATA> _aircraftDatabase = new Dictionary<string, Aircraft.CONFIGURATION_DATA>();
            public ConfigurationDatabase() {
                Aircraft.LoadAircraftData(_aircraftDatabase);
            }
            /// <summary>
            /// Returns false with a default record when the name is absent. Dictionary.TryGetValue
            /// throws ArgumentNullException on a null name; this method does not check for null,
            /// unlike OverrideName.
            /// </summary>
            public bool Get(string fsAircraftName, out Aircraft.CONFIGURATION_DATA theAircraft) {
                return _aircraftDatabase.TryGetValue(fsAircraftName, out theAircraft);
            }
            /// <summary>
            /// Maps a name to its configured replacement and otherwise returns the input unchanged.
            /// A null name is checked first and returned as null.
            /// </summary>
            public string OverrideName(string name) {
                string result = name;
                Aircraft.CONFIGURATION_DATA cfg;
                if (name != null && _aircraftDatabase.TryGetValue(name, out cfg))
                    result = cfg.name;
                return result;
            }

            /// <summary>
            /// Starts from DEFAULT_CRUISE_ALTITUDE (10000). Null or empty names and unknown names
            /// keep that value. A stored altitude of 0, which is what a blank field in the file
            /// loads as, also keeps 10000, so a record "X,Y,,,250" yields 10000 while
            /// "X,Y,,35000,250" yields 35000.
            /// </summary>
            public ushort GetCruiseAltitude(string fsAircraftName) {
                ushort cruiseAltitude = Aircraft.DEFAULT_CRUISE_ALTITUDE;
                if (string.IsNullOrEmpty(fsAircraftName)) {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("GetCruiseAltitude() fsAircraftName is null or empty, defaulting to {1}", fsAircraftName, Aircraft.DEFAULT_CRUISE_ALTITUDE);
                    return cruiseAltitude;
                }

                Aircraft.CONFIGURATION_DATA cfg;
                if (_aircraftDatabase.TryGetValue(fsAircraftName, out cfg)) {
                    if (cfg.cruiseAltitude > 0)
                        cruiseAltitude = cfg.cruiseAltitude;
                } else {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("GetCruiseAltitude(). Aircraft database record not found for {0}, defaulting to {1}", fsAircraftName, Aircraft.DEFAULT_CRUISE_ALTITUDE);
                }
                return cruiseAltitude;
            }

            /// <summary>
            /// Unlike GetCruiseAltitude, a found record's flaps value is used even when it is 0. So
            /// a blank flaps field in the file returns 0, not defaultPosition. defaultPosition is
            /// returned only for a null or empty name or an unknown name.
            /// </summary>
            public uint CalculateFlapsPosition(string fsAircraftName, uint defaultPosition) {
                if (string.IsNullOrEmpty(fsAircraftName))
                    return defaultPosition;

                uint flapsPosition = defaultPosition;
                Aircraft.CONFIGURATION_DATA cfg;
                if (_aircraftDatabase.TryGetValue(fsAircraftName, out cfg)) {
                    flapsPosition = cfg.departureFlaps;
                }
                return flapsPosition;
            }

            /// <summary>
            /// Replaces the whole dictionary from the table. Column 0 is the key, column 1 the
            /// name, and columns 2 to 4 are unboxed as ushort, so those cells must hold ushort
            /// values or the cast throws InvalidCastException. A repeated key makes Dictionary.Add
            /// throw partway through, and the rows already added stay in the cleared dictionary.
            /// </summary>
            public void ReloadConfigurationDatabase(DataTable aircraftDataTable) {
                this._aircraftDatabase.Clear();
                DataRow[] rows = aircraftDataTable.Select();
                foreach (DataRow row in rows) {
                    Aircraft.CONFIGURATION_DATA data = new Aircraft.CONFIGURATION_DATA((string)row[1], (ushort)row[2], (ushort)row[3], (ushort)row[4]);
                    this._aircraftDatabase.Add((string)row[0], data);
                }
            }
            /// <summary>
            /// Appends rows and does not clear the table first, so calling it twice duplicates
            /// every entry. Column 0 is written by literal index, which equals FS_AIRCRAFT_NAME.
            /// Row order follows the dictionary's enumeration.
            /// </summary>
            public void PopulateDataTable(DataTable uiAircraftConfigDatabase) {
                foreach (string fsAircraft in this._aircraftDatabase.Keys) {
                    DataRow row = uiAircraftConfigDatabase.NewRow();
                    Aircraft.CONFIGURATION_DATA data = this._aircraftDatabase[fsAircraft];

                    row[0] = fsAircraft;
                    row[(int)Aircraft.DATABASE_COLUMNS.TB_AIRCRAFT_NAME] = data.name;
                    row[(int)Aircraft.DATABASE_COLUMNS.DEPARTURE_FLAPS_HANDLE] = data.departureFlaps;
                    row[(int)Aircraft.DATABASE_COLUMNS.CRUISE_ALTITUDE] = data.cruiseAltitude;
                    row[(int)Aircraft.DATABASE_COLUMNS.CRUISE_SPEED] = data.cruiseSpeed;

                    uiAircraftConfigDatabase.Rows.Add(row);
                }

            }
        }

        /// <summary>
        /// Packed block; the same layout rule as the other packed structs applies.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AI_EVENT_DATA_GROUP {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string fsState;
            public int speed;
            public double latitude;
            public double longitude;
            public int altitude;
            public int heading;
            public int com1Frequency;
            public int altitudeAboveGround;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct COMPLEX_VECTOR {
            public uint airSpeed;           // (A:AIRSPEED INDICATED, knots)
            public double latitude;         // (A:PLANE LATITUDE, degrees)
            public double longitude;        // (A:PLANE LONGITUDE, degrees)
            public int altitude;            // (A:PLANE ALTITUDE, feet)
            public int trueHeading;         // (A:PLANE HEADING DEGREES TRUE, radians)
            public int pitchDegrees;     // (A:PLANE PITCH DEGREES, radians)
            public int bankAngle;           // (A:PLANE BANK DEGREES, radians)
        }

        /// <summary>
        /// Column positions shared by the aircraft file, LoadAircraftData, Reload and Populate. The
        /// enum values 0 to 4 must stay in this order to match the field order of each file line.
        /// </summary>
        public enum DATABASE_COLUMNS {
            FS_AIRCRAFT_NAME,
            TB_AIRCRAFT_NAME,
            DEPARTURE_FLAPS_HANDLE,
            CRUISE_ALTITUDE,
            CRUISE_SPEED
        }

        public enum FLAPS_COMMAND {
            RAISE,
            LOWER
        }

        /// <summary>
        /// getNlsFlightType builds a STRING_KEYS name from each member name, such as
        /// FLIGHT_TYPE_CARGO. Adding or renaming a member needs a STRING_KEYS member with the
        /// matching name.
        /// </summary>
        public enum FLIGHT_TYPE {
            NO_VALUE,
            PASSENGER,
            CARGO,
            MILITARY,
            GENERAL
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SIMPLE_VECTOR {
	        public uint airSpeed;           // (A:AIRSPEED INDICATED, knots)
	        public double latitude;			// (A:PLANE LATITUDE, degrees)
	        public double longitude;		// (A:PLANE LONGITUDE, degrees)
	        public double altitude;         // (A:INDICATED ALTITUDE, feet)
	        public double trueHeading;      // (A:PLANE HEADING DEGREES TRUE, degrees)
        }
        
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WORLD_COORDINATES {
            public double latitude;         // (A:PLANE LATITUDE, degrees)
            public double longitude;        // (A:PLANE LONGITUDE, degrees)
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WORLD_COORDINATES_ALTITUDE_SPEED {
            public double latitude;         // (A:PLANE LATITUDE, degrees)
            public double longitude;        // (A:PLANE LONGITUDE, degrees)
            public int altitude;           // (NONSENSE: A:PLANE MSL Altitude in FEET (SIMCONNECT_DATATYPE_INT32))
            public int speed;           // (NONSENSE: A:VELOCITY BODY Z in FEET PER SECOND (SIMCONNECT_DATATYPE_INT32))
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WORLD_COORDINATES_HEADING {
            public double latitude;         // (A:PLANE LATITUDE, degrees)
            public double longitude;        // (A:PLANE LONGITUDE, degrees)
            public int heading;            // (A:PLANE HEADING DEGREES GYRO, degrees)
        }

        public enum FLIGHT_CONTEXT {
            ARRIVALS,
            DEPARTURES
        }

        public const string AIRCRAFT_FILE = "Aircraft.txt";
        /// <summary>
        /// Relative path, resolved against the process's current working directory and used only
        /// when the application-data copy does not exist.
        /// </summary>
        public const string AIRCRAFT_DEFAULT_PATH = "Data/Aircraft.txt";
        private const int DEFAULT_DEPARTURE_FLAPS_HANDLE = -1;
        public const ushort DEFAULT_CRUISE_ALTITUDE = 10000;
        private const byte DEFAULT_CRUISE_SPEED = 200;

        /// <summary>
        /// Prefers the aircraft file in the application data folder and otherwise falls back to the
        /// relative default path. It loads without a confirmation dialogue.
        /// </summary>
        public static void LoadAircraftData(object aircraftDatabase) {
            FileHelper fileHelper = FileHelper.Instance;
            string path = fileHelper.GetStbFamilyAppDataFilePath(AIRCRAFT_FILE, StbFamilyAppDataFolders.DATA, false);
            if (!File.Exists(path))
                path = AIRCRAFT_DEFAULT_PATH;
            LoadAircraftData(aircraftDatabase, path, false);
        }

        /// <summary>
        /// Accepts either a DataTable or a Dictionary&lt;string, CONFIGURATION_DATA&gt; as the
        /// target. For any other type nothing is cleared or stored, although lines are still parsed
        /// and errors still reported. new FileInfo(path).Length throws FileNotFoundException if the
        /// file does not exist. An empty file shows an error and returns before the target is
        /// cleared, so its old contents survive.
        /// </summary>
        public static void LoadAircraftData(object aircraftDatabase, string path, bool confirmationMessage) {
            FileInfo info = new FileInfo(path);
            if (info.Length == 0L) {
                Dialogue(STRING_KEYS.NOTIFY_ERROR_LOADING_AIRCRAFT_FILE, new string[] { path }, MsgSeverity.Error, null);
            }
            else {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("Reading aircraft data from {0}", path);
                DataTable table = null;
                Dictionary<string, Aircraft.CONFIGURATION_DATA> dictionary = null;
                // The target is cleared only once the file is known to be non-empty, so a
                // successful read fully replaces the earlier data.
                if (aircraftDatabase is DataTable) {
                    table = (DataTable)aircraftDatabase;
                    table.Clear();
                }
                else if (aircraftDatabase is Dictionary<string, Aircraft.CONFIGURATION_DATA>) {
                    dictionary = (Dictionary<string, Aircraft.CONFIGURATION_DATA>)aircraftDatabase;
                    dictionary.Clear();
                }
                StreamReader reader = new StreamReader(path, Encoding.UTF8);
                string line = null;
                ushort lineCount = 0;
                ushort storedCount = 0;
                while ((line = reader.ReadLine()) != null) {
                    line = line.Trim();
                    // Blank lines and lines starting with '#' are skipped, and neither is counted
                    // in lineCount.
                    if (!line.Equals("") && (line[0] != '#')) {
                        lineCount++;
                        // Splits on every comma with no quoting, so a name that contains a comma
                        // changes the field count and the line is rejected. A valid line looks
                        // like "fsName,displayName,1,35000,450".
                        string[] fields = line.Split(new char[] { ',' });
                        if (fields.Length == 5) {
                            ushort departureFlaps = 0;
                            ushort cruiseAltitude = 0;
                            ushort cruiseSpeed = 0;
                            // A blank numeric field is allowed and stays 0. Fields are checked in
                            // the order flaps, altitude, speed, and only the first bad one is
                            // reported before the line is skipped. A value above 65535 or a
                            // negative value fails ushort.TryParse and counts as bad.
                            if ((fields[2] != "") && !ushort.TryParse(fields[2], out departureFlaps)) {
                                Dialogue(STRING_KEYS.EXCEPTION_AIRCRAFT_CONFIGURATION_DEPARTURE_FLAPS, new string[] { path, line, fields[2] }, MsgSeverity.Error, null);
                            }
                            else if ((fields[3] != "") && !ushort.TryParse(fields[3], out cruiseAltitude)) {
                                Dialogue(STRING_KEYS.EXCEPTION_AIRCRAFT_CONFIGURATION_CRUISE_ALTITUDE, new string[] { path, line, fields[3] }, MsgSeverity.Error, null);
                            }
                            else if ((fields[4] != "") && !ushort.TryParse(fields[4], out cruiseSpeed)) {
                                Dialogue(STRING_KEYS.EXCEPTION_AIRCRAFT_CONFIGURATION_CRUISE_SPEED, new string[] { path, line, fields[4] }, MsgSeverity.Error, null);
                            }
                            else {
                                // The DataTable receives the raw field strings, blanks included,
                                // not the parsed numbers. A ConstraintException from Rows.Add,
                                // such as one from a unique column, is traced and the line is left
                                // uncounted in storedCount.
                                if (aircraftDatabase is DataTable) {
                                    DataRow row = table.NewRow();
                                    row[0] = fields[0];
                                    row[1] = fields[1];
                                    row[2] = fields[2];
                                    row[3] = fields[3];
                                    row[4] = fields[4];
                                    try {
                                        table.Rows.Add(row);
                                        storedCount++;
                                    }
                                    catch (ConstraintException exception) {
                                        if (TraceLogEx.traceSwitch.TraceVerbose)
                                            TraceLogEx.Write("LoadAircraftData: Line:{0}, Exception:{1}", line, exception);
                                    }
                                }
                                else if ((aircraftDatabase is Dictionary<string, Aircraft.CONFIGURATION_DATA>) && !dictionary.ContainsKey(fields[0])) {
                                    Aircraft.CONFIGURATION_DATA data = new Aircraft.CONFIGURATION_DATA(fields[1], departureFlaps, cruiseAltitude, cruiseSpeed);
                                    dictionary.Add(fields[0], data);
                                    storedCount++;
                                }
                            }
                        }
                        else {
                            Dialogue(STRING_KEYS.EXCEPTION_AIRCRAFT_CONFIGURATION_FIELD_COUNT, new string[] { line, path }, MsgSeverity.Error, null);
                        }
                    }
                }
                reader.Close();
                // Reports stored lines against counted data lines. For example, 10 data lines with
                // one duplicate name give "9" of "10". Comment and blank lines are in neither
                // count.
                if (confirmationMessage) {
                    string[] ps = new string[] { storedCount.ToString(), lineCount.ToString() };
                    Dialogue(STRING_KEYS.NOTIFY_AIRCRAFT_FILE_UPDATED, ps, MsgSeverity.Info, null);
                }
            }
        }
        /// <summary>
        /// Only a string that contains an apostrophe is trimmed and has its apostrophes turned into
        /// spaces, so " O'Hare " becomes "O Hare". Any other string is returned as is, untrimmed. A
        /// null sourceString throws on Contains.
        /// </summary>
        public static string NormaliseString(string sourceString) {
            string setterString;
            if (sourceString.Contains("'")) {
                setterString = sourceString.Trim().Replace('\'', ' ');
            }
            else {
                setterString = sourceString;
            }
            return setterString;
        }

        /// <summary>
        /// Builds the key name from the enum member name, so CARGO looks up FLIGHT_TYPE_CARGO.
        /// Enum.Parse throws ArgumentException when STRING_KEYS has no member with that name,
        /// including for an undefined numeric value.
        /// </summary>
        public static string getNlsFlightType(FLIGHT_TYPE flightType) {
            STRING_KEYS key = (STRING_KEYS)Enum.Parse(typeof(STRING_KEYS), string.Format("FLIGHT_TYPE_{0}", flightType));
            return PELRENIX.STB.Messages.Language.GetNLSText(key);
        }
    }
}
