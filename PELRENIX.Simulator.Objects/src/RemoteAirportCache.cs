using System;
using System.Collections;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using System.ServiceModel;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Specialised cache for Airport data.  This cache retrieves the airport data from STB-DS. 
    /// </summary>
    public class RemoteAirportCache : AirportCache, IFlightPlanSourcePathRemoteDB
    {
        #region ------------------- IMPLEMENTATION --------------------
        public RemoteAirportCache()
        {
            OpenCache();
        }

        /// <summary>
        /// Opens the cache for loads from the data server.
        /// </summary>
        public override void OpenCache()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> RemoteAirportCache.OpenCache: Opening the Airport cache client.");

            if (_client != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< RemoteAirportCache.OpenCache: Airport cache client is already open.");
                return;
            }
            try
            {
                _client = new StbAirportDataClient();
                _client.Open();
            }
            catch (Exception e)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }
            byte[] indicies = GetSerialisedIndicies();

            _index = (Hashtable)FileHelper.Deserialise(indicies);
        }

        /// <summary>
        /// Closes the client connection to server.
        /// </summary>
        public override void CloseCache()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> RemoteAirportCache.CloseCache: Closing the Airport Cache client.");

            if(_client == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< RemoteAirportCache:CloseCache: Airport Cache client is alredy closed.");
                return;
            }

            try 
            {
                _client.Close();
            }catch (Exception e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("RemoteAirportCache: Exception during client close: {0}", e);
            }
            
            _client = null;
            _client = null;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< RemoteAirportCache: Airport Cache client is closed.");
        }

        /// <summary>
        /// Checks for open state of the airport cache.  It is open when the client is vended.
        /// </summary>
        /// <returns>true if the airport cache is open and ready for use.</returns>
        public override bool isOpen()
        {
            return _client != null;
        }

        /// <summary>
        /// Returns FlightPlan source paths using an index to access table.  Used by the airport properties.
        /// </summary>
        /// <returns>The array of paths.  There may be no matches when the length is zero.</returns>
        public string[] GetAllFlightPlanSources()
        {
            return GetAllFlightPlanSources(true);
        }

        /// <summary>
        /// Returns FlightPlan source paths using an index to access table.  Used by the airport properties.
        /// </summary>
        /// <returns>The array of paths.  There may be no matches when the length is zero.</returns>
        private string[] GetAllFlightPlanSources(bool retry)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> RemoteAirportCache.GetAllFlightPlanSources(), retry:" + retry);

            if(_client == null)
            {
                throw new StbDisconnectException("GetAllFlightPlanSources(): The client connection to STB Data Server is not open.");
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
			{
				if (_sw == null)
					_sw = new System.Diagnostics.Stopwatch();
				_sw.Reset();
                _sw.Start();
			}
            string[] paths;
            try
            {
                paths = _client.GetAllFlightPlanSources();
            }catch(CommunicationException e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("RemoteAirportCache.GetAllFlightPlanSources(): Retrying after Communication Exception\n{0}", ExceptionHandler.FormatException(e));
                if (retry)
                {
                    CloseCache();
                    OpenCache();
                    paths = GetAllFlightPlanSources(false);
                }else
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", e);
            }catch (Exception e)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }
            
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                _sw.Stop();
                TraceLogEx.Write("RemoteAirportCache.GetAllFlightPlanSources(): Loaded {0} flight plan sources in {1}ms.", paths.Length, _sw.ElapsedMilliseconds);
            }

            return paths;
        }

        /// <summary>
        /// Gets an individual serialised item from the STB-DS.
        /// </summary>
        /// <param name="index">The index to the item in the database.</param>
        /// <returns>The serialised data if it exists.</returns>
        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            return GetSerialisedObject(ref index, true);
        }

        /// <summary>
        /// Gets an individual serialised item from the STB-DS.
        /// </summary>
        /// <param name="index">The index to the item in the database.</param>
        /// <returns>The serialised data if it exists.</returns>
        private byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index, bool retry)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> RemoteAirportCache.GetSerialisedObject, retry:" + retry);

            if (_client == null)
            {
                return new byte[1] { 0 };
            }
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                if (_sw == null)
                _sw = new System.Diagnostics.Stopwatch();
                _sw.Reset();
                _sw.Start();
            }
            byte[] data;
            try
            {
                data = _client.GetCacheObject(0, index.Offset, index.Length);
            }
            catch (CommunicationException e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("RemoteAirportCache.GetSerialisedObject: Retrying after Communication Exception\n{0}",
                        ExceptionHandler.FormatException(e));
                if (retry)
                {
                    CloseCache();
                    OpenCache();
                    data = GetSerialisedObject(ref index, false);
                }
                else
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", e);
            }
            catch (Exception e)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                _sw.Stop();
                TraceLogEx.Write("< RemoteAirportCache.GetSerialisedObject: Loaded object at {0}, size {1} in {2} ms.", index.Offset, data.Length, _sw.ElapsedMilliseconds);
            }

            return data;
        }

        /// <summary>
        /// Returns the index to for this cache for transfer to the local clients cache via serialised byte array.
        /// </summary>
        /// <returns>A byte array of serialised index to the backing store for the airport cache.</returns>
        public override byte[] GetSerialisedIndicies()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> RemoteAirportCache.GetSerialisedIndicies, retry:");
                
            if (_client == null)
                throw new InvalidOperationException("A failure (the STB-DS client is not available) occurred while loading the airport database index into the cache.");

            byte[] indicies;
            try
            {
                indicies = _client.GetAirportIndex();
            }
            catch (Exception e)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }

            //
            // A single byte indicates a failure on the server.
            //
            if (indicies.Length == 1)
            {
                CacheManager.LOAD_FAILURES failure = (CacheManager.LOAD_FAILURES)Enum.ToObject(typeof(CacheManager.LOAD_FAILURES), indicies[0]);
                switch (failure)
                {
                    case CacheManager.LOAD_FAILURES.COMPILING:
						string sim = PELRENIX.STB.Simulator.Names.FlightSimulator.GetSimulatorName();
						string message = string.Format("The SuperTrafficBoard airport database is currently being compiled.  Please reconnect to {0} when compilation has finished.", sim);

						throw new StbDisconnectException(message);
                    default:
                        throw new InvalidOperationException(string.Format("A failure {0} occurred while loading the airport database index into the cache.", Enum.GetName(typeof(CacheManager.LOAD_FAILURES), failure)));
                }
            }
            else
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< RemoteAirportCache.GetSerialisedIndicies: Loaded indicies, size {0}", indicies.Length);

            return indicies;
        }

        /// <summary>
        /// Returns the backing store name for diagnostics.
        /// </summary>
        /// <returns>The backing store name.</returns>
        public override string GetBackingStoreName()
        {
            return "STB-DS";
        }
        #endregion ------------------- IMPLEMENTATION --------------------

        #region ------------------- MEMBERS --------------------
        /// <summary>
        /// Communication channel with STB-DataServer.  Everything goes through this intermediate object.
        /// </summary>
        private StbAirportDataClient _client = null;

        private System.Diagnostics.Stopwatch _sw = null;
        #endregion ------------------- MEMBERS --------------------
    }
}
