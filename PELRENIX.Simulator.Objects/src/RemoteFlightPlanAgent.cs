/*
 * Fetches serialised flight plan cache objects from the data server over an StbAirportDataClient,
 * which the constructor opens and _client holds. OpenCache and CloseCache can be called repeatedly
 * without harm, and isOpen only reports whether a client object is held. The public
 * GetSerialisedObject always enters the private overload with retry set. On a
 * CommunicationException that overload closes and reopens the client and calls itself once with
 * retry cleared; any other failure, or a second communication failure, becomes an
 * StbDisconnectException. The stopwatch is created and read only while verbose tracing is on.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    public class RemoteFlightPlanAgent : FlightPlanAgent , IEmbeddedCacheAgent
    {
        /// <summary>
        /// Null means closed; GetSerialisedObject needs it set, and OpenCache is the method that
        /// sets it.
        /// </summary>
        StbAirportDataClient _client = null;
        private Stopwatch _sw = null;

        public RemoteFlightPlanAgent()
        {
            // The connection opens at construction, so a server that cannot be reached makes the
            // constructor itself throw StbDisconnectException.
            this.OpenCache();
        }

        public override void OpenCache()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)            
                TraceLogEx.Write("> RemoteFlightPlanAgent.OpenCache: Opening the Embedded FlightPlan cache through instantiating the network client."); 
            // With a client already held, the call returns without reconnecting, so repeated calls
            // are harmless.
            if (_client != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)                    
                    TraceLogEx.Write("< RemoteFlightPlanAgent.OpenCache: Embedded FlightPlan cache is already open.");                                
                return;
            }

            try            
            {
                this._client = new StbAirportDataClient();                               
                this._client.Open();
            }
            catch (Exception e)
            {
                // Any failure to create or open the client is rewrapped, so callers only have to
                // handle the disconnect exception.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< RemoteFlightPlanAgent.OpenCache: Embedded FlightPlan cache opened.");                                   
        }

        public override void CloseCache()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)            
                TraceLogEx.Write("> RemoteFlightPlanAgent.CloseCache: Closing the Embedded FlightPlan cache via nulling the network client."); 
            if (this._client == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)                    
                    TraceLogEx.Write("< RemoteFlightPlanAgent.CloseCache: FlightPlan Embedded FlightPlan  is alredy closed.");                                
                return;

            }

            // Errors from Close are only traced. The field is cleared afterwards in every case, so
            // isOpen turns false and the next OpenCache builds a fresh client.
            try
            {
                this._client.Close();
            }
            catch (Exception e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)  
                  TraceLogEx.Write("RemoteFlightPlanAgent: Exception during client close: {0}", e);
            }
            this._client = null;

            this._client = null;
            if (TraceLogEx.traceSwitch.TraceVerbose)                      
              TraceLogEx.Write("< RemoteFlightPlanAgent: Embedded FlightPlan cache is closed.");                                                      
        }

        public override bool isOpen()
        {
            return (this._client != null);
        }

        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            return GetSerialisedObject(ref index, true);
        }

        private byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index, bool retry)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)            
                TraceLogEx.Write("> RemoteFlightPlanCache.GetSerialisedObject, IndexOffset:{0}, Retry:{1}", index.Offset, retry);                      
                
            // Fails with InvalidOperationException rather than a disconnect when no client is
            // held, for example after CloseCache.
            if (this._client == null)
                throw new InvalidOperationException("A failure occurred while loading airport schedule data into the cache: The STB-DS client is not available");            

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                if (this._sw == null)
                    this._sw = new Stopwatch();
                _sw.Reset();
                _sw.Start();
            }

            byte[] serailisedData;
            try
            {                                
                // Offset and length come straight from the index; the leading argument differs
                // from the one the parking agent passes.
                serailisedData = this._client.GetCacheObject(1, index.Offset, index.Length); 
            }
            catch (CommunicationException e)
            {
                // No each to Log4net here, because we don't yet know if the retry will succeed.
                if (TraceLogEx.traceSwitch.TraceVerbose)                
                    TraceLogEx.Write("RemoteFlightPlanCache.GetSerialisedObject: Retrying after Communication Exception\n{0}", ExceptionHandler.FormatException(e));                                
                // With retry true, the client is torn down and rebuilt and the method recurses
                // once with retry false, so at most two attempts are made; the inner call's result
                // or exception becomes this call's.
                if (retry)
                {
                    this.CloseCache();
                    this.OpenCache();
                    serailisedData = GetSerialisedObject(ref index, false); // try once more
                }
                else
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", e);
            }
            catch (Exception e)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }

            // A one-byte reply is read as a CacheManager.LOAD_FAILURES code. Here it is only
            // traced at error level, and the byte is still returned to the caller.
            if (serailisedData.Length == 1)
                if (TraceLogEx.traceSwitch.TraceError)                    
                    TraceLogEx.Write("RemoteFlightPlanAgent.GetSerialisedObject: Error condition received: {0}", 
                                    Enum.GetName(typeof(CacheManager.LOAD_FAILURES), serailisedData[0]));

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                this._sw.Stop();
                TraceLogEx.Write("< RemoteFlightPlanAgent.GetSerialisedObject: Finished in {0} ms.", this._sw.ElapsedMilliseconds);
            }

            return serailisedData; 
        }
    }
}
