/*
 * Builds the airport database for the simulator. It compiles aircraft first, reads airport records
 * from an XML file, attaches parking and runway rows from two CSV files, then scans each scenery
 * folder listed by the content database for traffic BGL files and loads their flight plans into
 * the same airports. Every step shares one dictionary of airports keyed by ICAO code, and parking,
 * runway and flight plan data for a code missing from it is dropped, so airports must be loaded
 * before the rest. At the end each airport's flight plans and parking go to their own backing
 * stores and the airport record goes to the airport cache. Progress and errors leave through
 * events that are also forwarded from the aircraft compiler and each BGL reader, and any failure
 * deletes all stores and surfaces as one user exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using System.Xml;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;
using System.Windows.Forms;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Driven through Compile: the private load steps depend on _fileHelper, which is only assigned
    /// there, so they cannot run on their own.
    /// </summary>
    public sealed class AirportCompiler
    {
        /// <summary>
        /// Each data file name is resolved through FileHelper.GetSimFile, and each file must exist
        /// or its load step throws an IOException.
        /// </summary>
        const string FS_AIRPORTS_DATA_FILE = "runways.xml";
        const string FS_PARKING_DATA_FILE = "g5.csv";
        const string FS_RUNWAY_DATA_FILE  = "r5.csv";

        public const string ALL_AIRPORTS_CODE = "_ALL";

        #region Delegates and Events
        /// <summary>
        /// The two no-op overloads exist only to match the int and string event delegate shapes
        /// used in ConfigureLocalEventHandlers.
        /// </summary>
        void donothing(string s) { }
        void donothing(int s) { }

        /// <summary>
        /// Gives four events a do-nothing subscriber so the code can raise them directly, without a
        /// null check, even when no caller has subscribed; ReportUserMsg and ReportContentError get
        /// no such default here.
        /// </summary>
        void ConfigureLocalEventHandlers()
        {
            ReportProgress += new CompilationManager.IntEventHandler(donothing);
            ReportException += new CompilationManager.StringEventHandler(donothing);
            SetProgressMessage += new CompilationManager.StringEventHandler(donothing);
            ResetProgress += new CompilationManager.IntEventHandler(donothing);
        }

        public event CompilationManager.IntEventHandler ReportProgress;
        public event CompilationManager.StringEventHandler ReportException;
        public event CompilationManager.StringEventHandler SetProgressMessage;
        public event CompilationManager.IntEventHandler ResetProgress;
        public event CompilationManager.StringEventHandler ReportUserMsg; //Forwarded by AircraftCompiler
        public event CompilationManager.StringEventHandler ReportContentError; // !!Must be re-broadcast.


        #endregion

        #region Data
        
        /// <summary>
        /// Assigned from FileHelper.Instance at the start of Compile and used by every load step to
        /// locate data files and the non-traffic file list.
        /// </summary>
        FileHelper _fileHelper;
        /// <summary>
        /// When set, and verbose tracing is on, PerformCompileSteps dumps every airport's flight
        /// plans and schedule collisions to text files.
        /// </summary>
        bool       _traceSchedule;

        /// <summary>
        /// The working set for one compilation, keyed by the ICAO code read from the airports XML;
        /// cleared at the start of each compile, then filled by airports, parking, runways and
        /// flight plans in that order.
        /// </summary>
        Dictionary<string, Airport> _compiledAirports = new Dictionary<string,Airport>();

        /// <summary>
        /// Full paths of BGL files known not to hold traffic, loaded from and saved back through
        /// FileHelper around the flight plan scan so later compilations skip those files without
        /// opening them; null until LoadFlightPlans runs.
        /// </summary>
        List<string> _nonTrafficFiles = null;
        bool _invokedByWizard = false; 

        #endregion

        #region Aircraft Compiler
        /// <summary>
        /// Vended and compiled in LoadAircraft, then passed to every traffic BGL load so flight
        /// plans have the compiled aircraft available.
        /// </summary>
        AircraftCompiler _aircraftCompiler = null;
        #endregion

        #region Airport Cache
        /// <summary>
        /// This store, the parking agent and the flight plan agent below are opened and closed
        /// together in SaveAirports and deleted together in DeleteAllBackingStores.
        /// </summary>
        LocalAirportCache _airportCache = new LocalAirportCache();
        #endregion

        #region Parking Agent
        LocalParkingAgent _parkingAgent = new LocalParkingAgent();
        #endregion

        #region Flight Plan Agent
        LocalFlightPlanAgent _fpAgent = new LocalFlightPlanAgent();
        #endregion
        
        /// <summary>
        /// Default event handlers are wired before anything else, so events raised later always
        /// have at least one handler.
        /// </summary>
        public AirportCompiler(bool invokedByAssistant, bool traceSchedule)
        {
            ConfigureLocalEventHandlers();
            _invokedByWizard = invokedByAssistant;
            _traceSchedule = traceSchedule;
        }

        public void Compile()
        {
            _fileHelper = FileHelper.Instance;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.Compile(): FileHelper Instance type: {0} ", _fileHelper.ToString());

            // Any failure in the steps deletes every backing store so no partly written database
            // survives, then surfaces as a StbUserException whose localised text wraps the
            // formatted original exception.
            try
            {
                PerformCompileSteps();
            }
            catch (Exception exception)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.Compile(): Handing Exception");

                // A failure while deleting is only traced, so the user sees the original compile
                // error rather than the cleanup error.
                try
                {
                    DeleteAllBackingStores();
                }
                catch (Exception secondaryException)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.compile: Secondary Exception {0}", secondaryException);
                }

                string message = Language.GetNLSText(Language.STRING_KEYS.ERROR_C0_DETAILS_S1,
                                                     Language.GetNLSText(Language.STRING_KEYS.AIRPORT_COMPILATION_FAILED),
                                                     ExceptionHandler.FormatException(exception));
                throw new StbUserException(message);
            }

            // Reached only after a successful compile, since the catch block always throws.
            GC.Collect();//To conserve memory.
        }
           
        #region Top Level Methods
        /// <summary>
        /// Deletes the airport cache, parking and flight plan stores and the flight plan source
        /// path cache; used both at the start of a compile, to begin empty, and after a failed one.
        /// </summary>
        private void DeleteAllBackingStores()
        {
            _airportCache.DeleteBackingStore();
            _parkingAgent.DeleteBackingStore();

            _fpAgent.DeleteBackingStore(); 

            FlightPlanSourcePathCache.Delete();
        }

        /// <summary>
        /// Order matters: stores and in-memory airports are cleared first, aircraft are compiled
        /// before anything uses them, airports are read before parking, runways and flight plans
        /// because those steps look airports up by ICAO code and drop data for unknown codes, and
        /// saving comes last.
        /// </summary>
        private void PerformCompileSteps()
        {
            _airportCache.ClearCache();

            _compiledAirports.Clear(); 
            DeleteAllBackingStores();
                
            // The content database receives this compiler's ReportContentError delegate as it
            // stands at this moment, and is used by both the aircraft compiler and the scenery
            // scan.
            ISimContentDatabase simContentDatabase = SimContentDatabaseFactory.Vend(this.ReportContentError);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.PerformCompileSteps: SimContentDatabaseFactory vended {0}", simContentDatabase);

            LoadAircraft(simContentDatabase); //Must be first, so that Aircraft data is available to Airport Compiler for traffic schedule vertification

            LoadAirports();
            LoadParking();
            LoadRunways();
            LoadFlightPlans(simContentDatabase, this.ReportContentError);

            // The schedule dump needs both verbose tracing and _traceSchedule, and runs before
            // SaveAirports calls ClearFlightPlans on each airport.
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("AirportCompiler.PerformCompileSteps() Loaded {0} flight plans.", FlightPlanCounter.value);
                if (_traceSchedule) DocumentAirportSchedules();
            }

            SaveAirports();

            SetProgressMessage("Finished Airport Compilation");
        }
        #endregion
        
        #region Flight Plans
        /// <summary>
        /// Routes one traffic BGL by format: FS9 files get the airports and aircraft compiler
        /// directly, FSX_P3D aircraft files first register their path in the source path cache and
        /// pass the returned id along, boat schedules and other FSX_P3D traffic kinds are ignored,
        /// and any other format throws.
        /// </summary>
        private void LoadFlightPlans(TrafficBgl trafficBgl, FlightPlanSourcePathCache flightPlanSoucePathDB)
        {
            switch (trafficBgl.trafficType)
            {
                case TrafficBgl.TRAFFIC_TYPE.FS9:
                {
                    trafficBgl.LoadAirportFlightPlan(_compiledAirports, _aircraftCompiler);
                    break;
                }
                case TrafficBgl.TRAFFIC_TYPE.FSX_P3D:
                {
                    switch (trafficBgl.SimTrafficType)
                    {
                        case TrafficBgl.SIM_TRAFFIC_TYPE.AIRCRAFT:
                        {
                            int flightPlanSourceId = flightPlanSoucePathDB.Add(trafficBgl.FilePath);
                            trafficBgl.LoadAirportFlightPlan(flightPlanSourceId, _compiledAirports, _aircraftCompiler);
                            break;
                        }
                        case TrafficBgl.SIM_TRAFFIC_TYPE.BOATS:
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.LoadFlightPlans(): BGL File {0} is a boat traffic schedule and will not be processed.", trafficBgl.FilePath);
                            break;
                        }
                        default:
                        {
                            //It is valid that this enum does not explicitly handle all possible values, merely that we don't care about them...
                            break;
                        }
                    }
                    break;
                }
                default:
                {
                    // This ArgumentException is caught in LoadFlightPlansFromBGLsInPath and
                    // rethrown as an InvalidDataException naming the file and scenery entry.
                    throw new System.ArgumentException(String.Format("Invalid Traffic Type Value {0} for BGL file {1}.", trafficBgl.trafficType, trafficBgl.FilePath));
                }
            }
        }

        /// <summary>
        /// Shows which file and scenery entry are being read and sets the progress range to the
        /// file's length in bytes; for example a 0-byte file gets a range of 1.
        /// </summary>
        private void ConfigureProgressReporterForTraffic(string path, string description)
        {
            this.SetProgressMessage(Language.GetNLSText(Language.STRING_KEYS.SETTNG_UP_C0_FROM_S1, Path.GetFileName(path), description));

            FileInfo file = new FileInfo(path);
            int interval = (int)file.Length;
            if (interval == 0) interval = 1; // Avoids a divide by zero
            this.ResetProgress(interval);
        }

        #endregion

        #region Airports
        /// <summary>
        /// Writes every compiled airport in one pass with all three stores open for writing;
        /// progress is reset to the airport count and advanced once per airport.
        /// </summary>
        private void SaveAirports()
        {
            // Passed to every CloseBackingStoreForWriting call in the finally block, telling each
            // store whether the pass failed.
            bool exceptionOccurred = false;

            this.SetProgressMessage("Saving Updated Airports Database");
            this.ResetProgress(_compiledAirports.Count);

            try
            {
                _airportCache.OpenBackingStoreForWriting();
                _parkingAgent.OpenBackingStoreForWriting();
                _fpAgent.OpenBackingStoreForWriting();

                foreach (KeyValuePair<string,Airport> entry in _compiledAirports)
                {
                    Airport airport = entry.Value;
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSObjects.AirportCompiler.SaveAirports(): Saving airport {0}", airport.ToString());
                    // Flight plans and parking are handed to their own agents and cleared from the
                    // airport before the airport record itself is written to the cache.
                    try
                    {
                        airport.SaveFlightPlan(_fpAgent);
                        airport.ClearFlightPlans();

                        airport.SaveParking(_parkingAgent);
                        airport.ClearParking();
                        
                        _airportCache.WriteToBackingStore(airport.icaoCode, airport);
                    }
                    catch (OutOfMemoryException exception)
                    {
                        // An OutOfMemoryException only warns the user and the loop moves on to the
                        // next airport; the flag stays false, so the stores are still closed as a
                        // successful write.
                        string message = string.Format("FSObjects.AirportCompiler.SaveAirports: Airport {0} has too many flights to be saved in the airport database.  Exception details:\n\n{1}", airport, ExceptionHandler.FormatException(exception));
                        Language.Dialogue(message, Language.MsgSeverity.Warning, null);
                    }
                    catch (Exception exception)
                    {
                        // Any other exception warns the user, marks the pass as failed and is
                        // rethrown, ending the loop and reaching the outer catch.
                        string message = string.Format("FSObjects.AirportCompiler.SaveAirports: The following exception occurred while processing airport {0}:\n\n{1}", airport, ExceptionHandler.FormatException(exception));
                        Language.Dialogue(message, Language.MsgSeverity.Warning, null);
                        exceptionOccurred = true;
                        throw;
                    }
                    // Also reached after an OutOfMemoryException, so progress still advances for
                    // an airport whose save failed.
                    ReportProgress(-1);
                }
            }
            catch (Exception exception)
            {
                // Traces and rethrows so Compile can delete the stores; the finally block first
                // closes all three stores, each told that the pass failed.
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("FSObjects.AirportCompiler.SaveAirports Exception {0}", exception);
                exceptionOccurred = true;
                throw;
            }
            finally
            {
                _airportCache   .CloseBackingStoreForWriting(exceptionOccurred);
                _parkingAgent   .CloseBackingStoreForWriting(exceptionOccurred);
                _fpAgent        .CloseBackingStoreForWriting(exceptionOccurred);
            }
        }
        #endregion

        #region Import Parking Data
        /// <summary>
        /// Sets the progress message and range to the file's size in bytes, matching the stream
        /// positions the readers below report as progress.
        /// </summary>
        private void InitialiseProgressBar(string msg, string path)
        {
            this.SetProgressMessage(msg);

            FileInfo file = new FileInfo(path);
            int interval = (int)file.Length;
            this.ResetProgress(interval);

        }
        //Based on r5.csv, loaded by AIX SDK2.0 Editor
        private void LoadRunways()
        {
            // Reads the runway CSV, whose first column is the airport code, and groups consecutive
            // rows by that code; each group is built into Runway objects from the split rows and
            // handed to the matching airport in one AddRunways call. Rows for one airport are
            // expected to be contiguous: if a code reappears later, that later run is passed in a
            // separate call.
            string path = _fileHelper.GetSimFile(FS_RUNWAY_DATA_FILE);

            if (!File.Exists(path)) throw new IOException(Language.GetNLSText(Language.STRING_KEYS.UNABLE_TO_FIND_RUNWAY_DATA_C0, path));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.LoadRunways(): Loading FS Runway Data {0}", path);

            InitialiseProgressBar(Language.GetNLSText(Language.STRING_KEYS.READING_RUNWAY_DATA_C0, Path.GetFileName(path)), path);

            FileStream stream = null;
            StreamReader reader = null;
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                reader = new StreamReader(stream, System.Text.Encoding.Default);

                string currentAirport;
                string currentLine;

                // The first line is read only to seed currentAirport; the stream is then rewound
                // and the reader's buffer discarded, because StreamReader reads ahead in blocks
                // and would otherwise carry on from its buffer. The first row is read again in the
                // loop, where its code matches currentAirport so nothing is flushed early.
                currentLine = reader.ReadLine();
                string[] values = currentLine.Split(',');
                currentAirport = values[0];

                stream.Seek(0, SeekOrigin.Begin);
                reader.DiscardBufferedData();

                // Replaced by a new list on each code change, so a list already handed to an
                // airport is never added to again.
                List<Runway> runways = new List<Runway>();

                while ((currentLine = reader.ReadLine()) != null)
                {
                    // stream.Position advances by the reader's buffer size rather than per line,
                    // so progress moves in block-sized steps.
                    int position = (int)stream.Position;
                    ReportProgress(position);

                    values = currentLine.Split(',');

                    string nextAirport = values[0];
                    
                    // A change of code closes the previous group. Example: rows A, A, B give one
                    // call with two runways for A when the B row is read, then a final call with
                    // one runway for B after the loop.
                    if (nextAirport != currentAirport)
                    {
                        AddRunwaysToAirport(currentAirport, runways);
                        currentAirport = nextAirport;
                        runways = new List<Runway>();
                    }

                    Runway runway = new Runway(values);

                    runways.Add(runway);                
                }

                // Flushes the last group, which no later code change would close.
                AddRunwaysToAirport(currentAirport, runways);

            }
            finally
            {
                if (reader != null) reader.Close();
                if (stream != null) stream.Close();
            }
        }

        /// <summary>
        /// Reads the parking CSV the same way LoadRunways reads runways: rows are grouped by the
        /// airport code in column 0, turned into named Parking entries and handed to the matching
        /// airport one group at a time. Column 1 gives both the name prefix and the gate or ramp
        /// type, column 2 the number, and columns 3 and 4 the heading and type passed to Parking.
        /// </summary>
        private void LoadParking()
        {
            string path = _fileHelper.GetSimFile(FS_PARKING_DATA_FILE);

            if (!File.Exists(path)) throw new IOException(Language.GetNLSText(Language.STRING_KEYS.UNABLE_TO_FIND_PARKING_DATA_C0, path));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.LoadParking(): Loading FS Parking Data {0}", path);

            InitialiseProgressBar(Language.GetNLSText(Language.STRING_KEYS.READING_PARKING_DATA_C0, Path.GetFileName(path)), path);

            FileStream stream = null;
            StreamReader reader = null;
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                reader = new StreamReader(stream, System.Text.Encoding.Default);

                string currentAirport;
                string currentLine;

                currentLine = reader.ReadLine();
                string[] values = currentLine.Split(',');
                currentAirport = values[0];

                stream.Seek(0, SeekOrigin.Begin);
                reader.DiscardBufferedData();

                // Keyed by the formatted gate name, so each name appears at most once per airport.
                var parkingSpots = new Dictionary<string, Parking>();

                int   lineCounter = 0;

                while ((currentLine = reader.ReadLine()) != null)
                {lineCounter += 1;
                    int position = (int)stream.Position;
                    ReportProgress(position);

                    // A row that splits into a single field is skipped as a header row; any other
                    // row with fewer than five fields throws an InvalidDataException giving its
                    // 1-based line number.
                    values = currentLine.Split(',');

                    if (values.Length == 1)
                    {//This must be the Trailing Header Row.

                    }
                    else
                    {
                        if (values.Length < 5) throw new InvalidDataException(String.Format("AirportCompiler.LoadParking(): The following entry from {0} line {1} is invalid:\n{2} {3}",
                                                                                            FS_PARKING_DATA_FILE, lineCounter, currentLine, values.Length));

                        //Nomalise
                        string prefix      = NormaliseParkingPrefix(values[1]);
                        string gateNumber  = values[2];
                        string heading     = values[3];
                        string type        = values[4];

                        //Insert
                        char parkingType  = NormaliseParkingType(values[1]);

                        // The group is flushed before the current row is added, so this row starts
                        // the new airport's dictionary.
                        string nextAirport = values[0];
                        if (nextAirport != currentAirport)
                        {
                            AddParkingToAirport(currentAirport, parkingSpots);

                            currentAirport = nextAirport;
                            parkingSpots = new Dictionary<string, Parking>();
                        }

                        if (parkingType != 'Z')
                        {
                            Parking parking = new Parking(heading, type);

                            // Example: type 'G', number "12" and prefix "A" give "Gate A 12"; type
                            // 'R', number "5" and a null prefix give "Ramp 5".
                            string gateName = FormatGateName(parkingType, gateNumber, prefix);
                            //Eliminate duplicate gates / ramps
                            if (parkingSpots.ContainsKey(gateName))
                            {
                                // The earlier entry is removed and the new one added, so when two
                                // rows map to the same name the later row wins.
                                parkingSpots.Remove(gateName);
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadParking(): Parking {0} at airport {1} is duplicated.", gateNumber, currentAirport);
                            }

                            parkingSpots.Add(gateName, parking);
                        }
                    }
                }

                // Flushes the final airport's parking after the last row.
                AddParkingToAirport(currentAirport, parkingSpots);
            }
            finally
            {
                if (reader != null) reader.Close();
                if (stream != null) stream.Close();
            }
        }

        /// <summary>
        /// Gates become "Gate {prefix} {number}", or "Gate {number}" with a null or empty prefix;
        /// the second branch handles type 'R' or an empty prefix, giving "Ramp {number}" for a null
        /// prefix and "{prefix} Ramp {number}" otherwise; anything else throws an
        /// ArgumentException.
        /// </summary>
        private string FormatGateName(char type, string designation, string prefix)
        {
            if (type == 'G')
            {
                if (prefix == null || prefix == "") return String.Format("Gate {0}", designation);
                else                                return String.Format("Gate {0} {1}", prefix, designation);
            }
            else if (type == 'R' || prefix == "")
            {
                if (prefix == null) return String.Format("Ramp {0}", designation);
                else                return String.Format("{0} Ramp {1}", prefix, designation);
            }
            else throw new System.ArgumentException(String.Format("Invalid Gate type {0}, designation {1}, prefix {2}", type, designation, prefix));
        }

        /// <summary>
        /// Trims the field and strips a leading "Pk", so "Pk7" becomes "7"; "Park" and "Dock" give
        /// null, which FormatGateName turns into an unprefixed ramp name; anything else is returned
        /// trimmed.
        /// </summary>
        private string NormaliseParkingPrefix(string prefix)
        {
            prefix = prefix.Trim();

            if (prefix.StartsWith("Pk")) return prefix.Substring(2);
            else if (prefix == "Park") return null;
            else if (prefix == "Dock") return null;
            else return prefix;
        }

        /// <summary>
        /// Maps the field to 'R' for ramps or 'G' for gates; the comparisons are case-sensitive and
        /// act on the field as passed in, without trimming.
        /// </summary>
        private char NormaliseParkingType(string prefix)
        {
            if      (prefix == "Park")       return 'R'; //Ramp - Exclusive Design for FSX+
            else if (prefix.StartsWith("Pk")) return 'R'; // Assume Ramp with Prefix e.g 'Pk A'
            else if (prefix == "Dock")       return 'R'; //Ramp - Exclusive Design for FSX+
            else return 'G';                             //Gate is default
        }

        /// <summary>
        /// Hands one airport's parking dictionary to the matching compiled airport; parking for a
        /// code not loaded from the airports XML is dropped, with a trace only under verbose
        /// tracing.
        /// </summary>
        private void AddParkingToAirport(string currentAirport, Dictionary<string, Parking> parkingSpots)
        {
            Airport airport = null;
            if (_compiledAirports.TryGetValue(currentAirport, out airport)) airport.AddParking(parkingSpots);
                else if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddParkingToAirport(): Parking data found for missing airport {0}", currentAirport);
        }

        /// <summary>
        /// Same lookup for runways: an unknown code drops the whole group.
        /// </summary>
        private void AddRunwaysToAirport(string currentAirport, List<Runway> runways)
        {
            Airport airport = null;
            if (_compiledAirports.TryGetValue(currentAirport, out airport)) airport.AddRunways(runways);
                else if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddParkingToAirport(): Runway data found for missing airport {0}", currentAirport);
        }
        #endregion

        #region Aircraft

        /// <summary>
        /// Creates the aircraft compiler and forwards its progress, exception, user message and
        /// content error events through this compiler's events before compiling it against the
        /// content database. Each += adds this compiler's delegate as it stands now, so handlers
        /// subscribed to this compiler later are not reached by the aircraft compiler's events.
        /// </summary>
        private void LoadAircraft(ISimContentDatabase db)
        {
            _aircraftCompiler = AircraftCompilerFactory.Vend();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadAircraft: AircraftCompilerFactory vended type: {0}", _aircraftCompiler.ToString());

            _aircraftCompiler.SetProgressMessage  += this.SetProgressMessage;
            _aircraftCompiler.ReportException     += this.ReportException;

            _aircraftCompiler.ReportProgress += this.ReportProgress;
            _aircraftCompiler.ResetProgress  += this.ResetProgress;
            _aircraftCompiler.ReportUserMsg  += this.ReportUserMsg;
            _aircraftCompiler.ReportContentError += this.ReportContentError;

            _aircraftCompiler.Compile(db);
        }
        #endregion

        #region Airport Data
        /// <summary>
        /// Streams the airports XML and builds one Airport per ICAO element through ReadAirportXml,
        /// which consumes the element through its end tag; all other nodes are passed over.
        /// </summary>
        private void LoadAirports()
        {
            string path = _fileHelper.GetSimFile(FS_AIRPORTS_DATA_FILE);

            if (!File.Exists(path)) throw new IOException(Language.GetNLSText(Language.STRING_KEYS.UNABLE_TO_FIND_AIRPORT_DATA_C0, path));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadAirports(): Loading FS Airports Data {0}", path);

            this.InitialiseProgressBar(Language.GetNLSText(Language.STRING_KEYS.READING_AIRPORT_DATA_C0, Path.GetFileName(path)), path);

            FileStream stream = null;
            XmlTextReader xmlReader = null;
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read);

                xmlReader = new XmlTextReader(stream);

                while (xmlReader.Read())
                {
                    // As in the CSV readers, progress follows the file stream position, which the
                    // XML reader advances in buffered blocks.
                    int position = (int)stream.Position;
                    ReportProgress(position);

                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                if (xmlReader.Name == "ICAO")
                                {
                                    Airport airport = ReadAirportXml(xmlReader);
                                    // Dictionary.Add throws an ArgumentException if the same ICAO
                                    // code appears twice, which aborts the compile.
                                    _compiledAirports.Add(airport.icaoCode, airport);
                                }
                                break;
                            }
                    }
                }

            }
            finally
            {
                if (xmlReader != null) xmlReader.Close();
                if (stream != null) stream.Close();
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadFsAirportData(): Compiled {0} airports.", _compiledAirports.Count);
        }

        private Runway ReadRunwayXml_Deprecated(XmlTextReader reader)
        {
            reader.MoveToAttribute(0);
            string airportId = reader.Value;

            string currentLogicalValue = null;
            double latitude    = 0.0;
            double longitude   = 0.0;

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            currentLogicalValue = reader.Name;
                            break;
                        }
                    case XmlNodeType.Text:
                        {
                            switch (currentLogicalValue)
                            {
                                case "Lon":
                                    {
                                        longitude = Convert.ToDouble(reader.Value);
                                        break;
                                    }
                                case "Lat":
                                    {
                                        latitude = Convert.ToDouble(reader.Value);
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            if (reader.Name == "Runway")
                            {
                                Runway runway = null;
                                return runway;
                            }
                            break;
                        }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads one ICAO element from its start tag to its end tag. The first attribute gives the
        /// ICAO code; each child text is routed by the most recent element name into the name,
        /// city, coordinates or altitude, and the Airport is built on reaching the closing ICAO
        /// tag. Coordinates and altitude stay null if their elements are absent.
        /// </summary>
        private Airport ReadAirportXml(XmlTextReader reader)
        {
            string currentLogicalValue = null;

            reader.MoveToAttribute(0);
            string icaoId = reader.Value;

            // The name defaults to the ICAO code when there is no ICAOName element.
            string icaoName = icaoId;
            string city     = "";
            string latitude = null;
            string longitude = null;
            string altitude = null;
            bool AB = false;

            try
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                currentLogicalValue = reader.Name;
                                break;
                            }
                        case XmlNodeType.Text:
                            {
                                switch (currentLogicalValue)
                                {
                                    case "ICAOName":
                                        {
                                            icaoName = reader.Value;
                                            // A trailing " AB" is cut here and appended again
                                            // after the name is assembled, so it stays last even
                                            // after the "Intl" strip. Example: "Foo Intl AB"
                                            // becomes "Foo Intl", then loses "Intl" below and gets
                                            // " AB" back.
                                            if (icaoName.EndsWith(" AB"))
                                            {
                                                icaoName = icaoName.Substring(0, icaoName.Length - 3);
                                                AB = true;
                                            }
                                            break;
                                        }
                                    case "City":
                                        {
                                            city = reader.Value;
                                            break;
                                        }
                                    case "Longitude":
                                        {
                                            longitude = reader.Value;
                                            break;
                                        }
                                    case "Latitude":
                                        {
                                            latitude = reader.Value;
                                            break;
                                        }
                                    case "Altitude":
                                        {
                                            altitude = reader.Value;
                                            break;
                                        }
                                    default:
                                        {
                                            break;
                                        }
                                }
                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                if (reader.Name == "ICAO")
                                {
                                    string name;
                                    // An equal or contained city uses the name alone, otherwise
                                    // the city is prefixed: city "Springfield" and name "Regional"
                                    // give "Springfield Regional". With no City element, city is
                                    // "" and Contains("") is true, so the name is used alone.
                                    if (city == icaoName) //Astralund, Astralund     Because ... er ..... ermmmm ...
                                    {
                                        name = icaoName;
                                    }
                                    else if (icaoName.Contains(city)) // This happens far too often, e.g BERLIN TEMPELHOF BERLIN TEMPELHOF AIRPORT'!
                                    {
                                        name = icaoName;
                                    }
                                    else name = String.Format("{0} {1}", city, icaoName);

                                    // Only the last four characters are removed, so "Springfield
                                    // Intl" loses "Intl" but keeps the space before it.
                                    if (name.EndsWith("Intl")) name = name.Substring(0, name.Length - 4);

                                    if (AB) name += " AB";

                                    Airport airport = new Airport( icaoId, name, latitude, longitude, altitude);

                                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.ReadAirportXml(): Read airport {0}", airport);
                                    return airport;
                                }
                                break;
                            }
                    }
                }
            }
            catch (XmlException exception)
            {
                // Malformed XML is reported with the data file name and the reader's line and
                // position, and thrown as a StbDisconnectException, which Compile wraps like any
                // other failure.
                string message = string.Format("Invalid XML detected for airport {0}({1}).  Please check the {2} file found in the {6} installation folder at line {3} position {4}, and the AFD/AFCAD file that implements the airport.\n\nAdditional details:\n{5}",
                                                icaoId, icaoName, FS_AIRPORTS_DATA_FILE, reader.LineNumber, reader.LinePosition, ExceptionHandler.FormatException(exception), FlightSimulator.GetSimulatorName());
                throw new StbDisconnectException(message);
            }

            // Reached only when the input ends before the closing ICAO tag.
            return null;
        }
        #endregion

        #region Flight Plans
        /// <summary>
        /// Scans each scenery configuration item from the content database for traffic BGL files.
        /// Invalid items are reported as content errors and skipped, scenery internals are skipped
        /// with a trace, and all other items are scanned folder by folder. The skip list and the
        /// source path cache are saved only after the loop completes, so an exception part way
        /// through leaves neither saved from this run.
        /// </summary>
        private void LoadFlightPlans(ISimContentDatabase db, CompilationManager.StringEventHandler reportContentError)
        {
            // Resets the shared flight plan counter, whose value is traced at the end as the last
            // schedule id.
            FlightPlanCounter.Reset();

            this._nonTrafficFiles = _fileHelper.LoadNonTrafficFileList();
            FlightPlanSourcePathCache flighPlanSoucePathDB = new FlightPlanSourcePathCache();

            SetProgressMessage("Loading Scenery Configuration.");
            List<SimContentConfigItem> sceneryConfigList = db.GetSceneryConfigs();

            int count = sceneryConfigList.Count;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.LoadFlightPlans: Searching {0} SimObject Configuration Items.", count);
            for (int i = 0; i < count; i++)
            {
                SimContentConfigItem item = sceneryConfigList[i];
                if(!item.isValid())
                {
                    string msg = String.Format("AirportCompiler.ProcessSceneryConfigItem: Skipping invalid scenery item {0} ({1})", item, "Path must have a value, it cannot be null, empty or white space.");
                    reportContentError(msg);
                    continue;// no valid path
                }

                // Both checks are case-sensitive. Example: "Scenery\World" is scanned,
                // "Scenery\Extra" is skipped, and any path not starting with "Scenery" is scanned.
                if( item.path.StartsWith("Scenery") && !item.path.EndsWith("World") ) //Exclude Scenery "internals" such as "9100 SDK Samples" and "9100 SDK Samples/World"
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.ProcessSceneryConfigItem: Skipping internal scenery item {0}", item);                    
                }
                else LoadFlightPlansFromSceneryPath(item, flighPlanSoucePathDB);
            }

            _fileHelper.SaveNonTrafficFileList(_nonTrafficFiles);
            // Persists the path-to-id entries added while loading FSX_P3D aircraft traffic.
            flighPlanSoucePathDB.Save();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("<PELRENIX.STB.FSObjects.AircraftCompiler.LoadFlightPlans: Last Schedule Id: {0}", FlightPlanCounter.value);
        }

        /// <summary>
        /// Builds the location text for a content error. Example: title "T", path "P" and supplier
        /// "a.xml" give "Title 'T', Path 'P', defined in Add-on Configuration File 'a.xml'."; a
        /// supplier not ending in ".xml", in any case, is called a Scenery Library.
        /// </summary>
        string MakeSceneryDescriptionForContentError(SimContentConfigItem sceneryConfigItem)
        {
            StringBuilder msg = new StringBuilder();
            msg.Append("Title '");     msg.Append(sceneryConfigItem.title);
            msg.Append("', Path '");   msg.Append(sceneryConfigItem.path);
            msg.Append("', defined in ");

            if (sceneryConfigItem.supplier.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) msg.Append("Add-on Configuration File '");
            else msg.Append("Scenery Library '");

            msg.Append(sceneryConfigItem.supplier); msg.Append("'.");
            
            return msg.ToString();

        }

        /// <summary>
        /// Resolves the item's folder and scans it. A path ending in "Scenery", in any case, is
        /// used as is; otherwise "scenery" is appended, so "Addons\Foo" becomes
        /// "Addons\Foo\scenery". A folder missing after expansion is reported as a content error
        /// and skipped without stopping the scan.
        /// </summary>
        private void LoadFlightPlansFromSceneryPath(SimContentConfigItem sceneryConfiguration, FlightPlanSourcePathCache flightPlanSoucePathDB)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.LoadFlightPlansFromSceneryPath: Description {0}", sceneryConfiguration);

            string path;
            if (sceneryConfiguration.path.EndsWith("Scenery", StringComparison.OrdinalIgnoreCase))
            {
                path = sceneryConfiguration.path;
            }
            else
            {
                path = Path.Combine(sceneryConfiguration.path, "scenery");
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportCompiler.LoadFlightPlansFromSceneryPath: Normalised path to {0}", path);
            }

            // The existence check, the error text and the scan use the expanded path, while the
            // progress description below keeps the configured one.
            string expandedPath = _fileHelper.ExpandPath(path);

            if (!Directory.Exists(expandedPath))
            {
                string ContentErrorMsg = String.Format("Scenery Folder '{0}' cannot be found for Scenery {1}", expandedPath, MakeSceneryDescriptionForContentError(sceneryConfiguration));
                this.ReportContentError(ContentErrorMsg);
                return;
            }

            // The title and configured path form the description shown in progress messages and in
            // BGL error texts.
            string description = String.Format("{0} ({1})", sceneryConfiguration.title, sceneryConfiguration.path);
            LoadFlightPlansFromBGLsInPath(description, expandedPath, flightPlanSoucePathDB);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AirportCompiler.LoadFlightPlansFromSceneryPath");

        }
              
        /// <summary>
        /// Processes the BGL files directly in one folder; subfolders are not searched. Each file
        /// not on the skip list gets its own progress range and a TrafficBgl reader with events
        /// forwarded, is initialised, and is loaded only if it is a traffic BGL; files found to be
        /// non-BGL or other scenery join the skip list.
        /// </summary>
        private void LoadFlightPlansFromBGLsInPath(string description, string path, FlightPlanSourcePathCache flightPlanSoucePathDB)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AirportCompiler.LoadFlightPlansFromBGLsInPath(): Looking for traffic BGL files in path {0}", path);

            // With a three-letter extension pattern Directory.GetFiles also matches longer
            // extensions that begin with "bgl", which is why each name is checked again below.
            string[] filePaths = Directory.GetFiles(path, "*.bgl");


            foreach (string filePath in filePaths)
            {
                if (!filePath.EndsWith(".bgl", StringComparison.OrdinalIgnoreCase))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadFlightPlansFromBGLsInPath(): Skipping File {0} due to non-BGL extension.", filePath);
                    continue;
                }

                // List.Contains compares full paths exactly and case-sensitively, so the same file
                // reached through a differently written path is not skipped.
                if( this._nonTrafficFiles.Contains(filePath))
                {
                    continue;
                }
                
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadFlightPlansFromBGLsInPath(): Processing file {0}", filePath);

                // Progress is reset for each file, so the bar shows progress within the current
                // BGL rather than across the scan.
                this.ConfigureProgressReporterForTraffic(filePath, description);

                TrafficBgl trafficBgl = new TrafficBgl(filePath);
                trafficBgl.SetProgressMessage += this.SetProgressMessage;
                trafficBgl.ReportException    += this.ReportException;
                trafficBgl.ReportProgress     += this.ReportProgress;
                trafficBgl.ResetProgress      += this.ResetProgress;

                // A BGL that cannot be read is reported with its path and scenery entry.
                try { trafficBgl.Initialise(); }
                catch (Exception exception)
                {
                    // The wrapped exception ends the whole scan and propagates to Compile, which
                    // deletes the stores.
                    throw new InvalidDataException(String.Format("Invalid BGL file {0} found in scenery library entry {1}.  Additional details:\n{2}", filePath, description, ExceptionHandler.FormatException(exception)));
                }
                
                // BglType is read only after Initialise has succeeded.
                switch (trafficBgl.BglType)
                {
                    case TrafficBgl.BGL_TYPE.NOT_BGL:
                    {
                        // The skip list is only in memory here; it reaches disk when
                        // LoadFlightPlans finishes and saves it.
                        this._nonTrafficFiles.Add(filePath);
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadFlightPlansFromBGLsInPath(): File {0} is not a BGL format file and will not be processed.", filePath);
                        break;
                    }
                    case TrafficBgl.BGL_TYPE.OTHER_SCENERY:
                    {
                        this._nonTrafficFiles.Add(filePath);
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadFlightPlansFromBGLsInPath(): File {0} is not a traffic BGL and will not be processed.", filePath);
                        break;
                    }
		    case TrafficBgl.BGL_TYPE.TRAFFIC:
                    {
                        try
                        {
                            // Any error from routing or loading, including the unknown traffic
                            // type ArgumentException, is rethrown with the file path and scenery
                            // description.
                            LoadFlightPlans(trafficBgl, flightPlanSoucePathDB);
                        }
                        catch (Exception exception)
                        {
                            throw new InvalidDataException(String.Format("Invalid BGL file {0} found in scenery library entry {1}.  Additional details:\n{2}", filePath, description, ExceptionHandler.FormatException(exception)));
                        }


                        break;
                    }
                    default:
                    {
                        //Note: This enum explicitly handles all possible values.
                        break;
                    }
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AirportCompiler.LoadFlightPlansFromBGLsInPath()");
        }
        #endregion


        /// <summary>
        /// Writes two UTF-8 text files to the application data folder, replacing any earlier
        /// copies: one that each airport's DocumentFlightPlans writes to, followed by a total
        /// flight count line, and one for schedule collisions. The total is the sum of the counts
        /// returned by DocumentFlightPlans, which also receives the full airport map.
        /// </summary>
        private void DocumentAirportSchedules()
        {
            this.SetProgressMessage("Documenting airports and schedules in trace (Note: progress is not reported).");

            int airportSchedules = 0;


            string airportSchedulesPath = _fileHelper.GetStbFamilyAppDataFilePath("AirportFlightPlans.txt", FileHelper.StbFamilyAppDataFolders.NoSubfolders, false);
            TextWriter airportScheduleWriter = new StreamWriter(airportSchedulesPath, false, System.Text.Encoding.UTF8);

            string scheduleCollisionsPath = _fileHelper.GetStbFamilyAppDataFilePath("AirportScheduleCollisions.txt", FileHelper.StbFamilyAppDataFolders.NoSubfolders, false);
            TextWriter scheduleCollisionWriter = new StreamWriter(scheduleCollisionsPath, false, System.Text.Encoding.UTF8);
           
            foreach (var airport in _compiledAirports.Values)
            {
                airportSchedules = airportSchedules + airport.DocumentFlightPlans(airportScheduleWriter, this._compiledAirports);

                // The only caller already requires _traceSchedule, so this check passes whenever
                // the method runs from PerformCompileSteps.
                if( this._traceSchedule ) airport.CheckForScheduleCollisions(scheduleCollisionWriter);
            }
            airportScheduleWriter.WriteLine("Total Flight Count {0}", airportSchedules);

            airportScheduleWriter.Close();
            scheduleCollisionWriter.Close();
           


        }
    }
}
