/*
 * Models one airport for the traffic board: its position, altitude, arrival and departure counts,
 * runways, parking spots and the flight plans of each visiting aircraft, keyed by registration.
 * Flight plans and parking live either in memory or as a BACKING_STORE_INDEX into a store reached
 * through CacheManager. Lookups load them on demand through the private Load…ToCache methods, and
 * the Save methods write them out through an agent and replace the index. Schedule matching
 * converts simulator AI times into minutes inside each plan's repeat period and picks the plan
 * with the smallest gap, allowing for wrap-around at the period boundary. The counts change
 * through the Increase and Decrease methods and AddFlightPlan, and the Decrease methods report
 * whether the airport still has flights.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using PELRENIX.STB.Utilities;
using Messages = PELRENIX.STB.Messages;
using Utilities = PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects {
    /// <summary>
    /// Marked serialisable, so every field, including any loaded flight plans, parking and runways,
    /// goes into a serialised Airport.
    /// </summary>
    [Serializable]
    public sealed class Airport {
        public const ushort EXCLUSION_ZONE_RADIUS = 10;
        /// <summary>
        /// Largest gap in minutes between the AI aircraft's estimated event and a plan's scheduled
        /// time that both FindCurrentSchedule variants accept; a larger best gap makes them return
        /// null.
        /// </summary>
        public const ushort FLIGHT_PLAN_DELTA_MAX = 2;

        /// <summary>
        /// A latitude and longitude that are both zero are read as "no position known": GetDistance
        /// then returns 0, and SetArrivalsCount is allowed only in that state.
        /// </summary>
        private double _latitude = 0;
        private double _longitude = 0;
        /// <summary>
        /// Whole metres or feet as given in the source string; the string constructor drops any
        /// fractional part before storing it.
        /// </summary>
        private short _altitude = 0;
        /// <summary>
        /// Both counts are shorts that the Decrease methods may take below zero; the BELOW_ZERO
        /// outcome reports that, and the negative value is left in place.
        /// </summary>
        private short _arrivalsCount = 0;
        private short _departuresCount = 0;
        private string _icaoCode;
        private string _description;
        /// <summary>
        /// Offset and length of this airport's serialised flight plans in the backing store. A
        /// length of zero means nothing is stored, and LoadFlightPlansToCache returns without
        /// loading.
        /// </summary>
        private Cache.BACKING_STORE_INDEX _fpIndex = new Cache.BACKING_STORE_INDEX(0,0);
        /// <summary>
        /// Stays null until AddRunways is called and after ClearRunways; the runway searches and
        /// ToString check for null.
        /// </summary>
        private Runway[] _runways = null;
        /// <summary>
        /// Same role as the flight plan index, but for the parking backing store; a length of zero
        /// means no stored parking.
        /// </summary>
        private Cache.BACKING_STORE_INDEX _parkingIndex = new Cache.BACKING_STORE_INDEX(0,0);
        /// <summary>
        /// Null means parking is not loaded. GetParking, FindNearestGate and GetAllParking load it
        /// from the store on first use and keep it afterwards.
        /// </summary>
        private Dictionary<string, Parking> _parking = null;

        public string icaoCode { get { return _icaoCode; } }
        public string description { get { return _description; } set { _description = value; } }
        public double latitude { get { return _latitude; } }
        public double longitude { get { return _longitude; } }
        public short altitude { get { return _altitude; } }
        public short arrivalsCount { get { return _arrivalsCount; } }
        public short departuresCount { get { return _departuresCount; } }
        public Cache.BACKING_STORE_INDEX flightPlanIndex { get { return _fpIndex; } }
        public Cache.BACKING_STORE_INDEX parkingIndex { get { return _parkingIndex; } }

        /// <summary>
        /// Flight plans per aircraft registration. Null means not loaded, cleared, or no plans
        /// stored; the lookup methods try a load whenever they find it null.
        /// </summary>
        public Dictionary<string, AirportFlightPlans> _flightPlans = null;


        #region Constructors.
        /// <summary>
        /// Builds an airport from text fields. Latitude and longitude are parsed with the Language
        /// number format, and a failure there propagates unchanged. Altitude failures are wrapped
        /// in an InvalidCastException that names the airport.
        /// </summary>
        public Airport(string icaoName, string description, string latitude, string longitude, string altitude) {
            _icaoCode = icaoName;
            _description = description;

            _latitude = Convert.ToDouble(latitude, Messages.Language.fsNFI);
            _longitude = Convert.ToDouble(longitude, Messages.Language.fsNFI);

            try {
                // Convert cannot handle fractional altitudes (290.81), so the fraction is dropped.
                int index = altitude.IndexOf('.');

                // The altitude is cut at the first dot, with no rounding: "290.81" becomes "290"
                // and then 290, and "-12.9" becomes -12. Text that is not a whole number, or a
                // value outside the short range, makes Convert throw, and the catch below wraps
                // that.
                if (index == -1)
                {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("FSObjects.Airport.ctor: Whole number used for altitude {0} at {1}.", altitude, icaoName);
                    _altitude = Convert.ToInt16(altitude);
                }
                else
                {
                    string integerPart = altitude.Substring(0, index);
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("FSObjects.Airport.ctor: FP number altitude rounded down from {0} to {1} at {2}.", altitude, integerPart, icaoName);
                    _altitude = Convert.ToInt16(integerPart);
                }
            }
            catch (Exception ex) {
                // The message uses the description argument and the icaoCode property. Both are
                // already assigned above, so they are filled in even when the parse fails.
                string message = string.Format("Altitude {0} is invalid at airport {1} ({2}).", altitude, description, icaoCode);

                throw new InvalidCastException(message, ex);
            }
        }


        /// <summary>
        /// Count-based constructor. Position and altitude stay zero, so SetArrivalsCount is allowed
        /// later. Departures start at 9999, so the decrease methods cannot report NO_FLIGHTS until
        /// departures also drop below 1.
        /// </summary>
        public Airport(string icaoName, string description, short arrivalsCount) {
            _icaoCode = icaoName;
            _description = description;

            _arrivalsCount = arrivalsCount;
            _departuresCount = 9999;
        }


        /// <summary>
        /// Minimal airport: the code doubles as the description, and all counts, coordinates and
        /// indexes are zero.
        /// </summary>
        public Airport(string icaoName) {
            _icaoCode = icaoName;
            _description = icaoName;
        }
        #endregion


        #region Airport maintenance.
        /// <summary>
        /// Drops only the in-memory plans. The index is kept, so the next lookup reloads the same
        /// plans from the backing store.
        /// </summary>
        public void ClearFlightPlans() {
            _flightPlans = null;
        }


        /// <summary>
        /// With a zero-length index every later LoadFlightPlansToCache returns at once, so lookups
        /// see no plans until SaveFlightPlan records a new location.
        /// </summary>
        public void ClearFlightPlanIndex() {
            _fpIndex = new Cache.BACKING_STORE_INDEX(0, 0);
        }


        /// <summary>
        /// De-serialises the given flight plans and assigns them to this airport.
        /// </summary>
        public void SetFlightPlans(ref byte[] serialisedPlans) {
            // The bytes must hold a serialised Dictionary<string, AirportFlightPlans>; any other
            // type makes the cast throw InvalidCastException. Existing plans are replaced, and the
            // counts and index are not touched.
            _flightPlans = (Dictionary<string, AirportFlightPlans>)Utilities.FileHelper.Deserialise(serialisedPlans);
        }

        
        /// <summary>
        /// De-serialises the given parking and assigns it to this airport.
        /// </summary>
        public void SetParking(ref byte[] serialisedParking) {
            // Same contract as SetFlightPlans, for a Dictionary<string, Parking>; any previously
            // loaded parking is replaced.
            _parking = (Dictionary<string, Parking>)Utilities.FileHelper.Deserialise(serialisedParking);
        }


        /// <summary>
        /// After this, lazy parking loads find a zero length and leave _parking null until
        /// SaveParking records a new index.
        /// </summary>
        public void ClearParkingIndex() {
            _parkingIndex = new Cache.BACKING_STORE_INDEX(0, 0);
        }

        public void ClearParking() {
            _parking = null;
        }


        /// <summary>
        /// Private method to load prior serialised flight plans for this airport.
        /// </summary>
        private void LoadFlightPlansToCache()
        {
            // Reads this airport's flight plans through the CacheManager singleton into
            // _flightPlans. _flightPlans stays null when nothing is stored or no store is
            // attached. It throws when the cache is being compiled or reports an unknown failure.
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> Airport.LoadFlightPlansToCache: Loading data for {0} at {1}.", _icaoCode, _fpIndex.Offset);
            if (_fpIndex.Length == 0)
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.LoadFlightPlansToCache: No flight plans exist for {0}.", _icaoCode);
                return;
            }

            CacheManager cm = CacheManager.Instance;

            // The index is passed by reference, so the cache call is able to change _fpIndex as
            // well as read it.
            byte[] serialisedFlightPlans = cm.flightPlans.GetSerialisedObject(ref _fpIndex);
            // A one-byte result is a LOAD_FAILURES code, not a serialised object; only longer
            // arrays reach the deserialiser below.
            if (serialisedFlightPlans.Length == 1)
            {
                CacheManager.LOAD_FAILURES loadFailure = (CacheManager.LOAD_FAILURES)serialisedFlightPlans[0];
                switch (loadFailure)
                {
                    // With no store attached the method returns quietly, leaving _flightPlans
                    // null, so callers behave as if the airport has no plans.
                    case CacheManager.LOAD_FAILURES.NO_BACKING_STORE:
                        if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.LoadFlightPlansToCache: The flight plan backing store is not attached at {0}.", _icaoCode);
                        return;

                    // A user-facing exception asks for a restart while the cache is compiling. Any
                    // other one-byte code is treated as an unknown error.
                    case CacheManager.LOAD_FAILURES.COMPILING:
                        throw new Utilities.StbUserException("Airport.LoadFlightPlansToCache: The airport cache is being compiled.  Please restart SuperTrafficBoard when complete.");
                    default:
                        throw new InvalidOperationException(string.Format("Airport.LoadFlightPlansToCache: Unknown error while loading flight plans for airport {0}.", _icaoCode));
                }
            }

            // Replaces any existing dictionary; the trace line below reads Count, so a
            // deserialised null would fail there.
            _flightPlans = (Dictionary<string, AirportFlightPlans>)Utilities.FileHelper.Deserialise(serialisedFlightPlans);
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.LoadFlightPlansToCache: Loaded flight plans for {0}, aircraft {1}.", _icaoCode, _flightPlans.Count);
        }


        /// <summary>
        /// Persists the flight plans for this airport.  Does not update the settings file (flightplans.cch)
        /// </summary>
        public void SaveFlightPlan(LocalFlightPlanAgent fpAgent) {
            // With no plans in memory there is nothing to write, and the existing index is kept
            // rather than reset.
            if (_flightPlans == null) return;

            // The agent writes the dictionary and returns where it went; storing that index is
            // what lets a later LoadFlightPlansToCache find these plans.
            _fpIndex = fpAgent.WriteToBackingStore(_flightPlans);
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.SaveFlightPlans: Airport {0} has flight plan cache object size {1}.", _icaoCode, _fpIndex.Length);
        }


        /// <summary>
        /// Persists the parking parkings for this airport.  Does not update the settings file (parking.bch)
        /// </summary>
        public void SaveParking(LocalParkingAgent parkingAgent) {
            // Same pattern as SaveFlightPlan: no in-memory parking means no write and an unchanged
            // _parkingIndex.
            if (_parking== null) return;

            _parkingIndex = parkingAgent.WriteToBackingStore(_parking);
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.SaveParking: Airport {0} has parking cache object size {1}.", _icaoCode, _parkingIndex.Length);
        }
        #endregion


        #region General.
        /// <summary>
        /// The two shorts are added as int, so the sum cannot overflow even when both counts are
        /// near the short limit.
        /// </summary>
        public int totalFlights { get { return _arrivalsCount + _departuresCount; } }


        /// <summary>
        /// ToString() uses the current culture, so a comma decimal separator is turned into a dot:
        /// 51,5 becomes "51.5".
        /// </summary>
        public string GetFSLatitude() {
            string lat = _latitude.ToString().Replace(",", ".");

            return lat;
        }


        public string GetFSLongitude() {
            string lon = _longitude.ToString().Replace(",", ".");

            return lon;
        }


        /// <summary>
        /// Board label. For a normal airport with prefixes "A:" and "D:" and counts 3 and 4 it
        /// gives "desc (A:3, D:4)". The special "_ALL" airport shows only its arrivals count and
        /// ignores both prefixes.
        /// </summary>
        public string ToString(string arrivalsPrefix, string departuresPrefix) {
            if (!_icaoCode.Equals("_ALL"))
            {
                StringBuilder bu = new StringBuilder(40);
                bu.Append(_description);
                bu.Append(" (");
                bu.Append(arrivalsPrefix);
                bu.Append(_arrivalsCount);
                bu.Append(", ");
                bu.Append(departuresPrefix);
                bu.Append(_departuresCount);
                bu.Append(")");

                return bu.ToString();
            }
            else
                return string.Format("{0} ({1})", _description, _arrivalsCount);
        }


        /// <summary>
        /// Diagnostic form used by the trace lines; the runway count appears only once runways have
        /// been added.
        /// </summary>
        public override string ToString() {
            StringBuilder bu = new StringBuilder(40);
            bu.Append(_description);
            bu.Append(" (");
            bu.Append(icaoCode);
            bu.Append(", Alt:");
            bu.Append(_altitude);
            bu.Append(", A:");
            bu.Append(_arrivalsCount);
            bu.Append(", D:");
            bu.Append(_departuresCount);
            if (_runways != null)
            {
                bu.Append(", R:");
                bu.Append(_runways.Length);
            }
            bu.Append(")");

            return bu.ToString();
        }


        public string ToDescriptiveString() {
            return string.Format("{0} ({1})", _description, _icaoCode);
        }


        /// <summary>
        /// Equal when the ICAO codes match by ordinal string comparison. This overload does not
        /// override object.Equals, so collections still use reference equality. A null argument
        /// throws a NullReferenceException.
        /// </summary>
        public bool Equals(Airport comparisonAirport) {
            if (_icaoCode == comparisonAirport.icaoCode)
                return true;

            return false;
        }


        /// <summary>
        /// Linear, case-sensitive search on runway designation that returns the first match; null
        /// when runways are not loaded or no designation matches.
        /// </summary>
        public Runway GetRunway(string name) {
            if (_runways == null) return null;

            Runway runway = null;
            for (int i = 0; i < _runways.Length; i++)
            {
                if (_runways[i].designation.Equals(name))
                {
                    runway = _runways[i];
                    break;
                }
            }

            return runway;
        }


        /// <summary>
        /// Strips one trailing letter and multiplies by ten: "27L" gives 27 and then 270.0, and
        /// "09" gives 90.0. The number is parsed in the current culture, and an empty name throws
        /// when the last character is checked.
        /// </summary>
        public static double EstimateRunwayHeading(string runwayName) {
            double rh2;

            if (char.IsLetter(runwayName, runwayName.Length - 1))
                rh2 = double.Parse(runwayName.Substring(0, runwayName.Length - 1));
            else
                rh2 = double.Parse(runwayName);

            return rh2 * 10.0;
        }


        /// <summary>
        /// Private method to load serialised parking from back store to this airport instance.
        /// </summary>
        private void LoadParkingToCache() {
            // Parking counterpart of LoadFlightPlansToCache, with the same protocol: a zero-length
            // index or a missing store leaves _parking null, a compiling cache raises a user
            // exception, and other one-byte codes throw.
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> LoadParkingToCache: Loading parking data for {0} at {1}.", _icaoCode, _parkingIndex.Offset);
            if (_parkingIndex.Length == 0)
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.LoadParkingToCache: No parking data exists for {0}.", _icaoCode);
                return;
            }

            CacheManager cm = CacheManager.Instance;

            // Passed by reference, as for flight plans, so the cache call is able to update
            // _parkingIndex.
            byte[] serialisedParking = cm.parking.GetSerialisedObject(ref _parkingIndex);
            if (serialisedParking.Length == 1)
            {
                CacheManager.LOAD_FAILURES loadFailure = (CacheManager.LOAD_FAILURES)serialisedParking[0];
                switch (loadFailure)
                {
                    case CacheManager.LOAD_FAILURES.NO_BACKING_STORE:
                        if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.LoadParkingToCache: The flight plan backing store is not attached at {0}.", _icaoCode);
                        return;

                    case CacheManager.LOAD_FAILURES.COMPILING:
                        throw new Utilities.StbUserException("Airport.LoadParkingToCache: The airport cache is being compiled.  Please restart SuperTrafficBoard when complete.");
                    default:
                        throw new InvalidOperationException(string.Format("Airport.LoadParkingToCache: Unknown error while loading flight plans for airport {0}.", _icaoCode));
                }
            }

            // On success the parking stays loaded for later GetParking, FindNearestGate and
            // GetAllParking calls.
            _parking = (Dictionary<string, Parking>)Utilities.FileHelper.Deserialise(serialisedParking);
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< LoadParkingToCache: Loaded serialised parking object for {0}, positions {1}.", _icaoCode, _parking.Count);
        }


        /// <summary>
        /// Returns the parking entry for the name after a lazy load. The result is null when no
        /// parking data can be loaded or the name is not a key; a null name makes the dictionary
        /// throw.
        /// </summary>
        public Parking GetParking(string name) {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> Airport.GetParking at {0}.", _icaoCode);

            // Lazy load.
            if (_parking == null) {
                LoadParkingToCache();
                if (_parking == null) {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.GetParking No parking data at {0}.", _icaoCode);
                    return null;
                }
            }

            Parking p;
            // TryGetValue leaves p null when the key is absent, so a missing spot and missing data
            // both return null.
            _parking.TryGetValue(name, out p); ;

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.GetParking.");
            return p;
        }


        /// <summary>
        /// Zero for an airport with no position; otherwise the result comes straight from
        /// Coordinates.CalculateDistance, in its units.
        /// </summary>
        public double GetDistance(double latitude, double longitude) {
            if (_latitude == 0 && _longitude == 0)
                return 0;

            double dist = Coordinates.CalculateDistance(_latitude, _longitude, latitude, longitude);

            return dist;
        }


        /// <summary>
        /// The zero-position check runs first, so an "_ALL" airport with zero coordinates returns 0
        /// rather than MaxValue. An "_ALL" airport with a position is always reported as infinitely
        /// far.
        /// </summary>
        public double GetDistance(Aircraft.WORLD_COORDINATES point) {
            if (_latitude == 0 && _longitude == 0)
                return 0;

            if (_icaoCode == "_ALL")
                return double.MaxValue;

            double dist = Coordinates.CalculateDistance(_latitude, _longitude, point.latitude, point.longitude);

            return dist;
        }


        /// <summary>
        /// Result of a decrease: the airport still has flights, has none left (both counts below
        /// 1), or the decremented count went negative.
        /// </summary>
        public enum DECREASE_MOVEMENT_OUTCOME {
            HAS_FLIGHTS,                            // >0
            NO_FLIGHTS,                             // =0
            BELOW_ZERO                              // <0
        }
        

        /// <summary>
        /// An airport with a null code is left unchanged and reported as HAS_FLIGHTS. Example:
        /// arrivals 1 and departures 0 gives arrivals 0 and NO_FLIGHTS; a second call gives -1 and
        /// BELOW_ZERO.
        /// </summary>
        public DECREASE_MOVEMENT_OUTCOME DecreaseArrivalsCount() {
            if (_icaoCode == null)
                return DECREASE_MOVEMENT_OUTCOME.HAS_FLIGHTS;                   // They could actually have counts less than zero, but if so we
                                                                                // don't want to remove them.

            _arrivalsCount--;
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("DecreaseArrivalsCount: Arrivals count now {0} at {1}", _arrivalsCount, this);
            // The negative check comes before the NO_FLIGHTS check, so a negative arrivals count
            // always reports BELOW_ZERO whatever the departures are.
            if (_arrivalsCount < 0) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("DecreaseArrivalusCountSPOT: Arrivals count gone negative at {0}", this);
                return DECREASE_MOVEMENT_OUTCOME.BELOW_ZERO;
            }
            else if (_departuresCount < 1 && _arrivalsCount < 1) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport {0} ({1}) no longer has any listed flights.", _description, _icaoCode);
                return DECREASE_MOVEMENT_OUTCOME.NO_FLIGHTS;
            }
            else
                return DECREASE_MOVEMENT_OUTCOME.HAS_FLIGHTS;
        }


        /// <summary>
        /// Unlike DecreaseArrivalsCount there is no null-code guard; the decrement always happens,
        /// with the same three-way outcome.
        /// </summary>
        public DECREASE_MOVEMENT_OUTCOME DecreaseDeparturesCount() {
            _departuresCount--;
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("DecreaseDeparturesCount: Departures count now {0} at {1}", _departuresCount, this);
            if (_departuresCount < 0) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("DecreaseDeparturesCount SPOT: Departures count gone negative at {0}", this);
                return DECREASE_MOVEMENT_OUTCOME.BELOW_ZERO;
            }
            else if (_departuresCount < 1 && _arrivalsCount < 1) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport {0} ({1}) no longer has any listed flights.", _description, _icaoCode);
                return DECREASE_MOVEMENT_OUTCOME.NO_FLIGHTS;
            }
            else
                return DECREASE_MOVEMENT_OUTCOME.HAS_FLIGHTS;
        }


        /// <summary>
        /// Only counts when the airport has a code, matching the guard in DecreaseArrivalsCount.
        /// </summary>
        public void IncreaseArrivalsCount() {
            if (_icaoCode != null)
            {
                _arrivalsCount++;
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("IncreaseArrivalsCount: Arrivals count now {0} at {1}", _arrivalsCount, this);
            }
        }


        /// <summary>
        /// No null-code guard; the increment always happens and is traced.
        /// </summary>
        public void IncreaseDeparturesCount() {
            _departuresCount++;
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("IncreaseDeparturesCount: Departures count now {0} at {1}", _departuresCount, this);
        }


        /// <summary>
        /// Untraced increments, used by AddFlightPlan when many plans are loaded in a row.
        /// </summary>
        public void IncreaseArrivalsCountNoTrace() {
            _arrivalsCount++;
        }


        public void IncreaseDeparturesCountNoTrace() {
            _departuresCount++;
        }


        /// <summary>
        /// Resets both counts without touching plans or indexes.
        /// </summary>
        public void ClearCounts() {
            _arrivalsCount = 0;
            _departuresCount = 0;
        }


        /// <summary>
        /// Allowed only for airports with no position, where counts come from the loaded file. Any
        /// positioned airport throws an ArgumentException with the localised
        /// AIRPORT_SET_ARRIVALS_ERROR text.
        /// </summary>
        public void SetArrivalsCount(short value) {
            // Special case: Not loaded via the village database, but with counts instead (FLB file)
            if (_latitude == 0 && _longitude == 0)
                _arrivalsCount = value;
            else
            {
                string[] subs = new string[3] { _icaoCode, _description, value.ToString() };
                throw new ArgumentException(Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.AIRPORT_SET_ARRIVALS_ERROR));
            }
        }


        /// <summary>
        /// Overwrites both counts with no range checks; negative values are stored as given.
        /// </summary>
        public void SetMovementCounts(short arrivals, short departures) {
            _arrivalsCount = arrivals;
            _departuresCount = departures;

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("SetMovementCounts: Aiport {0}", this);
        }


        /// <summary>
        /// Searches the indicated aircraft for an arrival plan that matches the ID.  Is used when I am searching
        /// for the previous arrival plan. 
		/// Before you say this is an unnecessary chore, the previous arrival airport may have issued a different 
		/// aircraft, so I can't chase the previous plan ID all the way down - it might not be there diring a 
		/// departure.
        /// </summary>
        /// <param name="aircraftReg"></param>
        /// <param name="planId"></param>
        /// <returns></returns>
        public FlightPlan FindPreviousArrivalPlan(string aircraftReg, uint planId) {
            // If the plans were not already in memory they are loaded here and dropped again in
            // the finally block. An airport whose plans were already loaded keeps them.
            bool removeFlightPlansAfter = false;
            if (_flightPlans == null) {
                LoadFlightPlansToCache();
                removeFlightPlansAfter = true;
            }

            try
            {
                // Locate the aircraft registration.
                AirportFlightPlans afp;
                // _flightPlans can still be null after the load: the index may be empty or no
                // store attached. Both cases count as "aircraft not found".
                if (_flightPlans == null || !_flightPlans.TryGetValue(aircraftReg, out afp))
                {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindPreviousArrivalPlan: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", aircraftReg, _icaoCode, _description);
                    return null;
                }

                // Search for the arrival plan.
                FlightPlan fp = null;
                // The first arrival plan whose id matches wins; null is returned when none
                // matches.
                foreach (FlightPlan target in afp.Arrivals)
                {
                    if (target.id == planId)
                    {
                        fp = target;
                        break;
                    }
                }

                if (fp == null)
                {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindPreviousArrivalPlan: SPOT Flight plan {0} not found in the arrivals for aircraft {1} at {2} ({3})", planId, aircraftReg, _icaoCode, _description);
                }

                return fp;
            }
            finally {
                // Runs on every exit path, including the early null return and any exception, so a
                // temporary load never stays cached.
                if (removeFlightPlansAfter) {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindPreviousArrivalPlan: Removed flight plans from cache for airport {0}", this);
                    _flightPlans = null;
                }
            }
        }


        /// <summary>
        /// Searches the indicated aircraft for an arrival plan that matches the ID.  Is used when I am searching
        /// for the next departure plan. 
		/// Before you say this is an unnecessary chore, the next departure airport may be lighting a different 
		/// aircraft, so I can't chase the next plan ID all the way down - it might not be there diring an arrival.
        /// </summary>
        /// <param name="aircraftReg"></param>
        /// <param name="planId"></param>
        /// <returns></returns>
        public FlightPlan FindNextDeparturePlan(string aircraftReg, uint planId) {
            // Same temporary-load pattern as FindPreviousArrivalPlan, but the search runs over the
            // aircraft's departures.
            bool removeFlightPlansAfter = false;
            if (_flightPlans == null) {
                LoadFlightPlansToCache();
                removeFlightPlansAfter = true;
            }

            try
            {
                // Locate the aircraft registration.
                AirportFlightPlans afp;
                if (_flightPlans == null || !_flightPlans.TryGetValue(aircraftReg, out afp))
                {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindNextDeparturePlan: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", aircraftReg, _icaoCode, _description);
                    return null;
                }

                // Search for the departure plan.
                FlightPlan fp = null;
                // The first departure plan with the matching id is returned; null if none.
                foreach (FlightPlan target in afp.Departures)
                {
                    if (target.id == planId) {
                        fp = target;
                        break;
                    }
                }

                if (fp == null)
                {
                     if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindNextDeparturePlan: SPOT Flight plan {0} not found in the departures for aircraft {1} at {2} ({3})", planId, aircraftReg, _icaoCode, _description);
                }

                return fp;
            }
            finally {
                if (removeFlightPlansAfter) {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindNextDeparturePlan: Removed flight plans from cache for airport {0}", this);
                    _flightPlans = null;
                }
            }
        }


        #region MSFS legacy BGLs.
        /// <summary>
        /// Locates the best flight plan, given a system time measured as:
        /// isDeparture = true: Arrival time at this airport.
        /// isDeparture = false:  Departure time from this airport.
        /// Maximum heap objects = fpMatch + schedule
        /// </summary>
        /// <param name="fsAiData">External aircraft data read from the simulator for this airport.</param>
        /// <param name="isDeparture">True if searching for a departure airport: we are arriving.</param>
        public FlightSchedule FindCurrentSchedule(ref Aircraft.AI_FIXED_DATA_GROUP fsAiData, bool isDeparture) {
            // Flight plans are read lazily; only once has this member been called.
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> Airport.FindCurrentSchedule: Finding best schedule for AI flight {0} at airport {1}, isDeparture {2}", fsAiData, this, isDeparture);
            // Plans loaded here stay in memory, unlike the temporary loads in the Find…Plan
            // methods.
            if (_flightPlans == null) LoadFlightPlansToCache();

            // Locate the aircraft registration.
            AirportFlightPlans afp;
            // Plans are keyed by the simulator's ATC id for the aircraft; an unknown id gives null
            // before any timing work.
            if (_flightPlans == null || !_flightPlans.TryGetValue(fsAiData.atcID, out afp))
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.FindCurrentSchedule: SPOT Aircraft registration {0} not found in the visting aircraft list at airport {1} ({2})", fsAiData.atcID, _icaoCode, _description);
                return null;
            }

            // Setup the search criteria.
            int aiEstEvent;             // Estimated arrival time or departure time, depending on isDeparture.
            long aiEstEventAbsZulu;     // Ditto.
            List<FlightPlan> schedules; // Departures or Arrivals based on isDeparturel schedules to search.
            string searchIcao;          // Airport ICAO  IFF !isDeparture filter FPs to those for the indicated ICAO.
            
            // When isDeparture is set, this airport is the origin: its departures are searched for
            // plans flying to the AI's arrival airport. Otherwise its arrivals from the AI's
            // departure airport are searched. aiEstEvent is in minutes from midnight Zulu and may
            // exceed 1440 when the estimate runs past midnight.
            if (isDeparture) {
                schedules = afp.Departures;
                searchIcao = fsAiData.arrivalIcao;
                aiEstEvent = (fsAiData.daySecondsZ + fsAiData.estDeparture) / 60;
                // Absolute time in seconds plus the estimate in seconds; only the multi-week
                // periods below use it.
                aiEstEventAbsZulu = fsAiData.absoluteTime + fsAiData.estDeparture;
            }
            else {
                schedules = afp.Arrivals;
                searchIcao = fsAiData.departureIcao;
                aiEstEvent = (fsAiData.daySecondsZ + fsAiData.estArrival) / 60;
                aiEstEventAbsZulu = fsAiData.absoluteTime + fsAiData.estArrival;
            }

            int deltaMinutes = int.MaxValue;        // Return value.
            FlightPlan bestMatch = null;            // Intermediate return value.

            foreach (FlightPlan aPlan in schedules)
            {
                // Both the remote airport and the aircraft title must match exactly; plans failing
                // either filter never become the best match.
                if (aPlan.remoteAirport != searchIcao) continue;            // Invalid flight, so ignore it!
                if (aPlan.aircraftTitle != fsAiData.aircraftTitle) continue;   // Aircraft type mismatch so ignore this plan.

                int planEstEvent;           // Estimated arrival time or departure time, depending on isDeparture.
                if (isDeparture)
                    planEstEvent = aPlan.time.departureTime;
                else
                    planEstEvent = aPlan.time.arrivalTime; ;

                int deltaMinutesForPlan = 0;
                int daySecondsZMins = fsAiData.daySecondsZ / 60;

                // Turns the AI event into minutes since the start of the plan's repeat period, so
                // it can be compared with the plan's own event minute in that period.
                switch (aPlan.time.repeatPeriod) {
                    case FsScaledTime.REPEAT_PERIOD.ONE_HOUR:
                    case FsScaledTime.REPEAT_PERIOD.TWO_HOURS:
                    case FsScaledTime.REPEAT_PERIOD.THREE_HOURS:
                    case FsScaledTime.REPEAT_PERIOD.FOUR_HOURS:
                    case FsScaledTime.REPEAT_PERIOD.SIX_HOURS:
                    case FsScaledTime.REPEAT_PERIOD.TWELVE_HOURS: 
                        // Sub-day periods keep only the remainder of aiEstEvent divided by the
                        // period's length in MINUTES_IN_PERIOD.
                        deltaMinutesForPlan = aiEstEvent % FsScaledTime.MINUTES_IN_PERIOD[(int)aPlan.time.repeatPeriod];
                        break;

                    case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                        // An event at minute 1500 becomes 60. Because the test is greater-than,
                        // exactly 1440 is kept as 1440.
                        deltaMinutesForPlan = aiEstEvent;
                        if (deltaMinutesForPlan > 1440) deltaMinutesForPlan %= 1440;

                        break;
                    case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                        // Example: plan day 2 and aiEstEvent 600 give 2*1440 + 600 = 3480 minutes
                        // into the week. Values above 10080 are reduced by the modulus, while
                        // exactly 10080 is kept.
                        int aiPlanWeekDay = FsTime.ConvertSimDayToPlanDay(fsAiData.weekDayZ);
                        // Translate the Zulu days into our own month centric days
                        deltaMinutesForPlan = aiPlanWeekDay * 1440 + aiEstEvent;
                        if (deltaMinutesForPlan > 7 * 1440) deltaMinutesForPlan %= 7 * 1440;

                        break;

                    case FsScaledTime.REPEAT_PERIOD.TWO_WEEKS:
                    case FsScaledTime.REPEAT_PERIOD.FIVE_WEEKS:
                    case FsScaledTime.REPEAT_PERIOD.EIGHT_WEEKS:
                        // We find where we are in the period by dividing the absolute day in the current period.
                        // Timespan to convert absolute zulu to day timespan absolute Zulu time.  This is days since Jan 00. looking forward from the ticks.
                        ulong aiAbsZuluToTicks = (ulong)(aiEstEventAbsZulu * 10000000L);
                        TimeSpan tt = new TimeSpan((long)aiAbsZuluToTicks);

                        // Calculate the start absolute Zulu day of the period ths flight is in.
                        int currentAbsDay = (int)tt.TotalDays;
                        // Example with a 14-day period: absolute day 100 gives 100 % 14 = 2 days
                        // in and a start on day 98, so an event 90 minutes into day 100 yields
                        // 2*1440 + 90 = 2970 minutes.
                        int aiDaysIntoCurPeriod = currentAbsDay % FsScaledTime.DAYS_IN_PERIOD[(int)aPlan.time.repeatPeriod];
                        int aiStartOfCurPeriodAbsDay = currentAbsDay - aiDaysIntoCurPeriod;

                        // Re-convert the date time to ticks.
                        ulong toTicks = (ulong)aiStartOfCurPeriodAbsDay * 86400 * 10000000;
                        // Ticks for the start of the period. DateTime needs a non-negative tick
                        // count, so these absolute times are assumed to be non-negative.
                        DateTime aiDtStartOfCurPeriod = new DateTime((long)toTicks);
                        DateTime aiDtNow = new DateTime((long)aiAbsZuluToTicks);

                        TimeSpan tsTmpDelta = aiDtNow - aiDtStartOfCurPeriod;
                        deltaMinutesForPlan = (int)tsTmpDelta.TotalMinutes;

                        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                        {
                            // Trace-only values: the plan's event time in the current, next and
                            // previous occurrence of the period; they do not affect the match.
                            DateTime planDTcurrentPeriod = aiDtStartOfCurPeriod.AddMinutes(planEstEvent);
                            DateTime planDTNextPeriod = planDTcurrentPeriod.AddDays(FsScaledTime.DAYS_IN_PERIOD[(int)aPlan.time.repeatPeriod]);
                            DateTime planDTpreviousPeriod = planDTcurrentPeriod.AddDays(-FsScaledTime.DAYS_IN_PERIOD[(int)aPlan.time.repeatPeriod]);

                            Messages.TraceLogEx.Write("Airport.FindCurrentSchedule StartOfPeriod: {0}", aiDtStartOfCurPeriod);
                            Messages.TraceLogEx.Write("Airport.FindCurrentSchedule aiEstEvent: {0}", aiDtNow);
                            Messages.TraceLogEx.Write("Airport.FindCurrentSchedule planDTpreviousPeriod: {0}", planDTpreviousPeriod);
                            Messages.TraceLogEx.Write("Airport.FindCurrentSchedule planDTcurrentPeriod: {0}", planDTcurrentPeriod);
                            Messages.TraceLogEx.Write("Airport.FindCurrentSchedule planDTNextPeriod: {0}", planDTNextPeriod);
                        }
                        break;

                    default:
                        // Any repeat period not handled above aborts the whole search rather than
                        // skipping the plan.
                        throw new InvalidDataException(string.Format("FSObjects.Airport.FindCurrentSchedule() Invalid repeat period {0}", aPlan.time.repeatPeriod));
                }

                // Now I have the airport Delta minutes for the flight plan, find the best match by locating with the minimum between the simulator time and the flight plan (event) time.
                // This handles the boundary condition for time wrapping.  N.B (2006) I only handle this for the planned departure or arrival, not for departure - arrival of a pair.
                if (planEstEvent > deltaMinutesForPlan) {
                    // Plan later in the period than the AI event. Two gaps are tried: the forward
                    // gap, and the gap across the period boundary. Example with a 1440-minute
                    // period, plan at 1430 and AI at 5: forward 1425, across 5 + (1440 - 1430) =
                    // 15, so 15 is kept.
                    int deltaForPlan = planEstEvent - deltaMinutesForPlan;
                    if (deltaForPlan < 0) throw new InvalidOperationException(string.Format("DeltaMinutes is negative.  fsAiData:>{0}<, aPlan:>{1}< isDeparture:{2}, aiEstEventPeriodMinutes:{3} planPeriodMinutes:{4}, deltaMinutes:{5}", fsAiData, aPlan, isDeparture, deltaMinutesForPlan, planEstEvent, deltaForPlan));

                    // Strictly smaller only, so among equal gaps the earlier plan in the list is
                    // kept.
                    if (deltaForPlan < deltaMinutes) {
                        deltaMinutes = deltaForPlan;
                        bestMatch = aPlan;
                    }

                    int deltaForPlanAcrossBoundary = deltaMinutesForPlan + (FsScaledTime.MINUTES_IN_PERIOD[(int)aPlan.time.repeatPeriod] - planEstEvent);
                    if (deltaForPlanAcrossBoundary < 0) throw new InvalidOperationException(string.Format("DeltaMinutes is negative.  fsAiData:>{0}<, aPlan:>{1}< isDeparture:{2}, aiEstEventPeriodMinutes:{3} planPeriodMinutes:{4}, deltaMinutes:{5}", fsAiData, aPlan, isDeparture, deltaMinutesForPlan, planEstEvent, deltaForPlanAcrossBoundary));

                    if (deltaForPlanAcrossBoundary < deltaMinutes) {
                        deltaMinutes = deltaForPlanAcrossBoundary;
                        bestMatch = aPlan;
                    }
                }
                else {
                    if (planEstEvent < deltaMinutesForPlan) {
                        // Plan earlier than the AI event. Example with a 1440-minute period, plan
                        // at 10 and AI at 1435: direct 1425, across 1440 - 1435 + 10 = 15, so the
                        // plan is treated as 15 minutes away.
                        int deltaForPlan = deltaMinutesForPlan - planEstEvent;
                        if (deltaForPlan < 0) throw new InvalidOperationException(string.Format("DeltaMinutes is negative.  fsAiData:>{0}<, aPlan:>{1}< isDeparture:{2}, aiEstEventPeriodMinutes:{3} planPeriodMinutes:{4}, deltaMinutes:{5}", fsAiData, aPlan, isDeparture, deltaMinutesForPlan, planEstEvent, deltaForPlan));

                        if (deltaForPlan < deltaMinutes) {
                            deltaMinutes = deltaForPlan;
                            bestMatch = aPlan;
                        }

                        int deltaForPlanAcrossBounday = FsScaledTime.MINUTES_IN_PERIOD[(int)aPlan.time.repeatPeriod] - deltaMinutesForPlan + planEstEvent;
                        if (deltaForPlanAcrossBounday < 0) throw new InvalidOperationException(string.Format("DeltaMinutes is negative.  fsAiData:>{0}<, aPlan:>{1}< isDeparture:{2}, aiEstEventPeriodMinutes:{3} planPeriodMinutes:{4}, deltaMinutes:{5}", fsAiData, aPlan, isDeparture, deltaMinutesForPlan, planEstEvent, deltaForPlanAcrossBounday));

                        if (deltaForPlanAcrossBounday < deltaMinutes) {
                            deltaMinutes = deltaForPlanAcrossBounday;
                            bestMatch = aPlan;
                        }
                    }
                    else {
                        // An exact minute match takes priority unconditionally; a later exact
                        // match in the list replaces an earlier one.
                        deltaMinutes = 0;
                        bestMatch = aPlan;
                    }
                }
            }

            // Rejects a best gap of more than FLIGHT_PLAN_DELTA_MAX minutes. With no candidate
            // plan the gap is still int.MaxValue, so that also returns null.
            if (deltaMinutes > FLIGHT_PLAN_DELTA_MAX * 1) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.FindCurrentSchedule: SPOT Returning null flight plan due to excessive delta {0}m for plan {1}.", deltaMinutes, bestMatch);
                return null;
            }

            FlightSchedule s = null;
            if (bestMatch != null) {
                int aiEstEventSec;

                // The schedule is stamped with the AI event in seconds from midnight Zulu plus
                // one. It is not reduced to a single day, so it can exceed 86400.
                if (isDeparture)
                    aiEstEventSec = fsAiData.daySecondsZ + fsAiData.estDeparture + 1;
                else
                    aiEstEventSec = fsAiData.daySecondsZ + fsAiData.estArrival + 1;

                s = new FlightSchedule(bestMatch, (uint)aiEstEventSec);
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindCurrentSchedule() Best match with delta {0}m is flight plan '{1}', schedule '{2}'", deltaMinutes, bestMatch, s);

            return s;
        }

        /// <summary>
        /// Locates the best flight plan, given a system time measured as:
        /// isDeparture = true: Arrival time at this airport.
        /// isDeparture = false:  Departure time from this airport.
        /// Maximum heap objects = fpMatch + schedule
        /// </summary>
        /// <param name="fsAiData">External aircraft data read from the simulator for this airport.</param>
        /// <param name="isDeparture">True if searching for a departure airport: we are arriving.</param>
        public FlightSchedule FindCurrentSchedule_Deprecated(ref Aircraft.AI_FIXED_DATA_GROUP fsAiData, bool isDeparture) {
            // Flight plans are read lazily; only once has this member been called.
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> Airport.FindCurrentSchedule: Finding best flight plan for flight {0} at airport {1}, isDeparture {2}", fsAiData, this, isDeparture);
            // Older matcher kept alongside FindCurrentSchedule. It has no aircraft-title filter
            // and works from a single week-minute figure reduced into each repeat period. Plans
            // loaded here also stay in memory.
            if (_flightPlans == null) LoadFlightPlansToCache();

            // Locate the aircraft registration.
            AirportFlightPlans afp;
            if (_flightPlans == null || !_flightPlans.TryGetValue(fsAiData.atcID, out afp))
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.FindCurrentSchedule: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", fsAiData, _icaoCode, _description);
                return null;
            }

            //Calc the ActualZuluTime: simTime + (day * 86400) calc that in minutes.
            int iActualZuluPlanDay = FsTime.ConvertSimDayToPlanDay(fsAiData.weekDayZ);
            int iActualZuluDaySeconds;
            // DepartureTime is the important one.
            if (isDeparture)
                iActualZuluDaySeconds = fsAiData.daySecondsZ + fsAiData.estDeparture + 1;
            else
                iActualZuluDaySeconds = fsAiData.daySecondsZ + fsAiData.estArrival + 1;

            // Only one wrap is applied in each direction, so results are kept in 0..10079 when the
            // raw value is within one week of that range.
            int iActualZuluWeekMinutes = (iActualZuluPlanDay * 86400 + iActualZuluDaySeconds) / 60;
            if (iActualZuluWeekMinutes < 0) iActualZuluWeekMinutes += 10080;
            if (iActualZuluWeekMinutes >= 10080) iActualZuluWeekMinutes -= 10080;

            // Normalises the event seconds to one day. Example: 90000 becomes 3600, and -600
            // becomes 85800.
            if (iActualZuluDaySeconds < 0) iActualZuluDaySeconds = (iActualZuluDaySeconds % 86400) + 86400;
            if (iActualZuluDaySeconds >= 86400) iActualZuluDaySeconds = iActualZuluDaySeconds % 86400;

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindCurrentSchedule: AI ActualZuluPlanDay:{0}, ActualZuluDaySeconds:{1}, ActualZuluWeekMinutes:{2}", iActualZuluPlanDay, iActualZuluDaySeconds, iActualZuluWeekMinutes);

            // One slot per repeat period. The int.MaxValue check below treats that value as "not
            // yet computed", so each period's AI minute is derived once per call.
            int[] oAiTimeMinutes = FsScaledTime.InitRepeatPeriodArray();

            // Setup the search criterias (based on the isDeparture flag)
            int deltaMinutes = int.MaxValue;
            int delta = 0;
            FlightPlan bestMatch = null;
            List<FlightPlan> schedules;
            string searchIcao;
            if (isDeparture) {
                schedules = afp.Departures;
                searchIcao = fsAiData.arrivalIcao;
            }
            else {
                schedules = afp.Arrivals;
                searchIcao = fsAiData.departureIcao;
            }

            foreach (FlightPlan aPlan in schedules) {
                if (aPlan.remoteAirport != searchIcao) continue;      // Flights doesn't match the criterias, so ignore those flights
                int fpCheckTime;
                if (isDeparture)
                    fpCheckTime = aPlan.time.departureTime;
                else
                    fpCheckTime = aPlan.time.arrivalTime;

                // Example with a 1440-minute period: week minute 3480 gives 3480 % 1440 = 600.
                if (oAiTimeMinutes[(int)aPlan.time.repeatPeriod] == int.MaxValue)
                    oAiTimeMinutes[(int)aPlan.time.repeatPeriod] = iActualZuluWeekMinutes % FsScaledTime.MINUTES_IN_PERIOD[(int)aPlan.time.repeatPeriod];

                // AI later than the plan: the backward gap is used directly. Otherwise the smaller
                // of the forward gap and the gap across the boundary is used.
                if (oAiTimeMinutes[(int)aPlan.time.repeatPeriod] > fpCheckTime) {
                    // Simulator time is in the future, so get the delta straight away:
                    delta = oAiTimeMinutes[(int)aPlan.time.repeatPeriod] - fpCheckTime;
                }
                else {
                    // Check the delta including the day bounds
                    int deltaDirect = fpCheckTime - oAiTimeMinutes[(int)aPlan.time.repeatPeriod];
                    int deltaViaDayTurn = (FsScaledTime.MINUTES_IN_PERIOD[(int)aPlan.time.repeatPeriod] + oAiTimeMinutes[(int)aPlan.time.repeatPeriod]) - fpCheckTime;

                    if (deltaDirect < deltaViaDayTurn)
                        delta = deltaDirect;
                    else
                        delta = deltaViaDayTurn;
                }

                // Strictly smaller, so the first plan with the smallest gap wins ties.
                if (delta < deltaMinutes) {
                    deltaMinutes = delta;
                    bestMatch = aPlan;
                }
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindCurrentSchedule: Best match with delta {0} is flight plan {1}", deltaMinutes, bestMatch);

            // Exceeded the flight plan max delta: So don't return a book what does not exist.
            if (deltaMinutes > FLIGHT_PLAN_DELTA_MAX * 1) {
                // Same acceptance rule as FindCurrentSchedule; no match also leaves deltaMinutes
                // at int.MaxValue and returns null.
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.FindCurrentSchedule: SPOT Returning null flight plan due to excessive delta.", deltaMinutes, bestMatch);
                return null;
            }

            FlightSchedule s = null;

            // The schedule gets the normalised day seconds, so this variant's stamp stays below
            // 86400.
            if (bestMatch != null)
                s = new FlightSchedule(bestMatch, (uint)iActualZuluDaySeconds);

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.FindCurrentSchedule.");
            return s;
        }
        #endregion


        /// <summary>
        /// Locates the next flight plan given a day in the week and a offset minutes in the day.
        /// Requires loaded flight plans.
        /// </summary>
        /// <param name="aircraftReg">Aircraft registration to search.</param>
        /// <param name="departureDay">Day (64 based) to depart after.</param>
        /// <param name="departureMinutes">Minutes to depart after in the departure day.</param>
        public FlightPlan FindFutureFlightPlan(string aircraftReg, int departureDay, int departureMinutes) {
            // Returns the departure plan for the aircraft that is soonest by the measures below.
            // Plans loaded here stay in memory. No maximum gap applies, so null means only that no
            // plans or no departures were found.
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindFutureFlightPlan: Finding best plan for flight {0} at airport {1} leaving after day {2} minutes {3}", aircraftReg, _icaoCode, departureDay, departureMinutes);
            if (_flightPlans == null) LoadFlightPlansToCache();

            // Locate the aircraft registration.
            AirportFlightPlans afp;
            if (_flightPlans == null || !_flightPlans.TryGetValue(aircraftReg, out afp))
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindFutureFlightPlan: Aircraft {0} not found in the visting aircraft list at {1} ({2})", aircraftReg, _icaoCode, _description);
                return null;
            }

            //Calc the ActualZuluTime: simTime + (day * 86400) calc that in minutes.
            departureDay = FsTime.ConvertSimDayToPlanDay(departureDay);
            // Example: plan day 3 and 300 minutes give 3*1440 + 300 = 4620 week minutes.
            long iActualZuluWeekMinutes = (departureDay * 1440) + departureMinutes;

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindFutureFlightPlan: Looking for plans departing after {0} week minutes.", iActualZuluWeekMinutes);

            // ushort.MaxValue marks a period slot not yet computed. The one-week slot starts out
            // already holding the week minute.
            ushort[] oAiTimeMinutes = new ushort[(int)FsScaledTime.REPEAT_PERIOD.REPEAT_PERIOD_SIZE];
            for (int i = 0; i < oAiTimeMinutes.Length; i++)
                oAiTimeMinutes[i] = ushort.MaxValue;
            // Week minutes up to 10079 fit in a ushort; the week slot holds the raw figure and is
            // never reduced by the modulus below.
            oAiTimeMinutes[(int)FsScaledTime.REPEAT_PERIOD.ONE_WEEK] = (ushort)iActualZuluWeekMinutes;

            // Setup the search criterias.
            int deltaMinutes = int.MaxValue;
            int delta = 0;
            FlightPlan bestMatch = null;
            // Every departure is considered, with no remote-airport or title filter.
            foreach (FlightPlan aPlan in afp.Departures) {
                byte periodForPlan = (byte)aPlan.time.repeatPeriod;

                if (oAiTimeMinutes[periodForPlan] == ushort.MaxValue)
                    oAiTimeMinutes[periodForPlan] = (ushort)(iActualZuluWeekMinutes % FsScaledTime.MINUTES_IN_PERIOD[periodForPlan]);

                // A plan already passed in this period is counted until its next occurrence.
                // Example with a 1440-minute period, AI at 600 and plan at 540: 1440 - 600 + 540 =
                // 1380.
                if (oAiTimeMinutes[periodForPlan] > aPlan.time.departureTime) {
                    // Simulator time is in the future, so get the delta straight away:
                    delta = FsScaledTime.MINUTES_IN_PERIOD[periodForPlan] - oAiTimeMinutes[periodForPlan] + aPlan.time.departureTime;
                }
                else {
                    // Check the delta including the day bounds
                    int deltaDirect = aPlan.time.departureTime - oAiTimeMinutes[periodForPlan];
                    // The boundary gap here is the period plus the AI minute minus the plan
                    // minute; the smaller of the two gaps is used.
                    int deltaViaDayTurn = (FsScaledTime.MINUTES_IN_PERIOD[(int)aPlan.time.repeatPeriod] + oAiTimeMinutes[periodForPlan]) - aPlan.time.departureTime;

                    if (deltaDirect < deltaViaDayTurn)
                        delta = deltaDirect;
                    else
                        delta = deltaViaDayTurn;
                }

                // Strictly smaller, so the earliest listed plan wins ties.
                if (delta < deltaMinutes) {
                    deltaMinutes = delta;
                    bestMatch = aPlan;
                }
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.FindFutureFlightPlan: Best match with delta {0} is flight plan {1}", deltaMinutes, bestMatch);
            return bestMatch;
        }


        /// <summary>
        /// Creates the plan dictionary and the aircraft's entry on first use. Each added plan bumps
        /// the matching count by one, so the counts track the number of plans added rather than
        /// distinct aircraft.
        /// </summary>
        public void AddFlightPlan(string aircraftReg, FlightPlan flightPlan, bool isDeparture) {
            if (_flightPlans == null)
                _flightPlans = new Dictionary<string, AirportFlightPlans>();

            AirportFlightPlans afp;
            if (!_flightPlans.TryGetValue(aircraftReg, out afp)) {
                afp = new AirportFlightPlans(_icaoCode, aircraftReg);
                _flightPlans.Add(aircraftReg, afp);
            }

            if (isDeparture) {
                IncreaseDeparturesCountNoTrace();
                afp.AddDeparture(flightPlan);
            }
            else {
                IncreaseArrivalsCountNoTrace();
                afp.AddArrival(flightPlan);
            }
        }


        /// <summary>
        /// Copies the list into a new array, so later changes to the list do not affect the
        /// airport; a null list throws.
        /// </summary>
        public void AddRunways(List<Runway> runways) {
            _runways = runways.ToArray();
        }


        /// <summary>
        /// Keeps the caller's dictionary instance, so later changes made through the caller's
        /// reference are visible here.
        /// </summary>
        public void AddParking(Dictionary<string, Parking> parkingSpots) {
            _parking = parkingSpots;
        }


        /// <summary>
        /// Returns -1 when parking is not in memory, with no lazy load, so callers can tell "not
        /// loaded" from an empty set (0).
        /// </summary>
        public int GetParkingCount() {
            if (_parking == null) return -1;

            return _parking.Count;
        }


        [Obsolete("Does not support closed runways")]
        public Runway FindClosestRunway(Aircraft.SIMPLE_VECTOR vector) {
            if (_runways == null) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("FindClosestRunway(): No runways listed at airport {0}.", this);
                return null;
            }

            double closestDistance = double.MaxValue;
            Runway closestRunway = null;
            for (int i = 0; i < _runways.Length; i++) {
                Runway aRunway = _runways[i];
                double dis = aRunway.CalculateStartDistance(ref vector);

                if (dis > 0 && dis < closestDistance) {
                    closestRunway = aRunway;
                    closestDistance = dis;
                }
            }

            if (closestRunway == null) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("FindClosestRunway(): Unable to find a runway closer than infinity at airport {0}.", this);
                return null;
            }

            return closestRunway;
        }


        /// <summary>
        /// Like the obsolete overload, but skips runways closed to take-off when searching for
        /// departures, and runways closed to landing when searching for arrivals. Any other type
        /// filters nothing.
        /// </summary>
        private Runway FindClosestRunway(ref Aircraft.SIMPLE_VECTOR vector, Runway.TYPES type) {
            if (_runways == null) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("FindClosestRunway(): No runways listed at airport {0}.", this);
                return null;
            }

            double closestDistance = double.MaxValue;
            Runway closestRunway = null;
            for (int i = 0; i < _runways.Length; i++)
            {
                Runway aRunway = _runways[i];

                if (type == Runway.TYPES.DEPARTURE && aRunway.isClosedToTakeOff) continue;
                if (type == Runway.TYPES.ARRIVAL && aRunway.isClosedToLanding) continue;

                double dis = aRunway.CalculateStartDistance(ref vector);

                // A strictly smaller positive distance replaces the current pick, so the first of
                // equally close runways is kept.
                if (dis > 0 && dis < closestDistance)
                {
                    closestRunway = aRunway;
                    closestDistance = dis;
                }
            }

            if (closestRunway == null)
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("FindClosestRunway(): Unable to find a runway closer than infinity at airport {0}.", this);
                return null;
            }

            return closestRunway;
        }


        public Runway FindClosestDepartureRunway(Aircraft.SIMPLE_VECTOR vector) {
            return FindClosestRunway(ref vector, Runway.TYPES.DEPARTURE);
        }


        public Runway FindClosestArrivalRunway(Aircraft.SIMPLE_VECTOR vector) {
            return FindClosestRunway(ref vector, Runway.TYPES.ARRIVAL);
        }


        /// <summary>
        /// Returns the key of the parking spot with the smallest distance to the vector after a
        /// lazy load. An empty dictionary or missing data gives null, and among equal distances the
        /// first in enumeration order wins.
        /// </summary>
        public string FindNearestGate(Aircraft.SIMPLE_VECTOR vector) {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> Airport.FindNearestGate at {0}.", _icaoCode);

            // Lazy load.
            if (_parking == null) {
                LoadParkingToCache();
                if (_parking == null) {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.FindNearestGate no parking data available at {0}.", _icaoCode);
                    return null;
                }
            }

            // Locate nearest location.
            double closestDistance = double.MaxValue;
            string gate = null;

            foreach (KeyValuePair<string, Parking> entry in _parking)
            {
                double dis = entry.Value.CalculateDistance(ref vector);
                if (dis < closestDistance)
                {
                    closestDistance = dis;
                    gate = entry.Key;
                }
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.GetParking.");
            return gate;
        }


        /// <summary>
        /// The arrival distance prefers the assigned runway's centre distance. Without a runway,
        /// the parking distance is returned negated, and only with neither is the airport's own
        /// distance used.
        /// </summary>
        public double CalculateArrivalDistance(Flights.InternalData internalData, double latitude, double longitude) {
            double metres = 0;

            if (internalData.arrivalRunway != null)
                metres = internalData.arrivalRunway.CalculateCentreDistance(latitude, longitude);
            else
            {
                if (internalData.arrivalParking != null)
                    metres = -internalData.arrivalParking.CalculateDistance(latitude, longitude);
                else
                    metres = GetDistance(latitude, longitude);
            }

            return metres;
        }


        /// <summary>
        /// With a departure runway, the start distance is returned negated while taxiing or closed
        /// and positive otherwise. Without a runway only a DEPARTED flight gets the airport
        /// distance; every other state returns 0.
        /// </summary>
        public double CalculateDepartureDistance(Flights.InternalData internalData, double latitude, double longitude) {
            double metres = 0;

            if (internalData.departureRunway != null)
            {
                if (internalData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.TAXI ||
                    internalData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.CLOSED)
                    metres = -internalData.departureRunway.CalculateStartDistance(latitude, longitude);
                else
                    metres = internalData.departureRunway.CalculateStartDistance(latitude, longitude);
            }
            else
            {
                if (internalData.normalisedDepartureState == Flights.NORMALISED_DEPARTURE_STATE.DEPARTED)
                    metres = GetDistance(latitude, longitude);
            }

            return metres;
        }


        /// <summary>
        /// Returns the internal array itself, or null, so changes by the caller alter this
        /// airport's runways.
        /// </summary>
        public Runway[] GetAllRunways() {
            return _runways;
        }


        /// <summary>
        /// Returns the live dictionary or null; no lazy load is attempted here.
        /// </summary>
        public Dictionary<string, AirportFlightPlans> GetAllFlightPlans() {
            return _flightPlans;
        }


        /// <summary>
        /// Same search as FindNextDeparturePlan, but plans loaded here stay in memory; null when
        /// the aircraft or id is not found.
        /// </summary>
        public FlightPlan GetDeparturePlan(string tailReg, uint currentPlanId) {
            if (_flightPlans == null) LoadFlightPlansToCache();

            // Locate the aircraft registration.
            AirportFlightPlans afp;
            if (_flightPlans == null || !_flightPlans.TryGetValue(tailReg, out afp)) {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airport.GetDeparturePlans: SPOT Aircraft {0} not found in the visting aircraft list at {1} ({2})", tailReg, _icaoCode, _description);
                return null;
            }

            FlightPlan target = null;
            foreach (FlightPlan plan in afp.Departures) {
                if (plan.id == currentPlanId) {
                    target = plan;
                    break;
                }
            }

            return target;
        }


        /// <summary>
        /// Returns a live view of the parking keys after a lazy load, or null when no parking can
        /// be loaded.
        /// </summary>
        public Dictionary<string, Parking>.KeyCollection GetAllParking() {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> Airport.GetAllParking at {0}.", _icaoCode);

            // Lazy load.
            if (_parking == null) {
                LoadParkingToCache();
                if (_parking == null) {
                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.GetAllParking No parking data at {0}.", _icaoCode);
                    return null;
                }
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.GetAllParking.");
            return _parking.Keys;
        }
        #endregion


        public void ClearRunways() {
            _runways = null;
        }


        /// <summary>
        /// Searches this airport's scheduled flight plans and expands any relevant flights as board entries.
        /// </summary>
        /// <param name="simTime">Current simulator time.</param>
        /// <param name="timers">Utility timers used for testing departure time relvance.</param>
        /// <param name="simTrafficSettings">Traffic settings determing which flights we care to view.</param>
        /// <returns>A list of aircraft board entries.</returns>
        public List<FlightSchedule.BOARD_DATA> GetPlannedFlights(ref FsTime.SIM_TIME simTime, ref Flights.PREDICTED_FLIGHT_TIMERS timers, ref TrafficSettings simTrafficSettings, int arrivalOffset) {
            // Predicts board entries from plans loaded on demand and kept. Returns null when no
            // plans exist, and an empty list when plans exist but none fall inside the timer
            // window.
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("> Airport.GetPlannedFlights: Predicting for {0}.", _icaoCode);
            if (_flightPlans == null)
                LoadFlightPlansToCache();
            if (_flightPlans == null)
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.GetPlannedFlights: No flight plans exist for {0}.", _icaoCode);
                return null;
            }

            List<FlightSchedule.BOARD_DATA> res = new List<FlightSchedule.BOARD_DATA>();

            // Each aircraft registered with this airport search their arrivals and departures in turn.
            foreach (string reg in _flightPlans.Keys)
            {
                AirportFlightPlans afp = _flightPlans[reg];

                // Search the aircraft's planned departures.
                foreach (FlightPlan aFp in afp.Departures)
                {
                    // Check whether we are even interested in these flights due to our traffic simulation settings.
                    if (aFp.isIfr && aFp.slider > simTrafficSettings.bglAirline) continue;
                    if (!aFp.isIfr && aFp.slider > simTrafficSettings.bglGA) continue;

                    // Expand the times for arrivals, which gives us departures as well, and add any relevant entries.
                    // N.B. Since we're at the departure airport, remote data is for us to look at later (arrivals).
                    StbTime.ALL_SCHEDULE_CLOCKS expandedClocks = aFp.time.ExpandDepartureToLocal(ref simTime, arrivalOffset);
                    // Each expanded occurrence is added when its departure time lies within
                    // bglStart..bglEnd inclusive. The i-th departure clock is paired with the i-th
                    // arrival clock of the same expansion.
                    for (uint i = 0; i < expandedClocks.departureClocks.Length; i++)
                    {
                        long etdSimZulu = expandedClocks.departureClocks[i].absoluteTime;
                        // For departures: Only add items to the list that are between now + extract time and now + delete time.
                        if (etdSimZulu >= timers.bglStart && etdSimZulu <= timers.bglEnd)
                        {
                            FlightSchedule.BOARD_DATA item = new FlightSchedule.BOARD_DATA(aFp, i, expandedClocks.departureClocks[i].absoluteTime, expandedClocks.arrivalClocks[i].absoluteTime, reg, true);
                            res.Add(item);
                        }
                    }
                }

                // Search the aircraft's planned arrivals.
                foreach (FlightPlan aFp in afp.Arrivals)
                {
                    // A plan whose remote airport is this airport is skipped among arrivals, so a
                    // circular flight appears only once, as a departure.
                    if (aFp.remoteAirport == _icaoCode)
                    {
                        if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("GetPlannedFlights: Skipping arrival {0} as it is a circular flight.", aFp);
                        continue;
                    }

                    // Check whether we are even interested in these flights due to our traffic simulation settings.
                    if (aFp.isIfr && aFp.slider > simTrafficSettings.bglAirline) continue;
                    if (!aFp.isIfr && aFp.slider > simTrafficSettings.bglGA) continue;

                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("Airports.GetPlannedFlights Arrivals: remoteAirport:{0}", aFp.remoteAirport);
                    StbTime.ALL_SCHEDULE_CLOCKS expandedClocks = aFp.time.ExpandArrivalToLocal(ref simTime, arrivalOffset);
                    // Arrivals are windowed on their arrival time, using the same inclusive
                    // bglStart..bglEnd bounds as departures.
                    for (uint i = 0; i < expandedClocks.arrivalClocks.Length; i++)
                    {
                        long etaSimZulu = expandedClocks.arrivalClocks[i].absoluteTime;
                        // For arrivals: Only add items to the list that are between now and now + arrival time.
                        if (etaSimZulu >= timers.bglStart && etaSimZulu <= timers.bglEnd)
                        {
                            FlightSchedule.BOARD_DATA item = new FlightSchedule.BOARD_DATA(aFp, i, expandedClocks.departureClocks[i].absoluteTime, expandedClocks.arrivalClocks[i].absoluteTime, reg, false);
                            res.Add(item);
                        }
                    }
                }
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write("< Airport.LoadFlightPlansToCache: Predicted {0} flights at {1}.", res.Count, _icaoCode);
            return res;
        }


        /// <summary>
        /// Looks at every aircraft on the field and compares / contrasts on exact comparison configuration data.
        /// </summary>
        /// <param name="tw">Writer to output results.</param>
        public void CheckForScheduleCollisions(TextWriter tw) {
            // Writes nothing when plans are not in memory; this method does not load them.
            if (_flightPlans == null) return;

            foreach (string reg in _flightPlans.Keys)
            {
                AirportFlightPlans afp = _flightPlans[reg];

                // Arrivals and departures are checked separately, so only arrival-to-arrival and
                // departure-to-departure clashes are reported. The registration is appended to
                // each message, which ends with "aircraft ".
                List<string> arrCol = CheckAircraftScheduleForCollisions(afp.Arrivals, false);
                List<string> depCol;

                if (arrCol != null)
                {
                    foreach (string message in arrCol)
                        tw.WriteLine(message + reg);
                }

                depCol = CheckAircraftScheduleForCollisions(afp.Departures, true);
                if (depCol != null)
                {
                    foreach (string message in depCol)
                        tw.WriteLine(message + reg);
                }
            }
        }


        /// <summary>
        /// Checks whether an aircraft has schedule conflicts by converting flight plans to week minutes and then comparing.
        /// </summary>
        /// <param name="aircraftFlightPlans">Flight plans on the airport.</param>
        /// <param name="areDepartures">True to expand departures.</param>
        /// <returns>A list of collisions or null.</returns>
        private List<string> CheckAircraftScheduleForCollisions(List<FlightPlan> aircraftFlightPlans, bool areDepartures) {
            // Flattens each plan into its week-minute occurrences with a parallel list of remote
            // airports, then compares every pair. Occurrences of the same plan are compared with
            // each other too. Returns null, not an empty list, when there are no collisions.
            List<string> collisions = null;

            List<int> times = new List<int>();
            List<string> remotes = new List<string>();
            foreach (FlightPlan fp in aircraftFlightPlans)
            {
                int[] expandedTimes;

                if (areDepartures)
                    expandedTimes = fp.time.ExpandDeparturesToWeekMinutes();
                else
                    expandedTimes = fp.time.ExpandArrivalsToWeekMinutes();

                foreach (int wm in expandedTimes)
                {
                    times.Add(wm);
                    remotes.Add(fp.remoteAirport);
                }
            }

            // Every ordered pair is visited, so each colliding pair produces two messages, one
            // from each side.
            for (int i = 0; i < times.Count; i++)
            {
                // Keys day minutes represented as ticks are mapped to flight plan.
                int thisTime = times[i];

                for (int z = 0; z < times.Count; z++)
                {

                    if (i == z) continue;

                    // Compare the next flight plan (to get delta minutes) and absoluteTime.
                    int otherTime = times[z];
                    int deltaMinutesBetweenPlans;
                    if (thisTime > otherTime)
                        deltaMinutesBetweenPlans = thisTime - otherTime;
                    else
                        deltaMinutesBetweenPlans = otherTime - thisTime;

                    // Ensure that they are serviced by the same ground airport (remote)
                    if (deltaMinutesBetweenPlans <= 2 && remotes[i] == remotes[z])
                    {
                        // This aircraft is registered to be in two places at the same time!
                        if (collisions == null) collisions = new List<string>();
                        collisions.Add(string.Format("SPOT: Schedule collision at airport {0}, areDepartures {1}, remote airport {2}, thisTime {3}, otherTime {4}, aircraft ", this, areDepartures, remotes[i], thisTime, otherTime));
                    }
                }
            }

            return collisions;
        }


        public bool IsSpecial() {
            if (_icaoCode == "_ALL")
                return true;

            return false;
        }


        /// <summary>
        /// Create a document describing this airport's flight plans in the format:
        /// Time|LTC|Circuit|Origin ICAO|Dest ICAO|plan id|@t|LTC|Circuit|Dest ICAO|Origin ICAO|prev id|@t|next id|@t
        /// </summary>
        /// <param name="tw">Typically a StreamWriter to write into.</param>
        /// <param name="allAirports">All the airports in the database.</param>
        /// <returns>The number of lines written.</returns>
        public int DocumentFlightPlans(TextWriter tw, Dictionary<string, Airport> allAirports) {
            // The airport line is written first, even when no plans are in memory and the method
            // returns 0.
            tw.WriteLine(this.ToString());

            // Assertion.
            if (_flightPlans == null) return 0;

            // Nobody said this had to be fast (or even remotely reasonable).
            SortedList<string, string> depList = new SortedList<string, string>();
            SortedList<string, string> arrList = new SortedList<string, string>();

            foreach (string reg in _flightPlans.Keys)
            {
                AirportFlightPlans afp = _flightPlans[reg];

                foreach (FlightPlan f in afp.Departures)
                {
                    // The remote airport must be in allAirports, or the indexer throws
                    // KeyNotFoundException.
                    Airport dest = allAirports[f.remoteAirport];
                    string[] timeExpansions = f.time.ExpandDeparturesToZulu();
                    string[] arrExpansions = f.time.ExpandArrivalsToZulu();

                    for (int i = 0; i < timeExpansions.Length; i++)
                    {
                        // Keys start with the expanded time text, so SortedList orders rows by
                        // that text. The airport's ToString and the plan id keep keys apart; a
                        // repeated key makes Add throw ArgumentException.
                        string key = string.Format("{0},{1},{2}", timeExpansions[i], dest, f.id);

                        string desc = BuildFlightPlanDescription(f, timeExpansions[i], arrExpansions[i], reg, this, dest);
                        
                        depList.Add(key, desc);
                    }
                }

                foreach (FlightPlan f in afp.Arrivals)
                {
                    Airport orig = allAirports[f.remoteAirport];
                    string[] timeExpansions = f.time.ExpandDeparturesToZulu();
                    // Arrival rows put the arrival time first and the departure time second, with
                    // the remote airport as origin. The departure expansions are indexed by the
                    // arrival loop's position.
                    string[] arrExpansions = f.time.ExpandArrivalsToZulu();

                    for (int i = 0; i < arrExpansions.Length; i++)
                    {
                        string key = string.Format("{0},{1},{2}", arrExpansions[i], orig, f.id);

                        string desc = BuildFlightPlanDescription(f, arrExpansions[i], timeExpansions[i], reg, orig, this);
                        arrList.Add(key, desc);
                    }
                }
            }

            // Arrival rows are written before departure rows, each block under its own header
            // line; the return value counts rows, not header lines.
            tw.WriteLine("Arrival Time,CallSign,FltNumber,From,ICAO,To,ICAO,DepartureTime,Aircraft,Reg,PrevPlanId,PlanId,NextPlanId");
            foreach (string x in arrList.Values)
                tw.WriteLine(x);

            tw.WriteLine("Departure Time,CallSign,FltNumber,From,ICAO,To,ICAO,ArrivalTime,Aircraft,Reg,PrevPlanId,PlanId,NextPlanId");
            foreach (string x in depList.Values)
                tw.WriteLine(x);

            return arrList.Count + depList.Count;
        }


        /// <summary>
        /// Convert all a flight's schedule data into a comma list.
        /// </summary>
        /// <param name="flightPlan">Fp to document.</param>
        /// <param name="time1">Flow start time.</param>
        /// <param name="time2">Flow end time.</param>
        /// <param name="tailReg">Aircraft registration.</param>
        /// <param name="origin">Origin airport.</param>
        /// <param name="destination">Destination airport.</param>
        /// <returns>A flight plan document in comma delimited fields.</returns>
        private string BuildFlightPlanDescription(FlightPlan flightPlan, string time1, string time2, string tailReg, Airport origin, Airport destination) {
            // Builds one comma-separated row. The second field joins I (IFR) or V (VFR) with the
            // slider and a percent sign, so an IFR plan with slider 50 gives "I50%".
            StringBuilder bu = new StringBuilder();

            bu.Append(time1);
            bu.Append(",");
            if (flightPlan.isIfr)
                bu.Append("I");
            else
                bu.Append("V");
            bu.Append(flightPlan.slider);
            bu.Append("%,");

            bu.Append(flightPlan.callsign);
            bu.Append(",");
            bu.Append(flightPlan.flightNumber);
            bu.Append(",");
            bu.Append(origin.description);
            bu.Append(",");
            bu.Append(origin.icaoCode);
            bu.Append(",");
            bu.Append(destination.description);
            bu.Append(",");
            bu.Append(destination.icaoCode);
            bu.Append(",");
            bu.Append(time2);
            bu.Append(",");
            bu.Append(flightPlan.aircraftType);
            bu.Append(",");
            bu.Append(tailReg);
            bu.Append(",");
            bu.Append(flightPlan.prevId);
            bu.Append(",");
            bu.Append(flightPlan.id);
            bu.Append(",");
            bu.Append(flightPlan.nextId);

            return bu.ToString();
        }
    }
}
