/*
 * Keeps a trace level and an auto-flush flag as strings, stored in a two-line text file in the
 * app-data folder with the level on the first line and the flag on the second. Load falls back to
 * Error and true when the file is absent, the Set methods accept only values that parse, and Apply
 * passes the flag to Trace. Every member is marked obsolete with error set to true, so any use of
 * them fails to compile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Persistent auto flush and trace level settings.
    /// 
    /// @class: TraceLogConfig
    /// </summary>
    [Obsolete("The app.config is currenly used for Trace configuration.", true)]
    class TraceLogConfig
    {
        string _traceLevel;
        string _autoFlush;

        private const string TraceConfigFile = "TraceConfig.txt";

        [Obsolete("The app.config is currenly used for Trace configuration.", true)]
        private void SetDefaults()
        {
            // Boolean's ToString gives "True", which Boolean.Parse in Apply accepts.
            _traceLevel = (TraceLevel.Error).ToString();
            _autoFlush = (true).ToString();
        }

        [Obsolete("The app.config is currenly used for Trace configuration.", true)]
        public void Load()
        {
            FileHelper helper = FileHelper.Instance;
            string configFilePath = helper.GetStbFamilyAppDataFilePath(TraceConfigFile, FileHelper.StbFamilyAppDataFolders.NoSubfolders, false);
            if (!File.Exists(configFilePath))
            {
                SetDefaults();
                return;
            }

            // The true argument lets the reader pick the encoding from a byte order mark, which
            // matches the UTF-8 that Save writes.
            StreamReader reader = new StreamReader(configFilePath, true);
            _traceLevel = reader.ReadLine();
            // If the file has only one line, ReadLine returns null, and Boolean.Parse in Apply
            // then throws.
            _autoFlush = reader.ReadLine();
            reader.Close();
        }

        [Obsolete("The app.config is currenly used for Trace configuration.", true)]
        public void Save()
        {
            FileHelper helper = FileHelper.Instance;
            string configFilePath = helper.GetStbFamilyAppDataFilePath(TraceConfigFile, FileHelper.StbFamilyAppDataFolders.NoSubfolders, false);
            // False means the file is overwritten rather than appended to.
            StreamWriter writer = new StreamWriter(configFilePath, false, Encoding.UTF8);
            writer.WriteLine(_traceLevel);
            writer.WriteLine(_autoFlush);
            writer.Close();
        }

        [Obsolete("The app.config is currenly used for Trace configuration.", true)]
        public void Apply()
        {
            Trace.AutoFlush = Boolean.Parse(this._autoFlush);
        }

        [Obsolete("The app.config is currenly used for Trace configuration.", true)]
        public bool SetTraceLevel(string value)
        {
            // A string passed to IsDefined must match a member name exactly, with case: "Verbose"
            // passes, but "verbose" or "4" fails.
            if (!Enum.IsDefined(typeof(TraceLevel), value))
                return false;

            _traceLevel = value;
            return true;
        }

        [Obsolete("The app.config is currenly used for Trace configuration.", true)]
        public bool SetAutoFlush(string value)
        {
            bool result;
            // TryParse ignores case, so "TRUE" passes, and the string is stored exactly as given.
            if (!Boolean.TryParse(value, out result))
                return false;

            _autoFlush = value;
            return true;
        }

    }
}
