/*
 * Loads an XML config file, finds the trace switch under system.diagnostics/switches, and exposes
 * that switch's value attribute for reading and rewriting. An update changes the loaded document
 * and can write it back. If the write is refused for lack of access, a helper executable is
 * started with elevation and its exit code is returned. TraceLogEx sends timestamped messages
 * through System.Diagnostics.Trace to a file listener that Initialise registers. Close flushes and
 * closes the listeners.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace PELRENIX.STB.Messages
{
    public class TraceConfigFile
    {
        string _configPath;
        XDocument _configDoc;
        XAttribute _traceLevelXA;

        public TraceConfigFile(string configPath)
        {
            _configPath = configPath;
            _configDoc = XDocument.Load(_configPath);

            // Takes the first system.diagnostics element found anywhere in the document. Only the
            // first add element under switches is checked, so TraceStbFamily has to come first in
            // the config.
            var root = _configDoc.Descendants().FirstOrDefault(e => e.Name == "system.diagnostics");
            var switches = root.Element("switches");
            var TraceStbFamily = switches.Element("add");

            var x = TraceStbFamily.Attribute("name");
            if (x.Value != "TraceStbFamily")
                throw new InvalidOperationException(
                    String.Format("TraceConfigFile: Unable to locate STB Family name in trace switch configuration {0}", root));
            // The attribute object itself is kept, so setting its Value edits the loaded document
            // that Save writes out.
            _traceLevelXA = TraceStbFamily.Attribute("value");
        }
        public string GetTraceLevel()
        {
            return _traceLevelXA.Value;
        }
        public void Save()
        {
            _configDoc.Save(_configPath);
        }
        /// <summary>
        /// Returns 0 after the value is set (and saved when asked), or the helper's exit code after
        /// an elevated save. The in-memory value stays changed even if that save fails. Exceptions
        /// other than UnauthorizedAccessException propagate.
        /// </summary>
        public int UpdateTraceLevel(string newTraceLevel, bool saveToFile)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> TraceConfigFile.UpdateTraceLevel() newTraceLevel:{0}, saveToFile:{1}", newTraceLevel, saveToFile);

            _traceLevelXA.Value = newTraceLevel;
            try
            {
                if( saveToFile )
                    _configDoc.Save(_configPath);
            }
            catch (UnauthorizedAccessException uaex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("UpdateTraceLevel() Save Failed with UnauthorisedAcccess. Attempting to save with elevation.  Exception is {0}", uaex);
                // The helper gets the path and the new level rather than the document, so it
                // rewrites the file on its own.
                int rc = SaveUsingElevation(newTraceLevel);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< UpdateTraceLevel() Elevated Save rc:{0}", rc);
                return rc;
            }
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< UpdateTraceLevel() rc:0");

            return 0;       // success
        }
        int SaveUsingElevation(string newTraceLevel)
        {
            var psi = new ProcessStartInfo("TraceSettingsExternalSaver.exe");
            // Each argument is wrapped in quotes after QuoteArgument. For example, C:\dir\ becomes
            // "C:\dir\\", which a command-line parser reads back as C:\dir\.
            psi.Arguments = String.Format("\"{0}\" \"{1}\"", QuoteArgument(_configPath), QuoteArgument(newTraceLevel));
            psi.UseShellExecute = true;
            psi.CreateNoWindow = true;
            // The runas verb with UseShellExecute asks Windows for elevation. WaitForExit blocks
            // the caller until the helper ends.
            psi.Verb = "runas";

            Process process = Process.Start(psi);
            process.WaitForExit();
            return process.ExitCode;
        }
        // Prepares a value for placing inside double quotes on a command line.
        static string QuoteArgument(string value)
        {
            string s = (value ?? String.Empty).Replace("\"", String.Empty);
            // Counts trailing backslashes, for example 2 for a\\, and then doubles them. Otherwise
            // the last one would escape the closing quote.
            int trailing = s.Length - s.TrimEnd('\\').Length;
            return s + new string('\\', trailing);
        }
    }

    public class TraceLogEx
    {
        static string _traceFilePath;

        /// <summary>
        /// This name must match the add element's name attribute that TraceConfigFile requires. The
        /// level is read from the application config.
        /// </summary>
        public static readonly TraceSwitch traceSwitch = new TraceSwitch("TraceStbFamily", "Application Tracing");

        // Check if writing Schedule compiler trace is enabled.
        public static bool GetScheduleCompilerTraceSetting()
        {
            return Properties.Settings.Default.ScheduleCompilerTrace;
        }

        public static void Initialise(string traceFilePath, bool deleteFile)
        {
            _traceFilePath = traceFilePath;

            if (deleteFile)
            {
                if (File.Exists(traceFilePath))
                    File.Delete(traceFilePath);
            }

            // The listener is appended to the shared Trace.Listeners, so each call adds another
            // file listener.
            var x = new TextWriterTraceListener(traceFilePath);
            Trace.Listeners.Add(x);
            WriteWithThreadId(
                "TraceLogEx.Initialise() Trace Switch name:{0}, Level:{1}, TraceAutoFlush:{2} TraceWriterThreadSafe:{3}, TraceFile:{4}",
                traceSwitch.DisplayName,
                traceSwitch.Level.ToString(),
                Trace.AutoFlush,
                x.IsThreadSafe,
                traceFilePath);
        }
        public static string GetTraceFilePath()
        {
            return _traceFilePath;
        }

        static string MakeTimeStamp()
        {
            DateTime dt = DateTime.Now;
            // Appends milliseconds after the culture-formatted seconds, without padding. For
            // example, 7 ms gives ".7" and not ".007".
            string sTimeStamp = String.Format("{0}.{1}", dt.ToString(),
                dt.Millisecond);
            return sTimeStamp;
        }
        static string FormatMessage(string message, params object[] parameters)
        {
            string s;
            // With no parameters the message is used as-is, so braces in it are not read as format
            // items.
            if (parameters.Length == 0)
                s = message;
            else
                s = String.Format(message, parameters);
            return (s);
        }
        public static void WriteWithIndent(string message, params object[] replacableParameterList)
        {
            Write(message, replacableParameterList);
            // Indent comes after the write and Unindent before it, so paired calls print their
            // lines at the outer level and indent the lines between them by one level.
            Trace.Indent();
        }
        public static void WriteWithUnindent(string message, params object[] replacableParameterList)
        {
            Trace.Unindent();
            Write(message, replacableParameterList);
        }
        public static void Write(string message, params object[] replacableParameterList)
        {
            string s = FormatMessage(message, replacableParameterList);

            string output = $"{MakeTimeStamp()}: {s}";

            Trace.WriteLine(output);
        }
        public static void WriteWithThreadId(string message, params object[] replacableParameterList)
        {
            string s = FormatMessage(message, replacableParameterList);

            string output = $"{MakeTimeStamp()}: (ThreadId={Thread.CurrentThread.ManagedThreadId} Hash={Thread.CurrentThread.GetHashCode()}) {s}";

            Trace.WriteLine(output);
        }
        public static void WriteWithThreadIdIndent(string message, params object[] replacableParameterList)
        {
            WriteWithThreadId(message, replacableParameterList);
            Trace.Indent();
        }
        public static void Close()
        {
            WriteWithThreadId("TraceLogEx.Close()");

            // Trace.Close closes every registered listener, not only the file listener added by
            // Initialise.
            Trace.Flush();
            Trace.Close();
        }
    }
}
