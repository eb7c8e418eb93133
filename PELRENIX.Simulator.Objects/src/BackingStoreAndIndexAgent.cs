using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Backing store agent.
    /// <para>Derived classes contain 
    /// <list type="bullet">
    ///   <item>
    ///   <description>An Index of records in the store, an access methods for the Store and Index.</description>
    ///   </item>
    ///   <item>
    ///   <description>An Index of cache size estimates, access methods for the Store, Index and size estimates.</description>
    ///   </item>
    /// </list>
    /// </para>
    /// </summary>
    public class BackingStoreAndIndexAgent: BackingStoreAgent
    {
        #region Constants and Enums
        private const string DatabaseMismatchMsg = "BackingStoreAndIndexAgent.Load: Mismatch between backing data store ({0}) and index ({1}).\r\n\r\nThis problem typically occurs after something failed during a previous {3} Airports Database compile.  Please try the following before contacting us for assistance:\r\n\r\n1) Close {3}. \r\n2) Delete all files ending in '.bin' in the {3} Application Database Folder ({2}).\r\n3) Restart {3} and click {4}.\r\n\r\nFurther information is shown below.";

        private const string CompileInstructionSTBDS = "'Compile Airports Database' icon in the 'Scenery' tab";

        private const string CompileInstructionSTB = "'Compile Airports' option from the 'Configuration' menu.";

        #endregion

        #region Constructors

        public BackingStoreAndIndexAgent(string primaryBackingStorePath, string primaryBackingStoreIndex, string defaultBackingStorePath, string defaultBackingStoreIndex)
            : base(primaryBackingStorePath, defaultBackingStorePath)
        {
            _primaryBackingStoreIndex = primaryBackingStoreIndex;
            _defaultBackingStoreIndex = defaultBackingStoreIndex;
        }
        #endregion Constructors

        #region Methods
        public void Attach()
        {
            bool primaryDb = base.Attach();
            bool primaryIndex = Load();

            // The pairing of database and index, both primary or both default.
            if (primaryDb != primaryIndex)
            {
                string localAppDataPath = FileHelper.Instance.GetStbFamilyAppDataFilePath("*.bin", FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, false);

                string msg;
                
                if (StbFamilyAppType.GetAppTypeFromRunTime() == ApplicationType.StbDataServer)
                    msg = string.Format(DatabaseMismatchMsg, primaryDb, primaryIndex, localAppDataPath, Application.ProductName, CompileInstructionSTBDS);
                else
                    msg = string.Format(DatabaseMismatchMsg, primaryDb, primaryIndex, localAppDataPath, Application.ProductName, CompileInstructionSTB);

                throw new InvalidOperationException(msg);
            }
        }

        /// <summary>
        /// Open the backing store index binary.
        /// <para>Open the optimised backing store index binary that ships with the application.
        /// If that isn't available then open the default database index that is installed with every user and 
        /// read/write protected.  If that isn't available throw an exception.
        /// </para>
        /// <para>Read all of the currently compiled database indicies into a memory block.</para>
        /// </summary>
        /// <returns>True if primary index was opened, false if default was opened.</returns>
        private bool Load()
        {
            string indexPathToUse = null;
            bool usedPrimaryIndex = false;

            // Look for optimised persisted binary copy of current database files
            if (File.Exists(_primaryBackingStoreIndex))
            {
                indexPathToUse = _primaryBackingStoreIndex;
                usedPrimaryIndex = true;
            }
            // If that isn't availble look for base database files that ship with the program
            else if (File.Exists(_defaultBackingStoreIndex))
                indexPathToUse = _defaultBackingStoreIndex;

            // Throw exception if neither is available.
            if (indexPathToUse == null)
                throw new InvalidOperationException(
                    string.Format("BackingStoreAndIndexAgent.Load: Unable to open either primary backing store index {0} or default index {1}.  The current directory is {2}",
                    _primaryBackingStoreIndex, _defaultBackingStoreIndex, Directory.GetCurrentDirectory()));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("BackingStoreIndexAgent.Load: Loading index {0}", indexPathToUse);
            _serialisedBackingStoreIndex = File.ReadAllBytes(indexPathToUse);

            return usedPrimaryIndex;
        }

        public void Detach()
        {
            base.Detach();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("BackingStoreAndIndexAgent.Detach: Deatching the serialised index.");
            _serialisedBackingStoreIndex = null;
        }

        public void OpenForWriting(int cacheCountEstimate)
        {
            OpenForWriting();

            // If the Writer is already open then close it and fail.
            if (isWriterOpen())
                throw new ArgumentException("BackingStoreAndIndex.OpenForWriting: Backing Store is already open for writing");

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("BackingStoreAndIndex.OpenForWriting: Backing store index {0} opening for writing.", _primaryBackingStoreIndex);

            _compileTimeBackingStoreindex = new Hashtable(cacheCountEstimate);
            _backingStoreIndexWriter = new BinaryWriter(File.Create(_primaryBackingStoreIndex));
        }

        public void CloseForWriting()
        { 
            base.CloseForWriting();

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("BackingStoreAndIndex.CloseForWriting: Writing Index to {0}.", _primaryBackingStoreIndex);

            byte[] bytes = FileHelper.Serialise(_compileTimeBackingStoreindex);
            
            _backingStoreIndexWriter.Write(bytes);

            _backingStoreIndexWriter.Close();
            _backingStoreIndexWriter = null;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("BackingStoreAndIndex.CloseForWriting: Closed {0}.", _primaryBackingStoreIndex);
        }

        /// <summary>
        /// Delete the existing backing store index binary.
        /// </summary>
        public void Delete()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> BackingStoreAndIndexAgent.Delete");

            if (isIndexAttached()) 
                Detach();

            if (isWriterOpen())
                _backingStoreIndexWriter.Close();

            if (File.Exists(_primaryBackingStoreIndex))
            { 
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("BackingStoreAndIndexAgent.Delete: Deleting Backing Store Index '{0}'", _primaryBackingStoreIndex);

                File.Delete(_primaryBackingStoreIndex);
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("BackingStoreAndIndexAgent.Delete: Backing Store Index '{0}' does not exist.", _primaryBackingStoreIndex);
            }

            base.Delete();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< BackingStoreAndIndexAgent.Delete");
        }
        #endregion Methods

        #region Accessors and Mutators
        public bool isIndexAttached()
        {
            bool isIndexAttached = (_serialisedBackingStoreIndex != null);
            return isIndexAttached;
        }

        public bool isWriterOpen()
        {
            bool isWriterOpen = _backingStoreIndexWriter != null;
            return isWriterOpen;
        }

        /// <summary>
        /// Write an object directly to the new backing store binary.
        /// <para>The writer must be open.</para>
        /// </summary>
        /// <param name="key">The indexed key to the data, eg ICAO code for airport.</param>
        /// <param name="cacheMember">The object to write</param>
        public void WriteToBackingStore(string key, object cacheMember)
        {
            Cache.BACKING_STORE_INDEX index = WriteToBackingStore(cacheMember);

            // Save the information required to open and read the serialised data at a later point.
            _compileTimeBackingStoreindex.Add(key, index);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("BackingStoreAndIndexAgent.WriteToBackingStore Key {0} has cache object size {1}.", key, index.Length);
        }


        public string primaryBackingStoreIndex
        {
            get { return _primaryBackingStoreIndex; }
        }

        public byte[] serialisedBackingStoreIndex
        {
            get { return _serialisedBackingStoreIndex; }
        }

        #endregion Accessors and Mutators

        #region Private Data
        private string _primaryBackingStoreIndex = null;
        private string _defaultBackingStoreIndex = null;

        // The binary of the index, used when all objects need to be loaded.
        private byte[] _serialisedBackingStoreIndex = null;

        private BinaryWriter _backingStoreIndexWriter = null;

        private Hashtable _compileTimeBackingStoreindex = null;

        #endregion Private Data
    }
}
