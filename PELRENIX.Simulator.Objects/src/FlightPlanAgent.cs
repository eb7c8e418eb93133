/*
 * Abstract base for agents that serialise a flight plan into the embedded cache: subclasses supply
 * open, close and open-state checks, and return serialised bytes for a backing-store index passed
 * by ref. The constructor puts the shared FileHelper instance in _fileHelper for subclasses.
 */
using System.Xml.Serialization;

using PELRENIX.STB.Simulator;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using static PELRENIX.Simulator.Objects.Cache.BACKING_STORE_INDEX;
namespace PELRENIX.Simulator.Objects
{
    /**
     * Base class for serialising and de-serialising the cachable flight plan
    */
    public abstract class FlightPlanAgent : IEmbeddedCacheAgent
    {
        protected FileHelper _fileHelper;

        public abstract void OpenCache();
        public abstract void CloseCache();
        public abstract bool isOpen();
        public abstract byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX parkingIndex);

        public FlightPlanAgent()
        {
            this._fileHelper = FileHelper.Instance;
            if ( TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FlightPlanAgent.ctor(): FileHelperFactory vended type: "+_fileHelper.ToString());
        }
    }
}
