using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Client cache for Parking Cache. Used to interact with the backing store creating a
    /// suitable data abstraction (a structred object).
    /// </summary>
    public abstract class ParkingAgent : IEmbeddedCacheAgent
    {        
        #region -------------INTERFACE-------------
        /// <summary>
        /// Constructor. 
        /// </summary>
        public ParkingAgent()
        {
            // Set in the base constructor, which runs before the derived constructor body, so
            // derived agents can resolve their file paths with it.
            _fileHelper = FileHelper.Instance;
            // Logs the concrete helper type that FileHelper.Instance returned.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("ParkingAgent.ctor(): FileHelperFactory vended type: " + _fileHelper.ToString());
        }

        /// <summary>
        /// Opens the backing store ready for loading names.
        /// </summary>
        public abstract void OpenCache();

        /// <summary>
        /// Closes the backing store.
        /// </summary>
        public abstract void CloseCache();

        /// <summary>
        /// Checks whether the cache is ready.
        /// </summary>
        /// <returns>true if open.</returns>
        public abstract bool isOpen();

         /// <summary>
        /// Returns the parking data given the index.
        /// </summary>
        /// <param name="parkingIndex">The index to the data in the backing store from the lookup table.</param>
        /// <returns>A serialised byte array or null if not found.</returns>
        public abstract byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX parkingIndex);
        #endregion -------------INTERFACE-------------

        #region ------------ INHERITED MEMBERS  -----------------
        /// <summary>
        /// Protected so that derived agents resolve backing store paths through the same shared
        /// helper.
        /// </summary>
        protected FileHelper _fileHelper;
        #endregion ------------ INHERITED MEMBERS  -----------------
    }
}
