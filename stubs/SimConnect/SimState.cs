// Stand-in for the simulator's managed SimConnect SDK (LockheedMartin.Prepar3D.SimConnect), written from the
// project's calls: the simulator's state, read from and written back to the text file that
// STB_SIMCONNECT_STATE names. One block per object, "[sim]", "[user <id>]", "[aircraft <id>]" or
// "[helicopter <id>]", then "name=value" lines keyed by the simulation variable names the client defines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace LockheedMartin.Prepar3D.SimConnect
{
    /// <summary>One block of the state file: the sim itself, the user aircraft or an AI object.</summary>
    internal sealed class SimObject
    {
        public string Kind;
        public uint Id;
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public SIMCONNECT_SIMOBJECT_TYPE ObjectType
        {
            get { return Kind == "helicopter" ? SIMCONNECT_SIMOBJECT_TYPE.HELICOPTER : SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT; }
        }
    }

    internal sealed class SimState
    {
        public readonly string Path;
        public readonly SimObject Sim = new SimObject { Kind = "sim" };
        public SimObject User;
        /// <summary>The user aircraft and the AI objects, in file order.</summary>
        public readonly List<SimObject> Objects = new List<SimObject>();
        public DateTime LastWrite;

        private SimState(string path)
        {
            Path = path;
        }

        public static SimState Load(string path)
        {
            SimState state = new SimState(path);
            SimObject current = null;
            int lineNumber = 0;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                lineNumber++;
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string[] parts = line.Substring(1, line.Length - 2).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string kind = parts.Length > 0 ? parts[0].ToLowerInvariant() : "";
                    if (kind == "sim" && parts.Length == 1)
                    {
                        current = state.Sim;
                        continue;
                    }
                    uint id;
                    if ((kind != "user" && kind != "aircraft" && kind != "helicopter") || parts.Length != 2 || !uint.TryParse(parts[1], out id) || id == 0)
                        throw new InvalidDataException(string.Format("{0}({1}): expected [sim], [user <id>], [aircraft <id>] or [helicopter <id>], found '{2}'", path, lineNumber, line));
                    current = new SimObject { Kind = kind, Id = id };
                    if (kind == "user")
                        state.User = current;
                    state.Objects.Add(current);
                    continue;
                }
                int equals = line.IndexOf('=');
                if (current == null || equals <= 0)
                    throw new InvalidDataException(string.Format("{0}({1}): expected 'name=value' inside a block, found '{2}'", path, lineNumber, line));
                current.Values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
            state.LastWrite = File.GetLastWriteTimeUtc(path);
            return state;
        }

        public void Save()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("# SimConnect stand-in state, written back by the stand-in");
            AppendBlock(text, "[sim]", Sim);
            foreach (SimObject simObject in Objects)
                AppendBlock(text, "[" + simObject.Kind + " " + simObject.Id + "]", simObject);
            File.WriteAllText(Path, text.ToString());
            LastWrite = File.GetLastWriteTimeUtc(Path);
        }

        private static void AppendBlock(StringBuilder text, string header, SimObject simObject)
        {
            text.AppendLine(header);
            foreach (KeyValuePair<string, string> value in simObject.Values)
                text.AppendLine(value.Key + "=" + value.Value);
        }

        /// <summary>The object with this id; SIMCONNECT_OBJECT_ID_USER names the user aircraft. Null if none.</summary>
        public SimObject Find(uint objectId)
        {
            if (objectId == SimConnect.SIMCONNECT_OBJECT_ID_USER)
                return User;
            return Objects.Find(o => o.Id == objectId);
        }

        /// <summary>A variable of the object, else of the [sim] block (sim time and other sim-wide values); null if neither has it.</summary>
        public string Get(SimObject simObject, string name)
        {
            string value;
            if (simObject != null && simObject.Values.TryGetValue(name, out value))
                return value;
            return Sim.Values.TryGetValue(name, out value) ? value : null;
        }

        public static double ToDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static long ToLong(string value)
        {
            long result;
            if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;
            return (long)Math.Round(ToDouble(value));
        }
    }
}
