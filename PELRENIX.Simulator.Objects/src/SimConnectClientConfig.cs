using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator;
namespace PELRENIX.Simulator.Objects
{
    /**
     * Serialiser for the SimConnect.xml client configuration.
    */
    public class SimConnectClientConfig : ISimConnectClientConfig
    {
#region Private constants
        private const string SIM_COMPUTER_NAME_KEY = "Address";
        private const string PORT_KEY = "Port";
#endregion

#region Private attributes
        private List<string> _otherElements = new List<string>();
        private bool       _hasLoaded = false;
        private string     _simComputerName;
        private string     _port;
#endregion

#region Accessors and modifiers
        public string simComputerName { get {return _simComputerName;} }
#endregion

        /**
         * Load XML properties from the first SimConnect.xml found in the Simulator's SimConnect.xml location.
         * Order of loading is:
         *    1) Client AppData location
         *    2) If absent, the older ProgramData location
         *    3) If still absent, a default values are set which is used and written out when the user
         *       saves the configuration.
        */
        public bool Load()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FSObjects.SimConnectClientCfg.Load()");

            string cfgFile = FileHelper.FindSimConnect();
            if (null == cfgFile)
            {
                MakeDefaultValues();
                _hasLoaded = true;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FSObjects.SimConnectClientCfg.Load() No file to load, using default values.");
                return true;
            }

            // Note that _otherElements is not cleared here, so a second Load appends the same
            // lines again and Save would write them twice.
            LoadFromFile(cfgFile);
            _hasLoaded = true;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSObjects.SimConnectClientCfg.Load() Complete.");
            return false;
        }

        /**
         * Check whether SimConnect.xml exists.
        */
        public bool Exists()
        {
            return (null!=FileHelper.FindSimConnect());
        }

        /**
         * Make sensible defaults.
         * Note that the _otherElements will contain SimConnect XML configuration data RE the protocol, MRS & TBT config data, so its maintained
         * Similarly, we have no way of distinguishing between a user's sim connect ip address and the title string, however the data in the file will
         * not have been modified, so its safe to use it and the title should only ever have been in an existing cfg file... 
        */
        private void MakeDefaultValues()
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write(">< FSObjects.SimConnectClientCfg.MakeDefaultValues()");

            // Cleared first so a repeated call never duplicates the header and protocol lines
            // written out by Save.
            _otherElements.Clear();
            _otherElements.Add("[SimConnect]");
            _otherElements.Add("Protocol=IPv4");
            _otherElements.Add("MaxReceiveSize=4096");
            _otherElements.Add("DisableNagle=0");

