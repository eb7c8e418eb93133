using System;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Specialised Cache to provide parking data to clients on the local machine.  Uses a static backing
    /// store held in a binary file. The agent holds an index of keys and offsets to retrieve the required
    /// data from the backing store.  This is issued by the cache itself to retrieve the data from the
    /// backing store.
    /// </summary>
    public class LocalParkingAgent : ParkingAgent, ILocalEmbeddedCacheAgent
    {
        #region -------------------- MEMBERS ------------------------
        /// <summary>
        /// Filename of compiled binary parking data file create by MakeDatabaase tool.
        /// </summary>
        public const string COMPILED_BACKING_STORE_NAME = "Parking.bin";

        /// <summary>
        /// Path to the binary backing store.
        /// </summary>
        private const string DEFAULT_BACKING_STORE_PATH = "Data\\Parking.bin";

        /// <summary>
        /// Owned by this agent. All reads and writes of parking data go through it.
        /// </summary>
        private BackingStoreAgent _backingStore = null;
        #endregion -------------------- MEMBERS ------------------------

        #region -------------------- IMPLEMENTATION -------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        public LocalParkingAgent()
        {
            string binary = _fileHelper.GetStbFamilyAppDataFilePath(LocalParkingAgent.COMPILED_BACKING_STORE_NAME, FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, false);
            // Both the compiled location and the Data default are handed to the agent.
            _backingStore = new BackingStoreAgent(binary, DEFAULT_BACKING_STORE_PATH);
            // Opens on construction, so a new agent is attached at once.
            OpenCache();
        }

        /// <summary>
        /// Opens the backing store ready for loading names.
        /// </summary>
        public override void OpenCache()
        {
            // Unlike the flight plan agent, opening an already attached parking store throws.
            if (_backingStore.isAttached())
                    throw new System.InvalidOperationException("LocalParkingCache.OpenCache: Embedded Parking Cache is already open.");
            // Reading is refused while the writer is open, because the store may still be
            // incomplete.
            if (_backingStore.isWriterOpen())
                throw new ArgumentException("LocalParkingCache.OpenCache: Embedded Parking Cache backing store is open for write.");
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalParkingCache.OpenCache: Opening the cache!");

            _backingStore.Attach();
        }

        /// <summary>
        /// Closes the backing store, leaving the cache completely empty.
        /// </summary>
        public override void CloseCache()
        {
            // Closing an already detached store is only logged, so CloseCache may be called more
            // than once.
            if(!_backingStore.isAttached())
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("LocalParkingAgent.CloseCache:Embedded Parking Cache backing store is not open.");
            }else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("LocalParkingAgent.CloseCache: Closing Embedded Paring cache by detaching the backing store.");
                    _backingStore.Detach();
            }
        }

        /// <summary>
        /// Returns the open state of the cache.
        /// </summary>
        /// <returns>true if cache is open.</returns>
        public override bool isOpen()
        {
            return _backingStore.isAttached();
        }

        /// <summary>
        /// Opens the backing store for write operations.  This will overwrite any exisiting backing store.  No reading is allowed.
        /// </summary>
        public void OpenBackingStoreForWriting()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalParkingAgent.OpenBackingStoreForWriting: Opening Embedded Parking backing store for writing.");
                
            // Only a second writer is refused. An attached store does not block opening for
            // writing.
            if (_backingStore.isWriterOpen())
                throw new System.InvalidOperationException("LocalParkingAgent.OpenBackingStoreForWriting: Embedded Parking Backing Store is already open for writing.");

            _backingStore.OpenForWriting();
        }

        /// <summary>
        /// Deletes the backing store.  Used by the database maker when the parser fails.  Data is not valid.
        /// </summary>
        public void DeleteBackingStore()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalParkingAgent.DeleteBackingStore: Deleting Embedded Parking backing store.");
                
            // No state checks are made before deleting.
            _backingStore.Delete();
        }



        /// <summary>
        /// Closes the parking backing store for writing.  This is finalise the backing store and the the index.
        /// The backing store can now be used for reading.
        /// </summary>
        public void CloseBackingStoreForWriting(bool ignoreErrors)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> LocalParkingAgent.CloseBackingStoreForWriting: Closing Embedded Parking backing store for writing, ignoreErrors: {0}", ignoreErrors);
                

            // When ignoreErrors is true, a store that is not open for writing is only logged, so
            // cleanup code can call this unconditionally.
            if (!_backingStore.isWriterOpen())
            {
                if (!ignoreErrors)
                    throw new System.InvalidOperationException("LocalParkingAgent.CloseBackingStoreForWriting: Embedded Parking Backing Store is already closed for writing.");
                else
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< LocalParkingAgent.CloseBackingStoreForWriting: Store not open for writing, and ignoreErrors is true.");
                        
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("LocalParkingCache.CloseBackingStoreForWriting: Closing cache.");
                    
                // After this the store can be attached and read.
                _backingStore.CloseForWriting();
                
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< LocalParkingAgent.CloseBackingStoreForWriting: Closed");
                    
            }
        }
        #endregion -------------------- IMPLEMENTATION -------------------

        #region -------------------- INHERITED MEMBERS ------------------------        

        /// <summary>
        /// Returns a serialised structured object (Parking), given an index within the backing store.
        /// </summary>
        /// <param name="index">The index to the structured object.</param>
        /// <returns>A byte array of serialised parking data.</returns>
        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            if (!_backingStore.isAttached())
            {
                // When detached, callers get a single zero byte instead of serialised parking
                // data, null or an exception.
                return new byte[1] { 0 };
            }

            return _backingStore.Get(ref index);
        }

        /// <summary>
        /// Writes the parking data to the backing store.  The store should be already open for
        /// writing.
        /// </summary>
        /// <param name="cacheMember">Parking data.</param>
        /// <returns>An index object containing the offset of the data in the backing store, and the length.</returns>
        public Cache.BACKING_STORE_INDEX WriteToBackingStore(object cacheMember)
        {
            // Writes are refused unless OpenBackingStoreForWriting has been called first.
            if (!_backingStore.isWriterOpen())
                throw new System.InvalidOperationException("LocalParkingAgent.WriteToBackingStore: Parking Backing Store is not open for writing.");

            // The returned offset and length are the only way to read this parking back, so
            // callers must keep them.
            Cache.BACKING_STORE_INDEX indexLengthPair = _backingStore.WriteToBackingStore(cacheMember);

            return indexLengthPair;
        }
        #endregion -------------------- INHERITED MEMBERS ------------------------
    }
}
