/*
 * Collects aircraft definitions from simulator content into a table keyed by aircraft title.
 * AircraftCompilerFactory supplies the FSX-style subclass. Compile opens an error log, plus a CSV
 * trace when verbose tracing is on, then runs the subclass's CompileAircraft, which passes each
 * collected aircraft to AddToDatabase. After that it saves the make and model lookup. Both writers
 * are closed in a finally block whether compilation succeeds or throws, and the table is read
 * afterwards through GetAircraft.
 */
#region Using directives

using System.IO;
using System.Text;
using System.Collections.Generic;
using PELRENIX.Simulator;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using static PELRENIX.STB.Messages.TraceLogEx;

#endregion

namespace PELRENIX.Simulator.Objects {
    public class AircraftCompilerFactory {
        public static AircraftCompiler Vend() {
            return new FsxStyleAircraftCompiler();
        }
    }

    public abstract class AircraftCompiler {
        /// <summary>
        /// Immutable record of a type string and a callsign. The three-argument constructor builds
        /// the type from make and model through Aircraft.FormatType, so "Boeing", "737" gives
        /// "Boeing 737".
        /// </summary>
        public struct SCHEDULE_AIRCRAFT_DATA {
            private string _type;
            private string _callSign;

            public string type {
                get {
                    return _type;
                }
            }
            public string callSign {
                get {
                    return _callSign;
                }
            }

            public SCHEDULE_AIRCRAFT_DATA(string type, string callSign) {
                this._type = type;
                this._callSign = callSign;
            }
            public SCHEDULE_AIRCRAFT_DATA(string make, string model, string callSign) {
                this._type = Aircraft.FormatType(make, model);
                this._callSign = callSign;
            }

            public override string ToString() {
                return string.Format("Aircraft type:{0}, callsign:{1}", this._type, this._callSign);
            }
        }

        /// <summary>
        /// Working record of one aircraft being collected. Its ToString gives the comma-separated
        /// line written to the CSV trace.
        /// </summary>
        protected class CollectedAircraftData {
            public string title;
            public string callsign;
            public string make;
            public string model;
            public string uiManufacturer;
            public string uiType;
            public string uiVariation;

            public override string ToString() {
                var bldr = new StringBuilder();

                bldr.Append(this.title);
                bldr.Append(",");
                bldr.Append(this.callsign);
                bldr.Append(",");
                bldr.Append(this.make);
                bldr.Append(",");
                bldr.Append(this.model);
                bldr.Append(",");
                bldr.Append(this.uiManufacturer);
                bldr.Append(",");
                bldr.Append(this.uiType);
                bldr.Append(",");
                bldr.Append(this.uiVariation);

                return bldr.ToString();
            }
            /// <summary>
            /// Produces "title,make model", so ("A", "Boeing", "737") becomes "A,Boeing 737".
            /// </summary>
            public string ToTitleMakeModel() {
                var bldr = new StringBuilder();

                bldr.Append(this.title);
                bldr.Append(",");
                bldr.Append(this.make);
                bldr.Append(" ");
                bldr.Append(this.model);
                return bldr.ToString();
            }

            /// <summary>
            /// Clears every field except make and model, so those two carry over to the next
            /// aircraft collected into the same object.
            /// </summary>
            public void ClearOperator() {
                this.callsign = null;
                this.title = null;
                this.uiManufacturer = null;
                this.uiType = null;
                this.uiVariation = null;
            }
        }

        protected FileHelper _fileHelper;
        protected TextWriter _plainText = null;
        private AircraftTypeLookup _makeModelLookup = new AircraftTypeLookup();
        protected TextWriter _problems = null;
        /// <summary>
        /// The Base_ helpers and AddToDatabase raise these events directly, so handlers must be
        /// attached before Compile runs.
        /// </summary>
        public event CompilationManager.IntEventHandler ReportProgress = null;
        public event CompilationManager.StringEventHandler ReportTraceMsg = null;
        public event CompilationManager.StringEventHandler ReportException = null;
        public event CompilationManager.StringEventHandler SetProgressMessage = null;
        public event CompilationManager.IntEventHandler ResetProgress = null;
        public event CompilationManager.StringEventHandler ReportUserMsg = null;
        public event CompilationManager.StringEventHandler ReportContentError = null;