            // Left null so Validate refuses to save until the user has entered a computer name or
            // address.
            _simComputerName = null;
            _port = "2024";
        }

        /**
         * Read in the SimConnect configuration.
         * The OpenRoute data we need is encapsulated in key/value pairs and/or the title string.
         * Save the other configeations and restore when sim connect is saved for when something
         * somewhere is working.
         */
        private void LoadFromFile(string path)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> FSObjects.SimConnectClientCfg.LoadFromFile() Path:"+path);

            string line;
            StreamReader sr = new StreamReader(path);
            while ((line = sr.ReadLine())!=null)
            {
                // A line holding more than one '=' splits into three or more parts and matches no
                // case below, so keyword stays null and the whole line is kept as an "other" line.
                string[] entity = line.Split('=');
                string keyword = null;
                string val = null;

                switch (entity.Length)
                {
                    case 1: keyword = entity[0].Trim();
                            break;

                    case 2: keyword = entity[0].Trim();
                            val = entity[1].Trim();
                            break;
                }

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("FSObjects.SimConnectClientCfg: Keyword {0}, Value {1} From line {2}",keyword,val,line);

                // A null keyword falls through to default, so blank lines and unmatched lines are
                // preserved verbatim. Address and Port lines are not kept here because Save
                // appends them itself at the end.
                switch (keyword)
                {
                    case SIM_COMPUTER_NAME_KEY: _simComputerName = val;
                                                break;

                         case PORT_KEY: _port = val;
                                        break;

                    // The raw line is stored, not the trimmed parts, so spacing and section
                    // headers round-trip unchanged.
                    default: _otherElements.Add(line);
                             break;
                }
            }
            sr.Close();

            if ( TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< FSObjects.SimConnectClientCfg.LoadFromFile() SimComputer:{0}, Port:{1}, OtherLines:{2}",_simComputerName,_port,_otherElements.Count.ToString());
        }

        /**
         * Saves the data to the clients custom location which is the AppData folder.
         * Should the FS be SP on the same machine as the client, then only the default simconnect.xml located in ProgramData will
         * be found and displayed in the setup widgets. Once the user saves the configuration, we write out a new SimConnect.xml
         * in the users AppData folder.
         *
         */
        public bool Save()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FSObjects.SimConnectClientCfg.Save()");

            string isValid = Validate();
            if (null != isValid)
            {
                Language.Dialogue(isValid, Language.MsgSeverity.Error, null);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSObjects.SimConnectClientCfg.Save() IsValid returned: "+isValid);
                return false;
            }

            // The file is always written to this path, even when it was loaded from another
            // location; the other lines are copied first and Address and Port always come last.
            string cfgFile = FileHelper.GetGlobalSimConnectPath();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSObjects.SimConnectClientCfg.Save() Writing to "+cfgFile);
            StreamWriter sw = new StreamWriter(cfgFile);
            foreach (string otherLine in _otherElements)
            {
                sw.WriteLine(otherLine);
            }
            // A null name is written as an empty value, but Validate has already refused an empty
            // name by this point.
            sw.WriteLine(String.Format("{0}={1}", SIM_COMPUTER_NAME_KEY, _simComputerName));
            sw.WriteLine(String.Format("{0}={1}", PORT_KEY, _port));
            sw.Close();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSObjects.SimConnectClientCfg.Save() Complete.");
            return true;
        }

        /**
         * Initialise widgets upon UI startup
        */
        public void InitialiseSimComputerWidget(TextBox widget)
        {
            widget.Text = _simComputerName;
        }

        public void InitialisePortWidget(TextBox widget)
        {
            widget.Text = _port;
        }

        /**
         * Check the value in the respect form edit control and set the value if it's okay, or return an error message.
        */
        public void SetSimComputerName(TextBox widget)
        {
            _simComputerName = widget.Text;
        }

        public string SetPort(TextBox widget)
        {
            string isInvalid = CheckPort(widget.Text);
            if (null == isInvalid) _port = widget.Text;
            return isInvalid;
        }

        /**
         * Check the port number
        */
        private string CheckPort(string value)
        {
            UInt16 temp;
            // UInt16 parsing accepts 0 to 65535, so values 65001 to 65535 pass although the
            // message says 1-65000. Non-numeric text, negatives and anything above 65535 fail to
            // parse.
            if (UInt16.TryParse(value, out temp))
            {
                if (temp > 0) return null;
            }
            return "The SimConnect port must be a value in the range 1-65000";
        }

        /**
         * Check the value present in the object.
        */
        public string Validate()
        {
            // Checked first so Save cannot write a file whose other lines were never read or
            // defaulted.
            if (!_hasLoaded) return "A configuration file has not been loaded, or a default configuration file has not been created in the object cache.";

            if (String.IsNullOrEmpty(_simComputerName)) return String.Format("The Name or IP Address of the {0} computer cannot be blank.", STB.Simulator.Names.FlightSimulator.GetSimulatorName());
            if (String.IsNullOrEmpty(_port)) return "The SimConnect port value cannot be blank.  It must be a value in the range 1-65000";

            string portInvalid = CheckPort(_port);
            return portInvalid;
        }
    }
}
