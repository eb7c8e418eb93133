using System;
using System.IO;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Backing store agent Base class.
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
    /// This base class provides write and read access methods, open extensions.
    /// </summary>
    public class BackingStoreAgent
    {
        #region Constructors
        public BackingStoreAgent(string backingStorePath)
        {
            _primaryBackingStorePath = backingStorePath;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("FSObjects.BackingStoreAgent.ctor() _primaryBSPath:{0}", _primaryBackingStorePath);
        }

        public BackingStoreAgent(string backingStorePath, string defaultBackingStorePath)
        {
            _primaryBackingStorePath = backingStorePath;
            _defaultBackingStorePath = defaultBackingStorePath;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("FSObjects.BackingStoreAgent.ctor() _primaryBSPath:{0}, _defaultBSPath:{1}", _primaryBackingStorePath, _defaultBackingStorePath);
        }
        #endregion

        #region Backing Store accessors
        /// <summary>
        /// Attached means a reader is open, on either the primary or the default store.
        /// </summary>
        public bool isAttached()
        {
            return _backingStoreReader != null;
        }

        public bool isWriterOpen() 
        {
            return _backingStoreWriter != null;
        }

        /// <summary>
        /// Open the backing store binary.
        /// <para>Open the optimised backing store binary.  If non exists use the
        /// default database that ships with the application.
        /// </para>
        /// </summary>
        /// <returns>True if primary index was opened, false if default was opened.</returns>
        public bool Attach()
        {
            bool usedPrimary = false;

            if (File.Exists(_primaryBackingStorePath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("FSObjects.BackingStoreAgent.Attach() Using primary backing store {0}", _primaryBackingStorePath);

                _backingStoreReader = new BinaryReader(File.OpenRead(_primaryBackingStorePath));

                _attachedPath = _primaryBackingStorePath;

                usedPrimary = true;
            }
            else
            {
                if ((_defaultBackingStorePath != null) && File.Exists(_defaultBackingStorePath))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("FSObjects.BackingStoreAgent.Attach() Using default backing store {0}", _defaultBackingStorePath);

                    _backingStoreReader = new BinaryReader(File.OpenRead(_defaultBackingStorePath));

                    _attachedPath = _defaultBackingStorePath;
                }
                else
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("FSObjects.BackingStoreAgent.Attach() Backing store not available, primary {0}, default {1}.", _primaryBackingStorePath, _defaultBackingStorePath);
                }
            }

            return usedPrimary;
        }

        /// <summary>
        /// Must only be called while attached, because the reader is closed without a null check.
        /// </summary>
        public void Detach()
        {
            _backingStoreReader.Close();
            _backingStoreReader = null;
            _attachedPath = null;
        }

        public void OpenForWriting()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("BackingStoreAgent.OpenForWriting: Opening {0}", _primaryBackingStorePath);

            // If the Writer is already open then close it and fail.
            if (isWriterOpen())
                new ArgumentException("BackingStoreAgent.OpenForWriting: Backing Store is already open for writing");

            // Release the reader first: it may hold the primary file open, and File.Create
            // truncates that same file.
            if (isAttached())
                Detach();

            _backingStoreWriter = new BinaryWriter(File.Create(_primaryBackingStorePath));
        }

        public void Delete()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("BackingStoreAgent.Delete");

            // Close both handles before deleting so no open stream keeps the file in use.
            if (isAttached()) 
                Detach();

            if (isWriterOpen())
                CloseForWriting();

            if (File.Exists(_primaryBackingStorePath))
            { 
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("BackingStoreAgent.Delete: Deleting backing store '{0}'", _primaryBackingStorePath);

                File.Delete(_primaryBackingStorePath);
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("BackingStoreAgent.Delete: Backing Store '{0}' does not exist.", _primaryBackingStorePath);
            }
        }

        public void CloseForWriting()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("BackingStoreAgent.CloseForWriting: Closed {0}", _primaryBackingStorePath);

            _backingStoreWriter.Close();
            _backingStoreWriter = null;
        }

        /// <summary>
        /// When detached this returns a one-byte array holding zero, not null or an empty array.
        /// ReadBytes returns fewer than Length bytes if the stream ends early.
        /// </summary>
        public byte[] Get(ref Cache.BACKING_STORE_INDEX index)
        {
            if (!isAttached())
                return new byte[] { 0 };

            _backingStoreReader.BaseStream.Seek(index.Offset, SeekOrigin.Begin);
            byte[] bytes = _backingStoreReader.ReadBytes(index.Length);

            return bytes;
        }

        /// <summary>
        /// Write an object directly to the new backing store binary.
        /// <para>The writer must be open.</para>
        /// </summary>
        /// <param name="cacheMember">The object to write</param>
        /// <returns>An index to the object, offset and size in the file, used at runtime</returns>
        public Cache.BACKING_STORE_INDEX WriteToBackingStore(object cacheMember)
        {
            // The offset is captured before writing, so it points at the start of this record. For
            // example, at position 0 a 120-byte record gives index (0, 120) and the next record
            // starts at 120. Convert.ToInt32 throws OverflowException once the position passes
            // int.MaxValue.
            int _cacheMemberOffset = Convert.ToInt32(_backingStoreWriter.BaseStream.Position);
            Byte[] bytes = FileHelper.Serialise(cacheMember);
            
            _backingStoreWriter.Write(bytes);

            Cache.BACKING_STORE_INDEX index = new Cache.BACKING_STORE_INDEX(_cacheMemberOffset, bytes.Length);

            return index;
        }
        #endregion Backing Store accessors

        #region Member data
        public string primaryBackingStorePath
        {
            get { return _primaryBackingStorePath; }
        }

        public string attachedPath
        {
            get { return _attachedPath; }
        }

        #endregion Member data

        #region Private Data
        // The reader used for retrieving records
        private BinaryReader _backingStoreReader = null;
        private BinaryWriter _backingStoreWriter = null;

        private string _primaryBackingStorePath = null;
        private string _attachedPath = null;
        private string _defaultBackingStorePath = null;

        #endregion Private Data
    }
}