        /// <summary>
        /// Keyed by aircraft title with the default case-sensitive string comparer, so titles that
        /// differ only in case are kept as separate entries.
        /// </summary>
        private Dictionary<string, SCHEDULE_AIRCRAFT_DATA> _aircraft = new Dictionary<string, SCHEDULE_AIRCRAFT_DATA>();

        public AircraftCompiler() {
            _fileHelper = FileHelper.Instance;
        }

        public void Compile(ISimContentDatabase db) {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadIdIndent("> PELRENIX.Simulator.Objects.AircraftCompiler.Compile()");

            // The CSV trace is opened only under verbose tracing, but the error log is always
            // opened. Both overwrite any earlier file, because the StreamWriter append flag is
            // false.
            try {
                if (TraceLogEx.traceSwitch.TraceVerbose) {
                    string plainpath = _fileHelper.GetStbFamilyAppDataFilePath("Aircraft.csv", FileHelper.StbFamilyAppDataFolders.TRACE, true);
                    _plainText = new StreamWriter(plainpath, false, Encoding.UTF8);
                }
                string issues = _fileHelper.GetStbFamilyAppDataFilePath("AircraftErrors.txt", FileHelper.StbFamilyAppDataFolders.TRACE, true);
                _problems = new StreamWriter(issues, false, Encoding.UTF8);

                CompileAircraft(db);
                // Saving runs only if CompileAircraft returns without throwing.
                _makeModelLookup.Save();
            }
            finally {
                if (_plainText != null)
                    _plainText.Close();
                if (_problems != null)
                    _problems.Close();
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithUnindent("< PELRENIX.Simulator.Objects.AircraftCompiler.Compile()");
        }

        protected abstract void CompileAircraft(ISimContentDatabase db);

        /// <summary>
        /// Relies on _problems being open, so it must be called only from within Compile. An
        /// aircraft with a null title, or a title already present, is written to the error log,
        /// reported through ReportContentError and skipped. The first definition of a title wins.
        /// An accepted aircraft is stored under its title, and its "make model" type is added to
        /// the lookup.
        /// </summary>
        protected void AddToDatabase(ref CollectedAircraftData cfgAircraftData, string container) {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithIndent("> PELRENIX.Simulator.Objects.AircraftCompiler.AddToDatabase(): Aircraft {0}", cfgAircraftData);
            if (_plainText != null)
                _plainText.WriteLine(cfgAircraftData);

            if (cfgAircraftData.title == null) {
                string msg = string.Format("No value was found for the Aircraft Title (TITLE keyword) for aircraft '{0}' defined in configuration file '{1}'",
                                            cfgAircraftData, container);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithUnindent("< AircraftCompiler.AddToDatabase(): {0}", msg);
                _problems.WriteLine(msg);
                ReportContentError(msg);
                return;
            }
            if (_aircraft.ContainsKey(cfgAircraftData.title)) {
                string msg = string.Format("Aircraft '{0}' defined in configuration file '{1}' is a duplicate of an existing aircraft.",
                                            cfgAircraftData, container);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithUnindent("< AircraftCompiler.AddToDatabase(): {0}", msg);
                _problems.WriteLine(msg);
                ReportContentError(msg);
                return;
            }

            SCHEDULE_AIRCRAFT_DATA cfg = new SCHEDULE_AIRCRAFT_DATA(cfgAircraftData.make, cfgAircraftData.model, cfgAircraftData.callsign);
            _aircraft.Add(cfgAircraftData.title, cfg);
            _makeModelLookup.Add(cfgAircraftData.title, cfg.type);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithUnindent("< AircraftCompiler.AddToDatabase()");
        }
        /// <summary>
        /// Returns false with a default record when the title is unknown. A null title makes the
        /// dictionary throw ArgumentNullException.
        /// </summary>
        public bool GetAircraft(string aircraftTitle, out SCHEDULE_AIRCRAFT_DATA aircraftCfg) {
            return _aircraft.TryGetValue(aircraftTitle, out aircraftCfg);
        }
        protected void Base_SetProgressMessage(string msg) {
            SetProgressMessage(msg);
        }

        protected void Base_ResetProgress(int value) {
            ResetProgress(value);
        }

        protected void Base_ReportProgress(int value) {
            ReportProgress(value);
        }

        protected void Base_ReportException(string msg) {
            ReportException(msg);
        }

        protected void Base_ReportUserMsg(string msg) {
            ReportUserMsg(msg);
        }
        protected void Base_ReportContentError(string msg) {
            ReportContentError(msg);
        }
    }
}
