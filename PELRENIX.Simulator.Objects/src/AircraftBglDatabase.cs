/*
 * Reads aircraft names from an indexed record block in a BGL database held by the BglDatabase base
 * class. Lookups go through the base class's offset index, which is built lazily on first use.
 */
#region Using directives

using PELRENIX.Simulator;
using System;
using System.IO;
using System.Text;

#endregion

namespace PELRENIX.Simulator.Objects {
    public class AircraftBglDatabase : BglDatabase {
        public struct AIRCRAFT_CONFIGURATION {
            private string _name;
            private ushort _cruiseSpeed;

            public string Name {
                get {
                    return _name;
                }
            }

            public ushort CruiseSpeed {
                get {
                    return _cruiseSpeed;
                }
            }

            public AIRCRAFT_CONFIGURATION(string name, ushort cruiseSpeed) {
                this._name = name;
                this._cruiseSpeed = cruiseSpeed;
            }
        }

        public AircraftBglDatabase(string bglPath, BinaryReader bglReader, DESCRIPTOR descriptor)
            : base(bglPath, bglReader, descriptor) {
        }

        /// <summary>
        /// Builds the index on first call. Returns null for an unknown sequence. The index holds
        /// file offsets, so _databaseStart is subtracted to find the position in the _database
        /// buffer.
        /// </summary>
        public string GetAircraftName(ushort sequence) {
            if (_recordOffsets == null)
                ExtractIndexes();

            uint offset;
            if (!_recordOffsets.TryGetValue(sequence, out offset))
                return null;
            int index = (int)(offset - _databaseStart);

            ushort size = BitConverter.ToUInt16(_database, index + 0);
            ushort seqId = BitConverter.ToUInt16(_database, index + 4);
            ushort nameSize = BitConverter.ToUInt16(_database, index + 8);
            // The record's leading size counts an 11-byte overhead beyond the name text, so a size
            // of 30 yields a 19-byte name read from offset +10.
            int sourceNameSize = (int)size - 11;

            // The sequence stored in the record must equal the one requested; a mismatch throws
            // rather than returning another aircraft's name.
            if (sequence != seqId)
                throw new ArgumentException(string.Format("Requested aircraft sequence {0} did not match actual aircraft sequence {1} in file {2}.",
                                            sequence, seqId, _bglPath));

            string name = Encoding.ASCII.GetString(_database, index + 10, sourceNameSize);
            return name;
        }
    }
}
