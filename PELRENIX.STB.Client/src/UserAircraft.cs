/*
 * Tracks the user's aircraft through the phases of a flight and derives its departure and arrival
 * schedule times. The constructor loads a table of states from a CSV file, numbering each row in
 * file order, and then resets the current state. Callers set the airports and position vector,
 * refresh the two cached distances, and pass simulator flags to EvaluateState. EvaluateState turns
 * distance, gear/flaps/lights and the final-call switch into a row lookup, and only moves to a row
 * with a higher sequence, apart from the go-around override. The schedule methods combine settings
 * values with HasPushedBack, IsOnGround, cruiseSpeed and those cached distances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    public class UserAircraft
    {
        // Constants
        private const string STATE_MAP_FILE = @"Data/UserAircraftStates.csv";
        /// <summary>
        /// Seconds, matching SCHEDULE_TIME.absoluteTime. Before pushback it puts departure 600 s in
        /// the future; after pushback it is added to the estimated time spent flying away from the
        /// departure airport.
        /// </summary>
        private const UInt32 DEPARTURE_GROUND_TIME = 600;

        /// <summary>
        /// Row order matters: FindUserState returns the first matching row, and each row's position
        /// sets the sequence that EvaluateState and HasPushedBack compare.
        /// </summary>
        List<USER_STATES_CONFIGURATION> _userStatesMap = new List<USER_STATES_CONFIGURATION>();
        
        // Stateful tracking
        private byte _pushback1Sequence = 0;
        private USER_STATES _currentState = new USER_STATES();
        /// <summary>
        /// Snapshot stored through the fsState property and read by IsOnGround; EvaluateState works
        /// on the snapshot passed to it instead.
        /// </summary>
        private UserAircraft.FS_STATE _state;
        private PELRENIX.Simulator.Objects.Aircraft.SIMPLE_VECTOR _vector;
        /// <summary>
        /// When true, the gear-down flag stands in for the landing-lights input in the takeoff 2
        /// and enroute/landing cases of EvaluateState; it takes precedence over flapsWork.
        /// </summary>
        public bool gearsWork;
        public bool flapsWork;

        // Persisted State information
        private UInt32 _cruiseSpeed = 0;
        private bool _slewActive = false;
        private UInt32 _com1Frequency = 0;
        private double _distanceFromDepartureAirport = 0.0;
        /// <summary>
        /// Starts at MaxValue, so until UpdateArrivalDistance runs the departure airport always
        /// counts as closest, whatever the departure distance is.
        /// </summary>
        private double _distanceToArrivalAirport = double.MaxValue;

        // Flight Plan Residual
        public string sim_FlightPlanDepIcao = null;
        public string sim_FlightPlanArrIcao = null;
        /// <summary>
        /// Null until SetCom1Backup is called, and null again after ClearCom1Backup.
        /// </summary>
        private PELRENIX.FSRadio.BasicRadio _com1UserBackup = null;

        /// <summary>
        /// Static, so a single value is shared by every UserAircraft instance.
        /// </summary>
        private static UInt32? _simObjectId;

        // Public
        public PELRENIX.Simulator.Objects.Flights.InternalData internalData = null;
        /// <summary>
        /// StreamReader throws if the state file is missing, so construction fails without a loaded
        /// table. ResetState runs after loading so the first evaluation starts from "unknown".
        /// </summary>
        public UserAircraft()
        {
            // Load State Machine
            LoadStates();
            ResetState();
        }

        /// <summary>
        /// A sequence of 0 is below every loaded row, since rows are numbered from 1, so the next
        /// matched row is always accepted.
        /// </summary>
        public void ResetState()
        {
            _currentState.fsState = "unknown";
            _currentState.sequence = 0;
        }

        // Returns a newly identified state if one is not in force, or NULL if same as the current state
        public string EvaluateState(ref UserAircraft.FS_STATE fsState, StbSettings settings)
        {
            // Returns the new state name only when the matched row's sequence is strictly greater
            // than the current one; otherwise it returns null and keeps the current state.
            // Example: current sequence 3, match 5, the match is stored and its name returned;
            // match 3 or 2, null is returned. Equal distances fall to the arrival branch.
            bool departureAirportClosest = false;
            bool lightsGearFlaps = false;

            // Orient, based on metrics and climb or descent and arrived at departureAirport
            if (_distanceFromDepartureAirport < _distanceToArrivalAirport)
            {
                departureAirportClosest = true;
                // Near departure, only while in "takeoff 2" does the gear (or flaps, or lights
                // when neither works) drive the composite flag. Example: gearsWork true and
                // gearDown 1 give true even with the lights off.
                if (_currentState.fsState == "takeoff 2")
                {
                    if (gearsWork) { lightsGearFlaps = fsState.gearDown > 0; }
                    else if (flapsWork) { lightsGearFlaps = fsState.flapsDown > 0; }
                    else { lightsGearFlaps = fsState.landingLightsAreOn > 0; }
                }
                else { lightsGearFlaps = fsState.landingLightsAreOn > 0; }
            } 
            else 
            {
                departureAirportClosest = false;
                // Near arrival the same substitution applies in "enroute" and "landing", so gear
                // or flaps can signal the approach on aircraft where they work.
                if (_currentState.fsState == "enroute" || _currentState.fsState == "landing")
                {
                    if (gearsWork) { lightsGearFlaps = fsState.gearDown > 0; }
                    else if (flapsWork) { lightsGearFlaps = fsState.flapsDown > 0; }
                    else { lightsGearFlaps = fsState.landingLightsAreOn > 0; }
                }
                else { lightsGearFlaps = fsState.landingLightsAreOn > 0; }
            }

            // Configurable Final Call Event
            bool finalCallState;
            // Any setting other than AVIONICS_SWITCH, including SEATBELT_SWITCH, falls through to
            // the fasten-belts flag.
            if (settings.finalCallEvent == FINAL_CALL_EVENT.AVIONICS_SWITCH)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UserAircraft.EvaluateState: Using avionics switch as final call event");
                finalCallState = fsState.avionicsCircuitIsOn > 0;
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UserAircraft.EvaluateState: Using seatbelt switch as final call event");
                finalCallState = fsState.fastenBelts > 0;
            }

            USER_STATES nextState = FindUserState(departureAirportClosest, lightsGearFlaps, finalCallState, ref fsState);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateState: Converting departureAirportClosest:{0}, fsState:({1}) to User State ({2}).", departureAirportClosest, fsState, nextState);

            // OVERRIDE: Go around
            if (_currentState.fsState == "landing" && nextState.fsState == "enroute")
            {
                // Checked before the sequence test, which would otherwise reject the move from
                // landing back to enroute whenever the enroute row comes earlier in the file.
                // Setting the sequence to 0 lets whatever row matches next be accepted, and
                // HasPushedBack returns false until then.
                _currentState.fsState = "go around";
                _currentState.sequence = 0;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateState(): Go Around");
                return "go around";
            }

            // Supports the Push State 1 scenario
            if (nextState.sequence > _currentState.sequence)
            {
                // The unknown result has sequence 0, so a failed lookup never replaces a known
                // state.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateState(): New User State in force: ({0}) changed from ({1}).", nextState, _currentState);
                _currentState = nextState;
                return nextState.fsState;

            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateState(): No changed in user state ({0}) to possible new state ({1}).", _currentState, nextState);
                return null;
            }
        }

        /// <summary>
        /// Scans the table for the first row whose eight flags all equal the derived booleans.
        /// Simulator ints count as true when greater than zero, except the engine check, which
        /// needs a value of exactly 1. When no row matches, it returns "unknown" with sequence 0.
        /// </summary>
        private USER_STATES FindUserState(bool departureAirportClosest, bool compositeLightsGearFlaps, bool finalCallState, ref UserAircraft.FS_STATE fsState)
        {
            bool anEngineIsRunning = IsAnEngineRunning(ref fsState);
            foreach (USER_STATES_CONFIGURATION configuraton in _userStatesMap)
            {
                if (configuraton.avionicsOrSeatBelt == finalCallState &&
                    configuraton.departureAirportClosest == departureAirportClosest &&
                    configuraton.engineRunning == anEngineIsRunning &&
                    configuraton.exitOpen == fsState.exitIsOpen > 0 &&
                    configuraton.landingLightsOn == compositeLightsGearFlaps &&
                    configuraton.onGround == fsState.onGround > 0 &&
                    configuraton.parkingBrakeOn == fsState.parkingBrakeIsOn > 0 &&
                    configuraton.pushingBack == fsState.pushingback > 0)
                {
                    USER_STATES found = new USER_STATES();
                    found.fsState = configuraton.state;
                    found.sequence = configuraton.sequence;
                    return found;
                }
            }

            USER_STATES unknown = new USER_STATES();
            unknown.fsState = "unknown";
            unknown.sequence = 0;
            return unknown;
        }

        /// <summary>
        /// Find the state configuration by string name
        /// </summary>
        /// <param name="state"></param>
        /// <returns>It will return an empty or null state configuration item if not found</returns>
        public USER_STATES_CONFIGURATION GetStateConfig(string state)
        {
            // Linear search for the first row whose name matches exactly, case-sensitively. When
            // nothing matches it returns a default struct: null name, sequence 0 and every flag
            // false.
            foreach (USER_STATES_CONFIGURATION item in _userStatesMap)
            {
                if (item.state == state)
                    return item;
            }
            return new USER_STATES_CONFIGURATION();
        }

        #region State File Loading

        /// <summary>
        /// Reads the state file line by line. Blank lines and lines starting with '#' are skipped
        /// without using up a sequence number, so data rows are numbered 1, 2, 3 in file order. The
        /// byte counter wraps after 255 data rows.
        /// </summary>
        private void LoadStates()
        {
            StreamReader sr = new StreamReader(STATE_MAP_FILE, Encoding.UTF8);

            string stateLine = null;
            byte sequence = 0;
            while ((stateLine = sr.ReadLine()) != null)
            {
                stateLine = stateLine.Trim();
                // Trimming first means an indented '#' line is still treated as a comment.
                if (stateLine.Equals("") || stateLine[0] == '#')
                {
                    continue; //skip comment/ empty lines
                }
                sequence++;
                string[] tokens = stateLine.Split(',');
                
                // A row with fewer than nine comma-separated fields makes the constructor throw
                // IndexOutOfRangeException, which stops loading.
                USER_STATES_CONFIGURATION usc = new USER_STATES_CONFIGURATION(stateLine, sequence);
                _userStatesMap.Add(usc);
                if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UserAircraft.LoadStates() Loaded " + usc.ToString());
                if (usc.state == "push back 1")
                    _pushback1Sequence = sequence;
            }
        }
        #endregion

        public bool HasPushedBack()
        {
            if(_currentState.sequence >= _pushback1Sequence)
                return true;
            return false;
        }

        /// <summary>
        /// Used as the divisor in both STB_CALCULATED schedule formulas, in distance units per
        /// hour, so distance / cruiseSpeed * 3600 is a time in seconds.
        /// </summary>
        public UInt32 cruiseSpeed
        {
            get { return _cruiseSpeed; }
            set { _cruiseSpeed = value; }
        }

        public bool slewActive
        {
            get { return _slewActive; }
            set { _slewActive = value; }
        }

        public UInt32 com1Frequency
        {
            get { return _com1Frequency; }
            set { _com1Frequency = value; }
        }

        /// <summary>
        /// The current or matched state: a row name plus its table sequence, and the sequence is
        /// what comparisons use.
        /// </summary>
        public struct USER_STATES
        {
            public string fsState;
            public byte sequence;

            public override string ToString()
            {
                return string.Format("fsState: {0}, sequence: {1}", fsState, sequence);
            }
        }

        public enum FINAL_CALL_EVENT
        {
            AVIONICS_SWITCH = 0,
            SEATBELT_SWITCH = 1,
        }

        /// <summary>
        /// Thirteen 4-byte ints packed with no padding (52 bytes) so the struct can be marshalled
        /// field by field; the field order must match the source buffer. The values are treated as
        /// flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FS_STATE
        {
            public int onGround;
            public int pushingback;
            public int exitIsOpen;
            public int landingLightsAreOn;
            public int parkingBrakeIsOn;
            public int engine1Running;
            public int engine2Running;
            public int engine3Running;
            public int engine4Running;
            public int avionicsCircuitIsOn;
            public int gearDown;
            public int flapsDown;
            public int fastenBelts;

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("OnGround:");
                sb.Append(onGround);
                sb.Append(", pushingBack:");
                sb.Append(pushingback);
                sb.Append(", exitIsOpen:");
                sb.Append(exitIsOpen);
                sb.Append(", landingLightsOn:");
                sb.Append(landingLightsAreOn);
                sb.Append(", parkingBrakeOn:");
                sb.Append(parkingBrakeIsOn);
                sb.Append(", engine1Running:");
                sb.Append(engine1Running);
                sb.Append(", engine2Running:");
                sb.Append(engine2Running);
                sb.Append(", engine3Running:");
                sb.Append(engine3Running);
                sb.Append(", engine4Running:");
                sb.Append(engine4Running);
                sb.Append(", avionicsCircuitOn:");
                sb.Append(avionicsCircuitIsOn);
                sb.Append(", flapsDown:");
                sb.Append(flapsDown);
                sb.Append(", gearDown:");
                sb.Append(gearDown);
                sb.Append(", fastenBelts:");
                sb.Append(fastenBelts);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Each ByValTStr string takes a fixed inline buffer of SizeConst characters. With the
        /// default ANSI charset that is 248 bytes of text followed by three 4-byte unsigned
        /// integers, 260 bytes in total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DESCRIPTION
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftMake;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string aircraftModel;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string aircraftTitle;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string atcId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string atcAirlineName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string flightNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string departureAirport;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string arrivalAirport;
            public UInt32 cruiseSpeed;
            public UInt32 gearsWork;
            public UInt32 flapsWork;

            public override string ToString()
            {
                return string.Format("Type: {0}, Model:{1}, Title:{2}, atcId:{3}, atcAirline:{4}, flightNumber:{5} DepAirport:{6}, ArrAirport:{7}, Cruise:{8}, GearsWork:{9}, FlapsWorks:{10}", aircraftMake, aircraftModel, aircraftTitle, atcId, atcAirlineName, flightNumber, departureAirport, arrivalAirport, cruiseSpeed, gearsWork, flapsWork);
            }
        }

        /// <summary>
        /// absoluteTime is in seconds, as ToStbDateTime shows by passing the Seconds unit; with
        /// Pack = 1 the layout is 4 + 4 + 8 + 4 = 20 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SCHEDULE_TIME
        {
            public int daySeconds;
            public int dayOfTheWeek;
            public long absoluteTime;
            public int timeZone;//-5 for eastern

            public override string ToString()
            {
                return string.Format("daySeconds:{0}, absoluteTime:{1}, weekDay: {2}, timeZone:{3}", daySeconds, absoluteTime, dayOfTheWeek, timeZone);
            }
            public PELRENIX.STB.Utilities.StbDateTimeAdapter ToStbDateTime()
            {
                return new PELRENIX.STB.Utilities.StbDateTimeAdapter((UInt64)absoluteTime, Utilities.InitialiserUnits.Seconds);
            }
        }

        public FSRadio.BasicRadio Com1Backup
        {
            get { return _com1UserBackup; }
        }

        /// <summary>
        /// Replaces any earlier backup with a new radio built from the given BCD frequency.
        /// </summary>
        public void SetCom1Backup(int bcdFrequency)
        {
            _com1UserBackup = new FSRadio.BasicRadio(bcdFrequency,0,true);
        }

        public void ClearCom1Backup()
        {
            _com1UserBackup = null;
        }

        /// <summary>
        /// One parsed CSV row. Its fields are set only in the constructor, so a row never changes
        /// after LoadStates adds it.
        /// </summary>
        public struct USER_STATES_CONFIGURATION
        {
            private bool _departureAirportClosest;
            private bool _exitOpen;
            private bool _parkingBrakeOn;
            private bool _engineRunning;
            private bool _landingLightsOn;
            private bool _onGround;
            private bool _pushingBack;
            private bool _avionicsOrSeatBelt;
            private byte _sequence;
            private string _state;

            public bool departureAirportClosest
            {
                get { return _departureAirportClosest;}
            }

            public bool exitOpen
            {
                get { return _exitOpen; }
            }

            public bool parkingBrakeOn
            {
                get { return _parkingBrakeOn; }
            }

            public bool engineRunning
            {
                get { return _engineRunning; }
            }

            public bool landingLightsOn
            {
                get { return _landingLightsOn; }
            }

            public bool onGround
            {
                get { return _onGround; }
            }

            public bool pushingBack
            {
                get { return _pushingBack; }
            }

            public bool avionicsOrSeatBelt
            {
                get { return _avionicsOrSeatBelt; }
            }

            public byte sequence
            {
                get { return _sequence; }
            }

            public string state
            {
                get { return _state; }
            }

            /// <summary>
            /// Column order is departureAirportClosest, exitOpen, parkingBrakeOn, engineRunning,
            /// landingLightsOn, onGround, pushingBack, avionicsOrSeatBelt, then the name. Example:
            /// "1,0,0,1,0,1,1,0,push back 1" sets departureAirportClosest, engineRunning, onGround
            /// and pushingBack. Fields are not trimmed, so a space after a comma becomes part of
            /// the name, and fields after the ninth are ignored.
            /// </summary>
            public USER_STATES_CONFIGURATION(string composite, byte sequence)
            {
                string[] tokens = composite.Split(',');
                _departureAirportClosest = ToBoolean(tokens[0]);
                _exitOpen = ToBoolean(tokens[1]);
                _parkingBrakeOn = ToBoolean(tokens[2]);
                _engineRunning = ToBoolean(tokens[3]);
                _landingLightsOn = ToBoolean(tokens[4]);
                _onGround = ToBoolean(tokens[5]);
                _pushingBack = ToBoolean(tokens[6]);
                _avionicsOrSeatBelt = ToBoolean(tokens[7]);
                _state = tokens[8];
                _sequence = sequence;
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("departureAirportClosest=");
                sb.Append(_departureAirportClosest);
                sb.Append(", exitOpen=");
                sb.Append(_exitOpen);
                sb.Append(", parkingBrakeOn=");
                sb.Append(_parkingBrakeOn);
                sb.Append(", engineRunning=");
                sb.Append(_engineRunning);
                sb.Append(", landingLightsOn=");
                sb.Append(_landingLightsOn);
                sb.Append(", onGround=");
                sb.Append(_onGround);
                sb.Append(", pushingBack=");
                sb.Append(_pushingBack);
                sb.Append(", avionicsOrSeatBelt=");
                sb.Append(_avionicsOrSeatBelt);
                sb.Append(", state=");
                sb.Append(state);
                sb.Append(", sequence=");
                sb.Append(sequence);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Stores the snapshot that IsOnGround reads; set this before evaluating schedules.
        /// </summary>
        public UserAircraft.FS_STATE fsState
        {
            get { return _state; }
            set { _state = value; }
        }

        public PELRENIX.Simulator.Objects.Aircraft.SIMPLE_VECTOR vector
        {
            get { return _vector; }
            set { _vector = value; }
        }

        public double DistanceFromDepartureAirport
        {
            get { return _distanceFromDepartureAirport; }
        }

        /// <summary>
        /// Needs SetDepartureAirport and the vector set first. The result is rounded to three
        /// decimals, for example 12.34567 becomes 12.346.
        /// </summary>
        public void UpdateDepartureDistance()
        {
            _distanceFromDepartureAirport = Math.Round(_departureAirport.GetDistance(vector.latitude, vector.longitude), 3, MidpointRounding.AwayFromZero);
        }
        

        public double DistanceToArrivalAirport
        {
            get { return _distanceToArrivalAirport; }
        }

        /// <summary>
        /// Needs SetArrivalAirport and the vector set first; until it runs, the distance stays at
        /// MaxValue.
        /// </summary>
        public void UpdateArrivalDistance()
        {
            _distanceToArrivalAirport = Math.Round(_arrivalAirport.GetDistance(vector.latitude, vector.longitude), 3, MidpointRounding.AwayFromZero);
        }

        PELRENIX.Simulator.Objects.Airport _arrivalAirport = null;
        public PELRENIX.Simulator.Objects.Airport ArrivalAirport
        {
            get { return _arrivalAirport; }
        }

        /// <summary>
        /// Fetches the airport by name from the process-wide cache singleton, and replaces any
        /// previous arrival airport.
        /// </summary>
        public void SetArrivalAirport(string airportName)
        {
            PELRENIX.Simulator.Objects.CacheManager cache = PELRENIX.Simulator.Objects.CacheManager.Instance;
            _arrivalAirport = cache.airports.Get(airportName, true);
        }

        PELRENIX.Simulator.Objects.Airport _departureAirport = null;
        public PELRENIX.Simulator.Objects.Airport DepartureAirport
        {
            get { return _departureAirport; }
        }

        public void SetDepartureAirport(string airportName)
        {
            PELRENIX.Simulator.Objects.CacheManager cache = PELRENIX.Simulator.Objects.CacheManager.Instance;
            _departureAirport = cache.airports.Get(airportName, true);
        }

        /// <summary>
        /// Static and nullable: it stays null until some caller assigns it, and it is shared by
        /// every instance.
        /// </summary>
        public static UInt32? simObjectId
        {
            get { return _simObjectId; }
            set { _simObjectId = value; }
        }

        /// <summary>
        /// Matches exactly and case-sensitively: only "1" and "True" give true, and "true", " 1" or
        /// "yes" all give false.
        /// </summary>
        public static bool ToBoolean(string value)
        {
            if (value == "1" || value == "True")
                return true;
            return false;
        }

        /// <summary>
        /// Calculate how close based on distance and altitude to a given latitude and longitude
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <param name="altitude"></param>
        /// <returns></returns>
        public double CalculateDistance(double latitude, double longitude, double altitude)
        {
            // Returns -1 whenever the aircraft's own latitude or longitude is exactly zero, such
            // as before a vector is set. The altitude gap is converted from feet to the distance
            // unit and added rather than combined geometrically. Example: a 6076 ft difference
            // adds about 0.99998.
            if (_vector.latitude == 0 || _vector.longitude == 0)
                return -1;

            double distanceInNm = PELRENIX.Simulator.Objects.Coordinates.CalculateDistance(_vector.latitude, _vector.longitude, latitude, longitude);
            // 6076 feet in a nautical mile
            double altitudeInNm = Math.Abs(_vector.altitude - altitude) * 0.000164579;
            return distanceInNm + altitudeInNm;
        }

        public enum AIRPORTS_TYPE    
        {
            SIM_FLIGHT_PLAN     , //0
            USER_SPECIFIED      , //1
            NO_VALUE            //2
        }

        public enum DEPARTURE_SCHEDULE_TYPE
        {
            STB_CALCULATED      = 0,
            USER_SPECIFIED      = 1,
            NO_VALUE            = 2
        }

        /// <summary>
        /// Only a NullReferenceException falls back to STB_CALCULATED. Enum.ToObject does not check
        /// the value, so a stored 2 (NO_VALUE) or 7 passes through, and EvaluateDepartureSchedule
        /// throws for both.
        /// </summary>
        private DEPARTURE_SCHEDULE_TYPE GetDepartureScheduleStrategy()
        {
            try
            {
                UInt32 value = Properties.Settings.Default.User_DepartureScheduleType;
                return (UserAircraft.DEPARTURE_SCHEDULE_TYPE)Enum.ToObject(typeof(UserAircraft.DEPARTURE_SCHEDULE_TYPE), value);
            }
            catch (NullReferenceException nrEx)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UserAircraft.GetDepartureScheduleStrategy(): Exception received from loading windows properties: {0}", nrEx);
                return UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED;
            }
        }

        /// <summary>
        /// Minutes, since EvaluateDepartureSchedule multiplies it by 60; returns 0 when the
        /// settings lookup throws NullReferenceException.
        /// </summary>
        private int GetDepartureScheduleOffset()
        {
            try
            {
                return Properties.Settings.Default.User_DepartureScheduleOffset;
            }
            catch (NullReferenceException nrEx)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UserAircraft.GetDepartureScheduleOffset(): Exception received from loading windows properties: {0}", nrEx);
                return 0;
            }
        }

        /// <summary>
        /// Returns an absolute time in seconds. With STB_CALCULATED after pushback, a fresh
        /// departure distance of 50 at cruise 300 gives 50/300*3600 + 600 = 1200, so the result is
        /// now - 1200; before pushback it is now + 600. With USER_SPECIFIED, an offset of 15
        /// minutes gives now + 900. Needs DepartureAirport, vector and cruiseSpeed set.
        /// </summary>
        public long EvaluateDepartureSchedule(ref SCHEDULE_TIME now)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.UserAircraft.EvaluateDepartureSchedule() now:{0}", now);
            DEPARTURE_SCHEDULE_TYPE type = GetDepartureScheduleStrategy();
            int flightAbsTime;
            switch (type)
            {
                case DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED:
                    if (HasPushedBack())
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateDepartureSchedule() STB_CALCULATED: User has departed, departure time is in the past");
                        double departureDistance = DepartureAirport.GetDistance(vector.latitude, vector.longitude);
                        double departureElapsed = ((departureDistance / cruiseSpeed) * 3600 + DEPARTURE_GROUND_TIME);
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< EvaluateDepartureSchedule() STB_CALCULATED: departureDistance:{0}, departureElapsed:{1}s", departureDistance, departureElapsed);
                        return now.absoluteTime - (long)departureElapsed;
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< EvaluateDepartureSchedule() STB_CALCULATED: User hasn't departed, departure time set to {0} seconds in the future.", DEPARTURE_GROUND_TIME);
                        return now.absoluteTime + DEPARTURE_GROUND_TIME;
                    }
                case DEPARTURE_SCHEDULE_TYPE.USER_SPECIFIED:
                    flightAbsTime = GetDepartureScheduleOffset() * 60;
                    
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< EvaluateDepartureSchedule() USER_SPECIFIED: Calculating departure time from user departure offset {0}s.", flightAbsTime);
                    return now.absoluteTime + flightAbsTime;
                    
                default:
                    throw new InvalidOperationException("StbClient.UserAircraft.EvaluateDepartureSchedule() Invalid Schedule Type " + type.ToString());
            }
        }

        public enum ARRIVAL_SCHEDULE_TYPE
        {
            STB_CALCULATED      = 0,
            USER_SPECIFIED      = 1,
            NO_VALUE            = 2
        }
        /// <summary>
        /// Same fallback and unchecked conversion as the departure strategy; NO_VALUE or an
        /// out-of-range value reaches the throwing default branch.
        /// </summary>
        private ARRIVAL_SCHEDULE_TYPE GetArrivalScheduleStrategy()
        {
            try
            {
                UInt32 value = Properties.Settings.Default.User_ArrivalScheduleType;
                return (UserAircraft.ARRIVAL_SCHEDULE_TYPE)Enum.ToObject(typeof(UserAircraft.ARRIVAL_SCHEDULE_TYPE), value);
            }
            catch (NullReferenceException nrEx)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("GetArrivalScheduleStrategy(): Exception received from loading windows properties: {0}", nrEx);
                return UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;
            }
        }

        /// <summary>
        /// Time in Minutes
        /// </summary>
        /// <returns></returns>
        private UInt32 GetDefaultFlightTime ()
        {
            // Returns 0 minutes when the settings lookup throws NullReferenceException, so a
            // user-specified arrival then equals the departure time or now.
            try
            {
                return Properties.Settings.Default.User_FlightTime;
            }
            catch (NullReferenceException nrEx)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("GetDepartureScheduleOffset(): Exception received from loading windows properties: {0}", nrEx);
                return 0;
            }
        }

        /// <summary>
        /// For STB_CALCULATED, arrivalScheduleOffset is in seconds. Example: a cached arrival
        /// distance of 150 at cruise 300 gives 1800 + 300 = 2100 s, so on the ground with departure
        /// 10000 the result is 12100. USER_SPECIFIED ignores the offset and uses the settings
        /// flight time.
        /// </summary>
        public long EvaluateArrivalSchedule(ref SCHEDULE_TIME now, long departureScheduleAbsTime, int arrivalScheduleOffset)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.UserAircraft.EvaluateArrivalSchedule now:{0}, departureSchedAbsTime:{1}, arrivalScheduleOffset:{2}", now, departureScheduleAbsTime, arrivalScheduleOffset);
            ARRIVAL_SCHEDULE_TYPE type = GetArrivalScheduleStrategy();
            switch (type)
            {
                case ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED:
                    // Uses the value cached by the last UpdateArrivalDistance call, so refresh it
                    // first; otherwise it is still MaxValue.
                    double arrivalDistance = DistanceToArrivalAirport;
                    double flightTime = ((arrivalDistance / cruiseSpeed) * 3600 + arrivalScheduleOffset);
                    // Ensure that the arrival time is after the departureScheduleAbsTime which may not have been determined yet.
                    if (IsOnGround())
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< EvaluateArrivalSchedule() STB_CALCULATED: User on ground, flightTime:{0}s", flightTime);
                        return departureScheduleAbsTime + (long)flightTime;
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< EvaluateArrivalSchedule() STB_CALCULATED: User airbourne, flightTime:{0}s", flightTime);
                        return now.absoluteTime + (long)flightTime;
                    }
                case ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED:
                    // Minutes times 60, for example 90 becomes 5400 seconds. Adding the uint to a
                    // long produces a long result.
                    uint flightAbsTime = GetDefaultFlightTime() * 60; // in seconds
                    if (IsOnGround())
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< EvaluateArrivalSchedule() USER_SPECIFIED: User on ground, flightTime:{0}s", flightAbsTime);
                        return departureScheduleAbsTime + flightAbsTime;
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< EvaluateArrivalSchedule() USER_SPECIFIED: User airbourne, flightTime:{0}s", flightAbsTime);
                        return now.absoluteTime + flightAbsTime;
                    }
                default:
                    throw new InvalidOperationException("StbClient.UserAircraft.EvaluateArrivalSchedule() Invalid Schedule Type " + type.ToString());
            }

        }

        /// <summary>
        /// Convert.ToBoolean treats any nonzero value as true, negative values included, unlike the
        /// greater-than-zero tests in FindUserState.
        /// </summary>
        public bool IsOnGround()
        {
            return Convert.ToBoolean(_state.onGround);
        }

        /// <summary>
        /// Counts an engine only when its flag is exactly 1, so a value of 2 does not count.
        /// </summary>
        public static bool IsAnEngineRunning(ref UserAircraft.FS_STATE userStateGroup)
        {
            if (userStateGroup.engine1Running == 1 ||
                 userStateGroup.engine2Running == 1 ||
                 userStateGroup.engine3Running == 1 ||
                 userStateGroup.engine4Running == 1)
                return true;
            return false;
        }

        /// <summary>
        /// The same comparison EvaluateState uses to orient itself; equal distances give false,
        /// which means the arrival side.
        /// </summary>
        public bool IsClosestToDeparture()
        {
            if (_distanceFromDepartureAirport < _distanceToArrivalAirport)
                return true;
            return false;
        }
    }

}
