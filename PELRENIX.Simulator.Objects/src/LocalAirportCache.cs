using System;
using System.Collections;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Specialised Cache to provide Airport data to clients on the local machine.  Uses a static backing
    /// store held in a binary file. Holds an index of keys and offsets to retrive the requried data from
    /// the backing store.
    /// </summary>
    public class LocalAirportCache : AirportCache, ILocalCacheAgent, ILocalCache
    {
        #region ------------------ MEMBERS -------------------
        /// <summary>
        /// The path to the backing store.  The backing store is used by local and remote providers to
        /// load data into the cache on demand..
        /// </summary>
        public string primaryBackingStorePath { get { return _backingStore.primaryBackingStorePath; } }

        /// <summary>
        ///The path to the backing index.
        /// </summary>
        public string primaryBackingStoreIndex { get { return _backingStore.primaryBackingStoreIndex; } }
        #endregion ------------------ MEMBERS -------------------

        #region ------------------- IMPLEMENTATION ------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        public LocalAirportCache()
        {
            // The compiled files are looked up by file name in the common application data folder.
            // The Data/ relative paths below are handed to the agent as well, so it is given two
            // candidate locations for each of the data file and the index.
            string binFile = _fileHelper.GetStbFamilyAppDataFilePath(COMPILED_AIRPORT_DATABASE_FILE, FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, false);
            string idxFile = _fileHelper.GetStbFamilyAppDataFilePath(COMPILED_AIRPORT_INDEX_FILE, FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, false);
            // The agent owns both the data file and its index. Every read and write in this class
            // goes through this one instance.
            _backingStore = new BackingStoreAndIndexAgent(binFile, idxFile, DEFAULT_AIRPORT_DATABASE_PATH, DEFAULT_AIRPORT_INDEX_PATH);
            // The constructor attaches straight away, so a new instance is already open and has
            // its index loaded.
            OpenCache();
        }

        /// <summary>
        /// Gets a structured object from the backing store, using the supplied index.
        /// </summary>
        /// <param name="index">The index for the object within the backing store.</param>
        /// <returns>Serialised data.</returns>
        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            // There is no attachment check here. The flight plan and parking agents return a
            // single zero byte when detached.
            byte[] data = _backingStore.Get(ref index);
            return data;
        }

        /// <summary>
        /// Opens the backing store and loads the index into the client cache.
        /// </summary>
        public override void OpenCache()
        {
            if (_backingStore.isAttached())
                new System.InvalidOperationException("LocalAirportCache.OpenCache: Airport Cache backing store is already attached.");
            // A store that is open for writing may be incomplete, so reading it is refused until
            // the writer has been closed.
            if (_backingStore.isWriterOpen())
                throw new ArgumentException("LocalAirportCache.OpenCache: Opening Airport Cache backing store for write.");
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalAirportCache.OpenCache: Opening the cache!");

            // The serialised index is read after attaching, so Attach must stay ahead of the
            // Deserialise call. The result replaces _index as a Hashtable.
            _backingStore.Attach();

            //
            // Load the index into the client cache.
            //
            _index = (Hashtable)FileHelper.Deserialise(_backingStore.serialisedBackingStoreIndex);
        }

        /// <summary>
        /// Closes the cache.
        /// </summary>
        public override void CloseCache()
        {
            // Closing a detached airport cache throws. The flight plan and parking agents only log
            // in the same case.
            if (!_backingStore.isAttached())
                throw new System.InvalidOperationException("LocalAirportCache.CloseCache: Airport backing store is not attached.");

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalAirportCache.CloseCache: Detaching backing store from airport cache.");
                
            _backingStore.Detach();
            // Cached entries are cleared after detaching, so nothing read from the old store
            // outlives the attachment.
            ClearCache();
        }

        public override bool isOpen()
        {
            return _backingStore.isAttached();
        }

        /// <summary>
        /// Opens the backing store for write operations.  This will overwrite any exisiting backing store.  No reading is allowed.
        /// </summary>
        public void OpenBackingStoreForWriting()
        {
            // The store must be neither attached for reading nor already being written, because
            // writing overwrites the existing store.
            if (_backingStore.isAttached())
                throw new System.InvalidOperationException("LocalAirportCache.OpenBackingStoreForWriting: Airport Cache backing store is currently open.");
            if (_backingStore.isWriterOpen())
                throw new System.InvalidOperationException("LocalAirportCache.OpenBackingStoreForWriting: Airport Cache backing store is already open for writing.");

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalAirportCache.OpenBackingStoreForWriting: Opening cache for writing.");

            // The writer is opened with MAX_AIRPORT_COUNT, which is 24633 airports.
            _backingStore.OpenForWriting(MAX_AIRPORT_COUNT);
            // Entries from the previous store are dropped so they cannot be served while the new
            // one is being built.
            ClearCache();
        }

        /// <summary>
        /// Writes the cache member to the backing store under the given key.  The store should be already open for
        /// writing.
        /// </summary>
        /// <param name="key">Key of the cache member.</param>
        /// <param name="cacheMember">Cache member object.</param>
        public void WriteToBackingStore(string key, object cacheMember)
        {
            // No writer-open check is made here. The state check is left to the agent.
            _backingStore.WriteToBackingStore(key, cacheMember);
        }

        /// <summary>
        /// Closes the airport cache backing store for writing.  This is finalise the backing store and the the index.
        /// The backing store can now be used for reading.
        /// </summary>
        public void CloseBackingStoreForWriting(bool ignoreErrors)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> LocalAirportAgent.CloseBackingStoreForWriting: Closing Airport cache backing store for writing, ignoreErrors:{0}", ignoreErrors);

            // With ignoreErrors true, closing a store that is not open for writing is only logged.
            // Cleanup paths can therefore call this without checking the state first.
            if (!_backingStore.isWriterOpen())
            {
                if (!ignoreErrors)
                    throw new System.InvalidOperationException("LocalAirportCache.CloseBackingStoreForWriting: Airport Cache backing store is not open for write.");
                else
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< LocalFlightPlanAgent.CloseBackingStoreForWriting: Store not open for writing, and ignoreErrors is true.");
                        
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("LocalAirportCache.CloseBackingStoreForWriting: Closing cache.");
                    
                // Closing finalises the data and the index. The cache is cleared so a later
                // OpenCache loads the index from the finished store.
                _backingStore.CloseForWriting();
                ClearCache();

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< LocalAirportCache.CloseBackingStoreForWriting: Closed");
                    
            }
        }

        /// <summary>
        /// Deletes the backing store.  Used by the database maker when the parser fails.  Data is not valid.
        /// </summary>
        public void DeleteBackingStore()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalAirportCache.DeleteBackingStore Deleting Airprot Cache backing store.");
                
            // No state checks are made. Deletion is attempted whether the store is attached, open
            // for writing, or neither.
            _backingStore.Delete();
        }

        /// <summary>
        /// Returns the serialised backing store index.
        /// </summary>
        /// <returns>Serialsied array.</returns>
        public override byte[] GetSerialisedIndicies()
        {
            // These are the raw index bytes. OpenCache deserialises the same bytes into a
            // Hashtable.
            return _backingStore.serialisedBackingStoreIndex;
        }

        public override string GetBackingStoreName()
        {
            // Reports the path the agent is attached to, not primaryBackingStorePath.
            return _backingStore.attachedPath;
        }
        #endregion ------------------- IMPLEMENTATION ------------------

        #region ------------------- MEMBERS --------------------
        /// <summary>
        /// Filename of compiled binary airport data file.
        /// </summary>
        private const string DEFAULT_AIRPORT_DATABASE_PATH = "Data/Airports.bin";

        /// <summary>
        /// Filename of compiled index file.
        /// </summary>
        private const string DEFAULT_AIRPORT_INDEX_PATH = "Data/Index.bin";

        /// <summary>
        /// Filename of compiled binary airport data file, used by MakeAirportBackingStore when working
        /// with STB-DS.
        /// </summary>
        private const string COMPILED_AIRPORT_DATABASE_FILE = "Airports.bin";

        /// <summary>
        /// Filename of compiled index file.
        /// </summary>
        private const string COMPILED_AIRPORT_INDEX_FILE = "Index.bin";

        /// <summary>
        /// Maximum number of airports in the Airport Cache
        /// </summary>
        private const int MAX_AIRPORT_COUNT = 24633;

        private BackingStoreAndIndexAgent _backingStore;

        /// <summary>
        /// Holds the airport index.  Allows fast name lookup.
        /// </summary>
        private Hashtable _airportIndex = new Hashtable();
        #endregion ------------------- MEMBERS --------------------
    }
}
