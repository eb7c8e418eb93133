/*
 * Keeps airports in memory keyed by ICAO code, in front of a serialised backing store that derived
 * classes open, close and read. On a miss, Get checks the inherited _index to choose between two
 * paths: Load deserialises the airport from the store, and CreateUnknownAirportInCache makes a
 * placeholder. Either result is stored only when andCache is true. The hit, miss and deletion
 * counters from Cache track this activity, and ClearCache resets them along with the contents.
 * ClearNonUserAirports keeps only the user's departure and arrival airports, with fresh movement
 * counts.
 */
using System;
using System.Collections.Generic;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    public abstract class AirportCache : Cache, ICache
    {
        public const string UNKNOWN_AIRPORT_CODE = "????";

        protected FileHelper _fileHelper = null;
        /// <summary>
        /// Maps ICAO code to airport. After any clear it also holds the "_ALL" entry, so GetCount
        /// includes it.
        /// </summary>
        Dictionary<string, Airport> _airports = new Dictionary<string, Airport>();
        /// <summary>
        /// Single shared placeholder returned for a blank code; it is never stored in the
        /// dictionary.
        /// </summary>
        Airport _unknownAirport = new Airport(null, AirportCache.UNKNOWN_AIRPORT_CODE, 0);


        public AirportCache() : base()
        {
            _fileHelper = FileHelper.Instance;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("AirportCache.ctor(): FileHelperFactory vended type: " + _fileHelper.ToString());
        }


        public abstract void CloseCache();

        public abstract void OpenCache();

        public abstract bool isOpen();

        public void ClearCache()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ClearCache(): Clearing airport cache.");

            _airports.Clear();

            _cacheHits = 0;
            _cacheMisses = 0;
            _cacheDeletions = 0;

            // Runs after Clear, so "_ALL" is present again. Calling CreateFakeAirport without a
            // clear first would throw on the duplicate key.
            CreateFakeAirport();
        }

        public void ClearNonUserAirports(Airport userDepartureAirport, Airport userArrivalAirport)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ClearNonUserAirports(): Clearing airport cache except for user airports {0} and {1}.", userDepartureAirport, userArrivalAirport);

            // Starts from a cache holding only "_ALL", then re-inserts the user airports with
            // their counts reset.
            ClearCache();

            if (userDepartureAirport != null)
            { 
                userDepartureAirport.ClearCounts();
                userDepartureAirport.IncreaseDeparturesCount();

                _airports.Add(userDepartureAirport.icaoCode, userDepartureAirport);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("ClearNonUserAirports: Reset departure airport counts to {0}, and reloaded into cache.", userDepartureAirport);
            }

            if (userArrivalAirport != null)
            { 
                // When departure and arrival are the same object, its counts were already cleared
                // and its departure recorded above. So the counts are not cleared again, the
                // arrival is added on top, and the second Add is skipped to avoid a duplicate key.
                if (!ReferenceEquals(userDepartureAirport, userArrivalAirport))
                    userArrivalAirport.ClearCounts();
                userArrivalAirport.IncreaseArrivalsCount();

                if (!ReferenceEquals(userDepartureAirport, userArrivalAirport))
                    _airports.Add(userArrivalAirport.icaoCode, userArrivalAirport);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< ClearNonUserAirports: Reset arrival airport counts to {0}, and reloaded into cache.", userArrivalAirport);
            }
        }

        public void RemoveFromCache(string icaoCode)
        {
            _airports.Remove(icaoCode);
            // Counted even when the code was not cached, since the result of Remove is ignored.
            _cacheDeletions += 1;
        }

        public void CreateFakeAirport()
        {
            _airports.Add("_ALL", new Airport("_ALL", Language.GetNLSText(Language.STRING_KEYS.LBL_ALL), 0));
        }

        public Airport Get(string icaoCode, bool andCache)
        {
            // A blank code returns the shared placeholder without touching the hit or miss
            // counters. Callers must not pass null, because Dictionary.TryGetValue throws
            // ArgumentNullException for a null key.
            if (icaoCode == "")
            { 
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< GetAirport blank.");

                return _unknownAirport;
            }

            if (_airports.TryGetValue(icaoCode, out Airport airport))
            { 
                _cacheHits += 1;
                return airport;
            }

            // With andCache false the airport is never stored, so each later request for it counts
            // as another miss and fetches it again.
            _cacheMisses += 1;
    
            if (_index.ContainsKey(icaoCode))
                airport = Load(icaoCode, andCache);
            else 
                airport = CreateUnknownAirportInCache(icaoCode, andCache);

            return airport;
        }

        public bool InBackingStore(string icaoCode)
        {
            return _index.ContainsKey(icaoCode);
        }

        /// <summary>
        /// Load the requested airport from the backing store.
        /// </summary>
        /// <param name="icaoCode">ICAO code of requested airport</param>
        /// <param name="andCache">True if the airport is to be cached</param>
        /// <returns></returns>
        private Airport Load(string icaoCode, bool andCache)
        {
            // Each _index value is a BACKING_STORE_INDEX giving the airport's offset and byte
            // length in the store.
            BACKING_STORE_INDEX index = (BACKING_STORE_INDEX)_index[icaoCode];

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> Airport.Load(): Loading airport {0} from backing store at {1}.", icaoCode, index.Offset);

            byte[] bytes = GetSerialisedObject(ref index);

            // If the loaded serialised object is of length 1 then the
            // zero'th element represents an error code.
            if (bytes.Length == 1)
            {
                // The single byte is a CacheManager.LOAD_FAILURES value. COMPILING becomes an
                // StbDisconnectException asking the user to reconnect later; any other code
                // becomes an InvalidOperationException naming the failure and the airport.
                CacheManager.LOAD_FAILURES failure = (CacheManager.LOAD_FAILURES) Enum.ToObject(typeof(CacheManager.LOAD_FAILURES), bytes[0]);

                switch(failure)
                {
                    case CacheManager.LOAD_FAILURES.COMPILING :

                        string msg = string.Format("The SuperTrafficBoard airport database is currently being compiled.  Please reconnect to {0} when compilation has finished.", PELRENIX.STB.Simulator.Names.FlightSimulator.GetSimulatorName());
                        throw new StbDisconnectException(msg);
                    default :

                        throw new InvalidOperationException(string.Format("A failure ({0}) occurred loading airport {1} into the cache.", Enum.GetName(typeof(CacheManager.LOAD_FAILURES), failure), icaoCode));
                }
            }

            Airport airport = (Airport) FileHelper.Deserialise(bytes);

            // Counts are reset on every load, so an airport never carries movement counts from its
            // serialised copy into this session.
            airport.ClearCounts();

            if (andCache)
            {
                _airports.Add(icaoCode, airport);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("Airport.Load(): Keeping airport {0} in cache.", icaoCode);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< Airport.Load(): Airport {0} loaded.", icaoCode);

            return airport;
        }

        /// <summary>
        /// Create default airport in cache.
        /// <para>Manufacture default airport and cache it.</para>
        /// </summary>
        /// <param name="icaoCode">ICAO code of the new airport</param>
        /// <param name="andCache">True if the new airport is to be cached</param>
        /// <returns></returns>
        private Airport CreateUnknownAirportInCache(string icaoCode, bool andCache)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("CreateUnknownAirportInCache: Creating default cache object for unknown airport {0}", icaoCode);

            // Passes the code in both positions where CreateFakeAirport passes "_ALL" and its
            // label, so the placeholder is labelled by its own code.
            Airport airport = new Airport(icaoCode, icaoCode, 0);

            airport.ClearCounts();

            if (andCache)
                _airports.Add(icaoCode, airport);

            return airport;
        }

        public abstract byte[] GetSerialisedObject(ref BACKING_STORE_INDEX index);

        public abstract byte[] GetSerialisedIndicies();

        public bool IsCached(string icaoCode)
        {   
            return _airports.ContainsKey(icaoCode);
        }
    
        public int GetCount()
        {
            return _airports.Count;
        }

        public Dictionary<string, Airport> GetAirports()
        {
            // Returns the live dictionary, not a copy, so changes made by the caller alter the
            // cache directly.
            return _airports;
        }

        public abstract string GetBackingStoreName();
    }
}
