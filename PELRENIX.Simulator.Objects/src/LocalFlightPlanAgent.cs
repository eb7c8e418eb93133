using System;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Client cache for Embedded FlightPlan Cache, does not hold an index of keys to provide fast lookup.
    /// The cache itself performs lookups and this data de-normalised from the input data file.  If not
    /// available when the application is launched a new backing store is created which is normalised.
    /// Pressing F5/CTRL-F5 wipes the existing backing store giving the user a fresh start as a new 
    /// airport database is loaded.
    /// </summary>
    public class LocalFlightPlanAgent : FlightPlanAgent, ILocalEmbeddedCacheAgent
    {
        #region -------------------- MEMBERS ------------------------
        /// <summary>
        /// File name only. It is resolved under the common application data folder in the
        /// constructor.
        /// </summary>
        public const string BACKING_STORE = "FlightPlans.bin";

        private BackingStoreAgent _backingStore = null;
        #endregion -------------------- MEMBERS ------------------------

        #region -------------------- IMPLEMENTATION -------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        public LocalFlightPlanAgent()
        {
            string binary = _fileHelper.GetStbFamilyAppDataFilePath(LocalFlightPlanAgent.BACKING_STORE, FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, false);

            // Only the compiled path is passed. Unlike the airport and parking stores, there is no
            // Data/ default.
            _backingStore = new BackingStoreAgent(binary);
            // Opens on construction, so a new agent is attached at once.
            OpenCache();
        }

        /// <summary>
        /// Opens the backing store ready for loading flight plans.
        /// </summary>
        public override void OpenCache()
        {
            if (_backingStore.isAttached())
                new System.InvalidOperationException("LocalFlightPlanCache.OpenCache: Embedded FlightPlan Cache is already open.");
            // Reading is refused while the writer is open, because the store may still be
            // incomplete.
            if (_backingStore.isWriterOpen())
                throw new ArgumentException("LocalFlightPlanCache.OpenCache: Embedded FlightPlan Cache backing store is open for write.");
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalFlightPlanCache.OpenCache: Opening the cache!");

            // No index is loaded here. Lookups depend on the BACKING_STORE_INDEX values returned
            // by WriteToBackingStore.
            _backingStore.Attach();
        }

        /// <summary>
        /// Closes the backing store, leaving the cache completely empty.
        /// </summary>
        public override void CloseCache()
        {
            // Closing an already detached store is only logged, so CloseCache may be called more
            // than once.
            if (!_backingStore.isAttached())
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("LocalFlightPlanAgent.CloseCache:Embedded Flight Plan Cache backing store is not open.");
            }else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("LocalFlightPlanAgent.CloseCache: Closing Embedded FlightPlan cache by detaching the backing store.");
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
                TraceLogEx.Write("LocalFlightPlanAgent.OpenBackingStoreForWriting: Opening Embedded FlightPlan backing store for writing.");

            // Only a second writer is refused. Unlike the airport cache, an attached store does
            // not block opening for writing.
            if (_backingStore.isWriterOpen())
                throw new System.InvalidOperationException("LocalFlightPlanAgent.OpenBackingStoreForWriting: Embedded FlightPlan Backing Store is already open for writing.");

            // No capacity is given, unlike the airport store.
            _backingStore.OpenForWriting();
        }

        /// <summary>
        /// Deletes the backing store.  Used by the database maker when the parser fails.  Data is not valid.
        /// </summary>
        public void DeleteBackingStore()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("LocalFlightPlanAgent.DeleteBackingStore: Deleting Embedded FlightPlan backing store.");

            // No state checks are made before deleting.
            _backingStore.Delete();
        }

        /// <summary>
        /// Closes the flight plan backing store for writing.  This is finalise the backing store and the the index.
        /// The backing store can now be used for reading.
        /// </summary>
        public void CloseBackingStoreForWriting(bool ignoreErrors)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> LocalFlightPlanAgent.CloseBackingStoreForWriting: Closing Embedded FlightPlan backing store for writing, ignoreErrors:{0}", ignoreErrors);

            // When ignoreErrors is true, a store that is not open for writing is only logged, so
            // cleanup code can call this unconditionally.
            if (!_backingStore.isWriterOpen())
            {
                if (!ignoreErrors)
                    throw new System.InvalidOperationException("LocalFlightPlanAgent.CloseBackingStoreForWriting: Embedded FlightPlan Backing Store is already closed for writing.");
                else
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< LocalFlightPlanAgent.CloseBackingStoreForWriting: Store not open for writing, and ignoreErrors is true.");
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("LocalFlightPlanCache.CloseBackingStoreForWriting: Closing cache.");
                // After this the store can be attached and read. There is no cached index to
                // clear.
                _backingStore.CloseForWriting();

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< LocalFlightPlanAgent.CloseBackingStoreForWriting: Closed");
            }

        }
        #endregion -------------------- IMPLEMENTATION -------------------

        #region -------------------- INHERITED MEMBERS ------------------------

        /// <summary>
        /// Returns a structured object given an index to the backing store.
        /// </summary>
        /// <param name="index">The index to the serialised data.</param>
        /// <returns>A byte array of serialised structured objects.</returns>
        public override byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index)
        {
            if (!_backingStore.isAttached())
            {
                // When detached, callers get a single zero byte instead of serialised data, null
                // or an exception.
                return new byte[1]{0};
            }
                
            return _backingStore.Get(ref index);
        }

        /// <summary>
        /// Writes the flight plan to the backing store.  The store should be already open for
        /// writing.
        /// </summary>
        /// <param name="cacheMember">Flight plan data.</param>
        /// <returns>An index object containing the offset of the data in the backing store, and the length.</returns>
        public Cache.BACKING_STORE_INDEX WriteToBackingStore(object cacheMember)
        {
            // Writes are refused unless OpenBackingStoreForWriting has been called first.
            if (!_backingStore.isWriterOpen())
                throw new System.InvalidOperationException("LocalFlightPlanAgent.WriteToBackingStore: FlightPlan Backing Store is not open for writing.");

            // The returned offset and length are the only way to read this object back, so callers
            // must keep them.
            Cache.BACKING_STORE_INDEX indexLengthPair = _backingStore.WriteToBackingStore(cacheMember);

            return indexLengthPair;
        }
        #endregion -------------------- INHERITED MEMBERS ------------------------
    }
}
