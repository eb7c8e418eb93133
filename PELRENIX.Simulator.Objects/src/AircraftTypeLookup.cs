/*
 * Maps aircraft title strings to aircraft type strings, keeping the table in a binary file in the
 * SPOT app-data folder. The constructor loads that file right away. Get and Add upper-case each
 * title and pass it through NormaliseTitle, so livery variants share one key. Save serialises the
 * table back to the same path. If no file exists and nothing has been added, the table stays null
 * and Get returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    public class AircraftTypeLookup
    {
        private const string MAKE_MODEL_LOOKUP_FILE = "MakeModelLookup.bin";
        private FileHelper _fileHelper;

        private Dictionary<string, string> _lookup = null;

        public AircraftTypeLookup()
        {
            _fileHelper = FileHelper.Instance;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AircraftTypeLookup.ctor(): FileHelperFactory vended type " + _fileHelper.ToString());

            Load();
        }

        public string Get(string title)
        {
            // Get returns null here rather than throwing, because a missing file leaves _lookup
            // null.
            if (_lookup == null) return null;
            title = title.ToUpper();

            string normalisedTitle = NormaliseTitle(title);

            string ret = null;
            _lookup.TryGetValue(normalisedTitle, out ret);
            return ret;
        }

        public void Load()
        {
            // Read the data from the SPOT AppData folder.
            string fileName = _fileHelper.GetStbFamilyAppDataFilePath(AircraftTypeLookup.MAKE_MODEL_LOOKUP_FILE, FileHelper.StbFamilyAppDataFolders.SPOT, false);
            if (!File.Exists(fileName))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AircraftTypeLookup.Load: SPOT Could not find " + fileName);
                return;
            }

            byte[] bytes = File.ReadAllBytes(fileName);

            // This replaces the whole table, so any entries added before a later Load are
            // discarded.
            _lookup = (Dictionary<string, string>)FileHelper.Deserialise(bytes);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AircraftTypeLookup.Load: Using {0} entries from file {1}. ", _lookup.Count, fileName);
        }

        public void Save()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AircraftTypeLookup.Save()");

            // This refuses to write an empty table, so an existing file is never overwritten with
            // nothing.
            if (_lookup == null || _lookup.Count == 0) throw new InvalidOperationException("Unable to compile aircraft database as no AI aircraft were found in the simulator.");

            if (TraceLogEx.traceSwitch.TraceVerbose && _lookup != null) TraceLogEx.Write("AircraftTypeLookup.Save(): Lookup table contains {0} records.", _lookup.Count);

            byte[] bytes = FileHelper.Serialise(_lookup);

            string fileName = _fileHelper.GetStbFamilyAppDataFilePath(MAKE_MODEL_LOOKUP_FILE, FileHelper.StbFamilyAppDataFolders.SPOT, false);

            // Write the file to disk.
            BinaryWriter writer = new BinaryWriter(File.Create(fileName));
            writer.Write(bytes);
            writer.Close();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AircraftTypeLookup.Save()");
        }

        private string NormaliseTitle(string title)
        {
            if (title.StartsWith("F1UT2"))
            {
                // Substring(6) skips the five-character prefix plus one separator. For example,
                // "F1UT2_B737.X" gives rest "B737.X", which is cut at the first '.' to give
                // "B737".
                string rest = title.Substring(6);
                int i = rest.IndexOf('.');
                if (i == -1) i = rest.IndexOf('_');
                // With neither '.' nor '_' present, every such title shares the "N/A" key.
                if (i == -1) return "N/A";

                string fromUT2 = rest.Substring(0, i);
                return fromUT2;
            }
            else if (title.Contains("MYPAINT") || title.Contains("NYPAINT"))
            {
                // The cut falls two characters before "PAINT", so "B737 MYPAINT" has PAINT at
                // index 7 and gives "B737 ", keeping the trailing space.
                int index = title.IndexOf("PAINT") - 2;

                string ret = title.Substring(0, index);
                return ret;
            }
            else return title;
        }
        public void Add(string title, string aircraftType)
        {
            if (_lookup == null) _lookup = new Dictionary<string, string>();
            title = title.ToUpper();

            string normalisedTitle = NormaliseTitle(title);

            // The first type added for a normalised title wins, and later ones are ignored.
            if (!_lookup.ContainsKey(normalisedTitle))
            {
                _lookup.Add(normalisedTitle, aircraftType);
            }
        }
    }
}
