/*
 * Fetches serialised parking cache objects from the data server through an StbAirportDataClient,
 * using the same open, close and single-retry pattern as the flight plan agent. The client is
 * opened in the constructor. GetSerialisedObject enters the private overload with retry set, and a
 * CommunicationException closes, reopens and retries once before an StbDisconnectException is
 * thrown. Unlike the flight plan agent, this agent never passes a one-byte reply to the caller: it
 * decodes the byte as a load failure and throws. Timing is measured only while verbose tracing is
 * on.
 */
using System;
using System.ServiceModel;
using System.Diagnostics;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.Simulator.Objects
{
    public class RemoteParkingAgent : ParkingAgent, IEmbeddedCacheAgent
    {                        
        /// <summary>
        /// Null means closed; OpenCache sets it and CloseCache clears it.
        /// </summary>
        StbAirportDataClient _client = null;
        private Stopwatch _sw = null;

        public RemoteParkingAgent()
        {
            // Construction opens the connection, so a server that cannot be reached makes the
            // constructor throw StbDisconnectException.
            this.OpenCache();
        }

        public override void OpenCache()
        {            
            if (TraceLogEx.traceSwitch.TraceVerbose)            
               TraceLogEx.Write("> RemoteParkingAgent.OpenCache: Opening the Embedded Parking Cache client.");
            // When a client is already open, the call returns without creating a second one.
            if (this._client != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)                
                    TraceLogEx.Write("< RemoteParkingAgent.OpenCache: Embedded Parking Cache client is already open.");                
                return;
            }

            try
            {
                this._client = new StbAirportDataClient();   
                this._client.Open();
            }
            catch (Exception e)
            {
                // Wraps any failure to create or open the client, so callers see a single
                // disconnect exception type.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
              TraceLogEx.Write("< RemoteParkingAgent.OpenCache: Embedded Parking Cache client opened.");
        }

        public override void CloseCache()
        {            
            if (TraceLogEx.traceSwitch.TraceVerbose)            
                TraceLogEx.Write("> RemoteParkingAgent.CloseCache: Closing the Embedded Parking Cache client.");
            if (this._client == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)                
                    TraceLogEx.Write("< RemoteParkingAgent.CloseCache: Parking Embedded Cache client is already closed.");                
                return;

            }

            // Close errors are traced and swallowed. The field is cleared afterwards in every
            // case, so isOpen turns false and OpenCache can rebuild the client.
            try
            {
                this._client.Close();
            }
            catch (Exception e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)  
                  TraceLogEx.Write("RemoteParkingAgent: Exception during client close: {0}", e);
            }
            this._client = null;

            if (TraceLogEx.traceSwitch.TraceVerbose)            
              TraceLogEx.Write("< RemoteParkingAgent: Embedded Parking Cache client is closed.");                                        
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
                TraceLogEx.Write("> RemoteParkingCache.GetSerialisedObject, retry:" + retry.ToString());                                  

            // Fails fast with InvalidOperationException when no client is held, for example after
            // CloseCache.
            if (this._client == null)
                throw new InvalidOperationException("A failure (the STB-DS client is not available) occurred while loading airport parking data into the cache.");            
            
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
                // Offset and length come from the index; the leading argument differs from the
                // flight plan agent's call.
                serailisedData =  this._client.GetCacheObject(2, index.Offset, index.Length); 
            }
            catch (CommunicationException e)
            {
                // No each to Log4net here, because we don't yet know if the retry will succeed.
                if (TraceLogEx.traceSwitch.TraceVerbose)                 
                    TraceLogEx.Write("RemoteParkingCache.GetSerialisedObject: Retrying after Communication Exception\n{0}", ExceptionHandler.FormatException(e));
                // On the first failure the client is rebuilt and the method recurses with retry
                // false. A second CommunicationException on that call takes the else branch, so
                // there are at most two attempts.
                if (retry)
                {
                    this.CloseCache();
                    this.OpenCache();
                    serailisedData = GetSerialisedObject(ref index, false); // try once more
                }
                else
                    throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:",e);
            }
            catch (Exception e)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:",e);
            }

            // Any one-byte reply is taken as a failure code, so a genuine object must be longer
            // than one byte; this branch always throws.
            if (serailisedData.Length == 1)
            {
                // Enum.ToObject accepts the byte even when it matches no named member. Such a
                // value falls to the default case, and Enum.GetName then yields null in the
                // message.
                CacheManager.LOAD_FAILURES failureType = (CacheManager.LOAD_FAILURES)Enum.ToObject(typeof(CacheManager.LOAD_FAILURES), serailisedData[0]);
                string message;
                switch (failureType)
                {
                    // For COMPILING, the session is disconnected with a message that reports the
                    // airport database as being compiled and names the simulator to reconnect to.
                    case CacheManager.LOAD_FAILURES.COMPILING:
                        message = String.Format("The SuperTrafficBoard airport database is currently being compiled.  Please reconnect to {0} when compilation has finished.",FlightSimulator.GetSimulatorName());
                        throw new StbDisconnectException(message);

                    // Every other failure code becomes an InvalidOperationException that names the
                    // code, not a disconnect.
                    default:                        
                        throw new InvalidOperationException(String.Format("A failure {0} occurred while loading airport parking data into the cache.",
                                                        Enum.GetName(typeof(CacheManager.LOAD_FAILURES), failureType)));                        
                }                           
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                this._sw.Stop();
                TraceLogEx.Write("< RemoteParkingAgent.GetSerialisedObject: Loaded object at {0} in {1} ms.", index.Offset, this._sw.ElapsedMilliseconds);
            }

            return serailisedData;
        }        
    }
}
