/*
 * Single shared holder, reached through Instance, for the parking, flight plan and airport caches
 * and the aircraft type lookup. OpenCaches builds either the remote or the local implementation of
 * each. CloseCaches closes whichever of the three caches exist and drops them, so their accessors
 * return null until OpenCaches runs again.
 */
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    public class CacheManager
    {
        public enum CACHE_TYPE : byte
        { 
            FACILITY = 0,
            SCHEDULE = 1,
            PARKING = 2,
        }

        /// <summary>
        /// Error codes carried as a single byte in place of a serialised object; AirportCache.Load
        /// decodes them. A one-byte array holding 0, as BackingStoreAgent.Get returns when no
        /// reader is attached, reads as NO_BACKING_STORE.
        /// </summary>
        public enum LOAD_FAILURES
        {
            NO_BACKING_STORE = 0,
            COMPILING = 1,
            UNKNOWN_CACHE = 2,
            // Sent by the data server when its own airport cache is closed (in use elsewhere).
            STBDS_IN_USE = 3
        }

        #region Instance Accessors
        public ParkingAgent parking
        {
            get { return _parkingAgent; }
        }

        public FlightPlanAgent flightPlans
        {
            get { return _fpAgent; }
        }       

        public AirportCache airports
        {
            get { return _airportCache; }
        }

        public AircraftTypeLookup ut2Aircraft
        {
            get { return _ut2Aircraft; }
        }
        #endregion

        #region Construction
        // Explicit static constructor to tell C# compiler
        // not to mark type as beforefieldinit
        static CacheManager()
        {
        }
        #endregion

        #region Creation methods - singleton pattern
        private static readonly CacheManager instance = new CacheManager();    

        private CacheManager()
        {
        }

        // Return a single instance to the manager.
        public static CacheManager Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        public void OpenCaches(bool useRemoteCache)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> CacheManager.OpenCaches() useRemoteCache:" + useRemoteCache.ToString());

            // Each call creates new caches and overwrites the references without closing the
            // existing ones; closing them is left to CloseCaches.
            if (useRemoteCache)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CacheManager.OpenCaches(): Remote Mode.");

                _parkingAgent = new RemoteParkingAgent();
                _fpAgent = new RemoteFlightPlanAgent();
                _airportCache = new RemoteAirportCache();
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CacheManager.OpenCaches(): Local Mode.");

                _parkingAgent = new LocalParkingAgent();
                _fpAgent = new LocalFlightPlanAgent();
                _airportCache = new LocalAirportCache();

                // Only local mode sets the aircraft type lookup. In remote mode it keeps whatever
                // it held before, which is null if local mode never ran.
                _ut2Aircraft = new AircraftTypeLookup();
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CacheManager.OpenCaches()");
        }

        public void CloseCaches()
        {
            // Each cache is closed before its reference is cleared. The aircraft type lookup is
            // left as it is.
            if (_airportCache != null)
                _airportCache.CloseCache();

            if (_parkingAgent != null)
                _parkingAgent.CloseCache();

            if (_fpAgent != null)
                _fpAgent.CloseCache();

            // This gets rid of any information in the remote cache.
            _parkingAgent = null;
            _fpAgent = null;
            _airportCache = null;
        }

        #region Private Data
        private ParkingAgent _parkingAgent = null;
        private FlightPlanAgent _fpAgent = null;
        private AirportCache _airportCache = null;
        private AircraftTypeLookup _ut2Aircraft = null;
        #endregion
    }
}
