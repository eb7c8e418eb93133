using System;
using System.IO;
using System.Windows.Forms;


using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Utilities
{
	/// <summary>
	/// Text file identifying each gate's space type, and parking profile and aircraft types supported at a gat's space.
	/// The File contains settings grouped by stanza.
	/// </summary>
    public abstract class ConfigurationFile
    {
        #region Constants

        protected const String DEFAULT_CONFIGURATION_FILE = "TrafficBoard.ini";

        #endregion

        #region Member Fields

        //Configuration file named by exectuble e.g. STB2004.exe will have configuration file STB2004
        protected string _configPath = null;

        private bool _ut2Supported = false;
        
        #endregion

        #region Constructors

        public ConfigurationFile()
        {
            //Set by constructor as load process is common to two different derivations of configuration file.
            if (FlightSimulator.GetSimulator() == FlightSimulator.SIMULATOR_TYPE.FSX || FlightSimulator.GetSimulator() == FlightSimulator.SIMULATOR_TYPE.FSXSE_SXS)
                _ut2Supported = true;
            else
                _ut2Supported = false;

            // ProcessStanza runs from here, before any derived constructor body, so overrides must
            // not rely on derived fields set in that body.
            ReadConfigFile();
        }

        #endregion

        #region Type Access Members

        public Boolean isUt2Supported
        {
            get {return _ut2Supported;}
        }

        #endregion

        #region Methods

        void ReadConfigFile()
        {
            String line;
            String currentStanza = null;

            FileHelper helper = FileHelper.Instance;

            // The file contains a switch to enable UT2 AI feed support.

            if (_configPath == null)
            {
                string executable = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                string configurationNameFileName = String.Format("{0}.ini", executable);
                _configPath = helper.GetStbFamilyAppDataFilePath(configurationNameFileName);
            }
            
            if (!File.Exists(_configPath))
            {
                _configPath = helper.GetStbFamilyAppDataFilePath(DEFAULT_CONFIGURATION_FILE);
                // When neither file exists, nothing is read and the defaults stay.
                if (!File.Exists(_configPath))
                    return;
            }

            //Open and cleanly close configuration file
            StreamReader sr = null;
            try
            {
                sr = File.OpenText(_configPath);

                line = sr.ReadLine();
                while (line != null)
                {
                    line = line.Trim();
                    if (line.Length > 0 && !line.StartsWith("#"))
                    {
                        // Section header lines are kept verbatim, including the brackets, and
                        // compared as such.
                        if (line.Substring(0,1) == "[")
                            currentStanza = line;
                        else if (currentStanza == "[UT2 AI Supported]" && line.Trim().ToUpper() == "TRUE")  
                            _ut2Supported = true;
                        else
                            ProcessStanza(currentStanza, line);
                    }
                    line = sr.ReadLine();
                }
            }
            finally
            {
                // Any errors and we still close the reader
                if (sr != null)
                    sr.Close();
            }
        }

        protected abstract void ProcessStanza(String stanza, String line);

        #endregion
    }	
}
