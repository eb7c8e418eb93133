/*
 * Reads one database section of a BGL file into memory and indexes its records by sequence number.
 * LoadDatabase takes the section start from this instance's descriptor and ends the section at the
 * nearest other descriptor offset above it, or else at the supplied default end. It then copies
 * those bytes into _database. ExtractIndexes must run after LoadDatabase, because it reads the
 * index table from the start of that buffer. The protected Base_ helpers raise the four progress
 * and error events.
 */
using System;
using System.IO;
using System.Collections.Generic;

using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    public class BglDatabase
    {
        public event CompilationManager.IntEventHandler ReportProgress;
        /// <summary>
        /// Raises the event directly, so a handler must be subscribed first or a
        /// NullReferenceException follows. The other three helpers behave the same way.
        /// </summary>
        protected void Base_ReportProgress(int p)
        {
            ReportProgress(p);
        }
        public event CompilationManager.StringEventHandler ReportException;
        protected void Base_ReportException(string p)
        {
            ReportException(p);
        }
        public event CompilationManager.StringEventHandler SetProgressMessage;
        protected void Base_SetProgressMessage(string p)
        {
            SetProgressMessage(p);
        }
        public event CompilationManager.IntEventHandler ResetProgress;
        protected void Base_ResetProgress(int p)
        {
            ResetProgress(p);
        }

        public enum TYPES
        {
            AIRPORTS = 1,
            VEHICLES = 2,
            FLIGHT_PLANS_FS9 = 3,
            SECTORS_FS9 = 4,
            FLIGHT_PLANS_FSX_P3D = 5,
            SECTORS_FSX_P3D = 6,
            PORTS = 7
        }

        /// <summary>
        /// Equals the number of TYPES members.
        /// </summary>
        private const byte DATABASE_TYPES_COUNT = 7;

        protected BglDatabase.DESCRIPTOR _descriptor;

        protected uint _databaseStart = 0;
        protected uint _databaseEnd = 0;
        /// <summary>
        /// Maps each record's sequence number to its file offset as read from the index table;
        /// filled by ExtractIndexes.
        /// </summary>
        protected Dictionary<int, uint> _recordOffsets = null;
        protected byte[] _database = null;
        protected BinaryReader _bglReader = null;
        protected string _bglPath = null;


        public BglDatabase(){}

        public BglDatabase(string bglPath, BinaryReader bglReader, BglDatabase.DESCRIPTOR descriptor)
        {
            _bglPath = bglPath;
            _bglReader = bglReader;
            _descriptor = descriptor;
        }

        public void LoadDatabase(uint defaultDbEnd, Dictionary<TYPES, BglDatabase.DESCRIPTOR> dbDescriptors)
        {
            _databaseStart = _descriptor.Offset;
			_databaseEnd = defaultDbEnd;

         	// Find the end by finding the closest offset that is less than our default end.
            // Always take our known types into account.

            foreach (TYPES dbType in dbDescriptors.Keys)
            {
                uint offset = dbDescriptors[dbType].Offset;
                
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("BglDatabase.LoadDatabase: DatabaseType:{0}, Offset:{1}.", dbType, offset);

                // Example: start 500, default end 5000, and other sections at 200, 1200 and 3000
                // give an end of 1200. The section at 200 lies before the start, and this
                // section's own offset is excluded by the strict greater-than.
                if ((offset > _databaseStart) && (offset < _databaseEnd))
                    _databaseEnd = offset;
            }

         	_bglReader.BaseStream.Seek(_databaseStart, SeekOrigin.Begin);
            uint length = _databaseEnd - _databaseStart;
            _database = _bglReader.ReadBytes((int)length);
        }

        protected int GetStringLength(int startOffset, int length)
        {
            // Scans positions length-1 down to 1 and keeps the lowest one holding a zero byte,
            // with no zero the length is returned unchanged. Example: bytes A B 0 C 0 with length
            // 5 set length to 4, then 2, so 2 is returned.
            for (int i = length - 1; i > 0; i--)
            {
                if (_database[startOffset + i] == 0)
                    length = i;
           }

            return length;
        }

        protected void ExtractIndexes()
        {
            _recordOffsets = new Dictionary<Int32, UInt32>();

            // The index table fills the start of the buffer. The second field of its first entry
            // is the file offset of the first record, which marks where the table ends. Example: a
            // start of 1000 and a first record offset of 1080 give 80 bytes, which is ten 8-byte
            // entries.
            UInt32 offsetAfterLastIndex = System.BitConverter.ToUInt32(_database, 4) - _databaseStart;

            for (int offset = 0; offset < offsetAfterLastIndex; offset += INDEX.SIZE)
            {
                Int32 sequence = System.BitConverter.ToInt32(_database, offset);
                UInt32 fileOffset = System.BitConverter.ToUInt32(_database, offset + sizeof(Int32));

                // On a duplicate sequence the first offset seen is kept and the later one is only
                // logged.
                if (_recordOffsets.ContainsKey(sequence))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("BglDatabase.ExtractIndexes: Duplicate sequence number {0} with offset {1}.  Existing offset is {2}", sequence, fileOffset, _recordOffsets[sequence]);
                }
                else
                    _recordOffsets.Add(sequence, fileOffset);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ExtractIndexes(): Loaded {0} plans from {1}.", _recordOffsets.Count, _bglPath);
        }

        public bool ContainsUsefulContent()
        {
            // True only when LoadDatabase found a non-empty range, that is, when the end lies
            // after the start.
            return _databaseEnd > _databaseStart;
        }

        public struct DESCRIPTOR
        {
            #region Accessors and Mutators
            /// <summary>
            /// The section's file position, used both as this section's start and as a candidate
            /// end for other sections in LoadDatabase.
            /// </summary>
            public uint Offset
            {
                get { return _databaseIndexFilePos; }
            }

            #endregion

            #region Constructors
            public DESCRIPTOR(uint databaseIndexLength, uint databaseRecordSize, uint databaseIndexFilePos)
            {
                _databaseIndexLength = databaseIndexLength;
                _databaseRecordSize = databaseRecordSize;
                _databaseIndexFilePos = databaseIndexFilePos;
            }
            #endregion

            #region Private Data
            private uint _databaseIndexLength;
            private uint _databaseRecordSize;
            private uint _databaseIndexFilePos;

            #endregion
        }

        public struct INDEX
        {
            #region Constants and Enums
            public const UInt16 SIZE = sizeof(Int32) + sizeof(UInt32); // 4 Byte lookup value + 4 byte offset
            #endregion Constants and Enums

            #region Accessors and Mutators
            public Int32 Sequence
            {
                get { return _sequence; }
            }

            public Int32 FileOffset
            {
                get { return _fileOffset; }
            }
            #endregion  Accessors

            #region Constructors
            public INDEX(Int32 sequence, Int32 fileOffset)
            {
                _sequence = sequence;
                _fileOffset = fileOffset;
            }
            #endregion Constructors

            #region Public Methods
            public override string ToString()
            {
                return string.Format("BGL_DATABASE_INDEX: sequence:{0}, offset:{1}. ", _sequence, _fileOffset);
            }
            #endregion

            #region Private Data
            private Int32 _sequence;
            private Int32 _fileOffset;
            #endregion Private Data
        }
    }
}
