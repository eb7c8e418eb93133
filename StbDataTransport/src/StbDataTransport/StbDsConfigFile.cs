/*
 * Holds one shared configuration object whose only setting is the trace-schedule flag, which
 * defaults to false and is set when ProcessStanza receives the '[Trace Schedule]' stanza.
 */
using System;
using System.IO;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace StbDataTransport
{
    internal class StbDsConfigFile : ConfigurationFile
    {
        static private readonly StbDsConfigFile instance = new StbDsConfigFile();
        protected bool _traceSchedule = false;

        private StbDsConfigFile() { }

        public static StbDsConfigFile Instance
        {
            get { return instance; }
        }

        public bool traceSchedule { get { return _traceSchedule; } }

        protected override void ProcessStanza(string stanza, string value)
        {
            // The match is exact and case-sensitive, and any other stanza is ignored.
            if (stanza == "[Trace Schedule]")
                SetBoolean(ref _traceSchedule, value, stanza);
        }

        private void SetBoolean(ref bool variable, string value, string stanza)
        {
            // When parsing fails, TryParse writes false into the target, so a bad value resets the
            // flag to false and also raises an error dialogue.
            if (!Boolean.TryParse(value, out variable))
            {
                Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath), Language.MsgSeverity.Error, null);
            }
        }
    }
}
