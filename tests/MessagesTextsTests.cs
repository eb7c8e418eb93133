using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Messages;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The TBMessages resource holds a text for every STRING_KEYS member the built code looks up:
    /// each member named in the sources the solution's projects compile, and each member of the
    /// families the code builds at run time (Enum.Parse of "FS_STATE_{0}", "FLIGHT_TYPE_{0}").
    /// A text has a {n} marker for each replacement its callers pass.
    /// </summary>
    public class MessagesTextsTests
    {
        private const string MISSING = "Missing Translation";

        [Fact]
        public void EveryKeyTheCodeLooksUpResolvesWithItsReplacements()
        {
            Dictionary<string, List<int>> uses = KeysUsedByTheBuiltCode();
            Assert.Contains("FS_STATE_TAXI_IN", uses.Keys);

            List<string> faults = new List<string>();
            foreach (KeyValuePair<string, List<int>> use in uses)
            {
                Language.STRING_KEYS key = (Language.STRING_KEYS)Enum.Parse(typeof(Language.STRING_KEYS), use.Key);
                string text = Language.GetNLSText(key);
                if (text.StartsWith(MISSING))
                {
                    faults.Add(use.Key + ": no text");
                    continue;
                }
                List<int> markers = Regex.Matches(text, @"\{(\d+)\}").Cast<Match>()
                    .Select(m => int.Parse(m.Groups[1].Value)).Distinct().OrderBy(i => i).ToList();
                // Where no caller's replacements can be counted from the source, the markers must
                // still run 0..n-1.
                int count = use.Value.Count > 0 ? use.Value.Max() : markers.Count;
                if (!markers.SequenceEqual(Enumerable.Range(0, count)))
                {
                    faults.Add(string.Format("{0}: markers {{{1}}} for {2} replacements", use.Key, string.Join(",", markers), count));
                    continue;
                }
                string[] replacements = Enumerable.Range(0, count).Select(i => "<r" + i + ">").ToArray();
                string filled = Language.GetNLSText(key, replacements);
                if (replacements.Any(r => !filled.Contains(r)) || Regex.IsMatch(filled, @"\{\d+\}") || filled.Contains(use.Key + " ("))
                    faults.Add(use.Key + ": filled as \"" + filled + "\"");
            }
            Assert.Empty(faults);
        }

        [Fact]
        public void FlightTypesReadTheirTexts()
        {
            // NO_VALUE has no FLIGHT_TYPE_ key, so getNlsFlightType throws for it.
            foreach (Aircraft.FLIGHT_TYPE type in Enum.GetValues(typeof(Aircraft.FLIGHT_TYPE)))
                if (type != Aircraft.FLIGHT_TYPE.NO_VALUE)
                    Assert.DoesNotContain(MISSING, Aircraft.getNlsFlightType(type));
        }

        [Theory]
        [InlineData(Language.STRING_KEYS.DATABASE_PRIMARY_KEY_AIRCRAFT_ID, Language.STRING_KEYS.TB_LABEL_AIRCRAFT_TYPE)]
        [InlineData(Language.STRING_KEYS.DATABASE_PRIMARY_KEY_AIRLINES_IDENTIFIER, Language.STRING_KEYS.TB_LABEL_ICAO)]
        [InlineData(Language.STRING_KEYS.DATABASE_PRIMARY_KEY_CALLSIGN_OVERRIDES_CALLSIGN, Language.STRING_KEYS.TB_LABEL_ATC_IDENTIFIER)]
        public void PrimaryKeyTextNamesTheKeyColumn(Language.STRING_KEYS primaryKey, Language.STRING_KEYS keyColumn)
        {
            // The settings notebook finds an object's row by the column named by the primary key's text.
            Assert.Equal(Language.GetNLSText(keyColumn), Language.GetNLSText(primaryKey));
        }

        [Fact]
        public void KeyWithoutTextFallsBackToMissingTranslation()
        {
            Assert.Equal(MISSING + ":  NO_VALUE", Language.GetNLSText(Language.STRING_KEYS.NO_VALUE, "x"));
        }

        /// <summary>
        /// Each STRING_KEYS member named in the built sources, with the replacement counts of the
        /// calls whose count the source shows.
        /// </summary>
        private static Dictionary<string, List<int>> KeysUsedByTheBuiltCode()
        {
            Dictionary<string, List<int>> uses = new Dictionary<string, List<int>>();
            string[] members = Enum.GetNames(typeof(Language.STRING_KEYS));
            foreach (string file in BuiltSources())
            {
                string src = File.ReadAllText(file);
                foreach (Match m in Regex.Matches(src, @"STRING_KEYS\.(\w+)"))
                {
                    if (!uses.ContainsKey(m.Groups[1].Value)) uses[m.Groups[1].Value] = new List<int>();
                    int? count = ReplacementCount(src, m.Index, m.Value);
                    if (count.HasValue) uses[m.Groups[1].Value].Add(count.Value);
                }
                foreach (Match m in Regex.Matches(src, @"typeof\((?:\w+\.)*STRING_KEYS\)\s*,\s*string\.Format\(\s*""(\w+)\{0\}"""))
                    foreach (string member in members.Where(n => n.StartsWith(m.Groups[1].Value)))
                        if (!uses.ContainsKey(member)) uses[member] = new List<int>();
            }
            return uses;
        }

        /// <summary>The .cs files the solution's projects compile (the tests project left out).</summary>
        private static IEnumerable<string> BuiltSources()
        {
            DirectoryInfo root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (root != null && !File.Exists(Path.Combine(root.FullName, "Stb.slnx"))) root = root.Parent;
            Assert.NotNull(root);
            string solution = File.ReadAllText(Path.Combine(root.FullName, "Stb.slnx"));
            foreach (Match p in Regex.Matches(solution, @"Path=""([^""]+\.csproj)"""))
            {
                string project = Path.Combine(root.FullName, p.Groups[1].Value.Replace('\\', '/'));
                string dir = Norm(Path.GetDirectoryName(project));
                if (Path.GetFileName(dir) == "tests") continue;
                string xml = File.ReadAllText(project);
                HashSet<string> files = new HashSet<string>(Glob(dir, "**/*.cs")
                    .Where(f => !f.StartsWith(dir + "/bin/") && !f.StartsWith(dir + "/obj/")));
                foreach (Match item in Regex.Matches(xml, @"<Compile\s+(Include|Remove)=""([^""]+)"""))
                    foreach (string pattern in item.Groups[2].Value.Split(';'))
                        if (item.Groups[1].Value == "Include") files.UnionWith(Glob(dir, pattern));
                        else files.ExceptWith(Glob(dir, pattern));
                foreach (string file in files) yield return file;
            }
        }

        private static string Norm(string path)
        {
            return Path.GetFullPath(path).Replace('\\', '/');
        }

        /// <summary>MSBuild item patterns as the projects write them: dir\*.cs, dir\**\*.cs or a file.</summary>
        private static IEnumerable<string> Glob(string dir, string pattern)
        {
            string full = (dir + "/" + pattern.Replace('\\', '/')).Replace("/./", "/");
            int star = full.IndexOf('*');
            if (star < 0) return new[] { Norm(full) };
            string baseDir = Norm(full.Substring(0, full.LastIndexOf('/', star)));
            string rest = full.Substring(full.LastIndexOf('/', star) + 1);
            Regex match = new Regex("^" + Regex.Escape(baseDir + "/" + rest).Replace(@"\*\*/", "(.*/)?").Replace(@"\*", "[^/]*") + "$");
            return Directory.Exists(baseDir)
                ? Directory.GetFiles(baseDir, "*", SearchOption.AllDirectories).Select(Norm).Where(f => match.IsMatch(f))
                : Enumerable.Empty<string>();
        }

        /// <summary>
        /// How many replacements the GetNLSText, Dialogue or ScrollableDialogue call holding the key
        /// at the given place passes, where the source shows it: none, listed arguments, an array
        /// written in the call or a local array initialised in the file before it; else null.
        /// </summary>
        private static int? ReplacementCount(string src, int at, string keyText)
        {
            int depth = 0, open = -1;
            for (int i = at - 1; i >= 0 && open < 0; i--)
            {
                char c = src[i];
                if (c == ')' || c == ']' || c == '}') depth++;
                else if (c == '(' || c == '[' || c == '{') { if (depth == 0) open = i; else depth--; }
            }
            if (open < 0 || src[open] != '(') return null;
            string method = Regex.Match(src.Substring(0, open), @"(\w+)\s*$").Groups[1].Value;
            List<string> args = Arguments(src, open);
            int keyArg = args.FindIndex(a => Regex.IsMatch(a, Regex.Escape(keyText) + @"\b"));
            List<string> rest = args.Skip(keyArg + 1).ToList();
            if (method == "GetNLSText")
                return rest.Count == 1 ? Elements(rest[0], src, open) : rest.Count;
            if (method == "Dialogue" || method == "ScrollableDialogue")
                return rest.Count == 2 ? 0 : rest.Count == 3 ? Elements(rest[0], src, open) : (int?)null;
            return null;
        }

        /// <summary>The top-level arguments of the call whose '(' is at open.</summary>
        private static List<string> Arguments(string src, int open)
        {
            List<string> args = new List<string>();
            int depth = 0, start = open + 1;
            for (int i = open; i < src.Length; i++)
            {
                char c = src[i];
                if (c == '"')
                {
                    bool verbatim = i > 0 && src[i - 1] == '@';
                    for (i++; i < src.Length && src[i] != '"'; i++)
                        if (src[i] == '\\' && !verbatim) i++;
                }
                else if (c == '(' || c == '[' || c == '{') depth++;
                else if (c == ')' || c == ']' || c == '}')
                {
                    if (--depth == 0) { args.Add(src.Substring(start, i - start).Trim()); break; }
                }
                else if (c == ',' && depth == 1) { args.Add(src.Substring(start, i - start).Trim()); start = i + 1; }
            }
            return args;
        }

        /// <summary>The number of strings an argument holds, where the source shows it.</summary>
        private static int? Elements(string expression, string src, int before)
        {
            if (expression == "null") return 0;
            if (expression.StartsWith("\"")) return 1;
            Match array = Regex.Match(expression, @"^(?:new\s*(?:\w+\s*)?\[\s*(\d*)\s*\]\s*)?(\{(.*)\})?$", RegexOptions.Singleline);
            if (array.Success && array.Groups[2].Success)
                return array.Groups[3].Value.Trim().Length == 0 ? 0 : Arguments("(" + array.Groups[3].Value + ")", 0).Count;
            if (array.Success && array.Groups[1].Value.Length > 0) return int.Parse(array.Groups[1].Value);
            if (!Regex.IsMatch(expression, @"^\w+$")) return null;
            // The nearest assignment to the variable before the call.
            Match assignment = Regex.Matches(src.Substring(0, before), @"\b" + expression + @"\s*=(?!=)\s*([^;]+);")
                .Cast<Match>().LastOrDefault();
            if (assignment != null && Regex.IsMatch(assignment.Groups[1].Value.Trim(), @"^(new\b|\{)"))
                return Elements(assignment.Groups[1].Value.Trim(), src, before);
            if (Regex.IsMatch(src.Substring(0, before), @"\b[Ss]tring\s+" + expression + @"\b")) return 1;
            return null;
        }
    }
}
