/*
 * Reads and edits one executable's config file found under the sim install directory: the hotkey
 * and menu entries in appSettings and the address of its first client endpoint. The constructor
 * calls Load, which opens the file and caches the Configuration, the settings collection and the
 * endpoint. Update changes those cached objects, copies the new values into its own fields and
 * saves the file. AreSettingsSaved then reads the file again into a fresh instance and compares
 * that with the values held in memory.
 */
using System;
using System.Configuration;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using System.ServiceModel.Configuration;

namespace PELRENIX.STB.ExeConfigurator
{
    public class Ut2ExeConfigFile
    {
        public const string UT2_EXE_FILE = "UT2Services.exe";
        public const string DEFAULT_STB_HOST = "localhost";
		public const int DEFAULT_TRANSMISSION_PORT = 31123;
		public const string DEFAULT_HOTKEY = "ctrl+shift+S";
		public const string DEFAULT_HOTKEY_TEXT = "Toggle Transmissions to STB";
		public const string MISSING_CONFIG = "Missing";
		private const string HOTKEY_CONFIG_KEY = "hkSendToSTB";
		private const string SIM_MENU_CONFIG_KEY = "STBMenuPrompt";

		private string _transmissionMenu = null;
		private string _transmissionHotKey = null;
		public string transmissionMenu { get { return _transmissionMenu; } }
		public string transmissionHotKey { get { return _transmissionHotKey; } }
		public string stbHost { get { return _stbHost; } }
		public int transmissionPort { get { return _transmissionPort; } }

		/// <summary>
		/// These stay null until Load finds and opens the file. _endPoint is set only when both
		/// appSettings keys exist, and Update depends on this by calling isSettingsFileValid before
		/// it touches the endpoint.
		/// </summary>
		private KeyValueConfigurationCollection _settings = null;
        private ChannelEndpointElement _endPoint = null;
        private Configuration _config = null;
		private string _stbHost;
		private int _transmissionPort;

		public Ut2ExeConfigFile()
        {
            Load();
        }

        public bool Exists()
        {
            string configFilePath = GetPath();
            if (configFilePath == null)
                return false;

            return System.IO.File.Exists(configFilePath);
        }

        /// <summary>
        /// Returns null when no sim install path is found. The install directory is joined to the
        /// subfolder with no separator added, so it must already end in a backslash.
        /// </summary>
        public static string GetPath()
        {
            FileHelper fileHelper = FileHelper.Instance;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UT2ExeConfigFile.GetPath(): FileHelperFactory vended type: {0}", fileHelper.ToString());
            string simInstallDir = fileHelper.GetSimInstallPath();
            if( simInstallDir == null )
                return null;

            string configFilePath = string.Format("{0}Flight One Software\\Ultimate Traffic 2\\{1}", simInstallDir, UT2_EXE_FILE);
            return configFilePath;
        }

        public void Load()
        {
            string ut2ExeFilePath = GetPath();
            // Returning early here or below leaves every field at its default: hotkey and menu
            // null, host null, port 0.
            if( ut2ExeFilePath == null ) 
                return;

			if (!System.IO.File.Exists(ut2ExeFilePath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UT2ExeConfigFile.Load: Could not find UT2 Configuration File {0}", ut2ExeFilePath);
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UT2ExeConfigFile.Load: Loading UT2 Configuration File {0}", ut2ExeFilePath);
            _config = ConfigurationManager.OpenExeConfiguration(ut2ExeFilePath);
            _settings = _config.AppSettings.Settings;

			// When either key is missing, hotkey and menu both become MISSING_CONFIG and the
			// endpoint is not read, so stbHost and transmissionPort keep their earlier values.
			if( !isSettingsFileValid() )
			{
				_transmissionHotKey = Ut2ExeConfigFile.MISSING_CONFIG;
				_transmissionMenu   = Ut2ExeConfigFile.MISSING_CONFIG;
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UT2ExeConfigFile.Load:  Unable to locate application settings section.");
			}
			else
			{
				_transmissionHotKey = _settings[HOTKEY_CONFIG_KEY].Value;     // "ctrl+shift+S" etc
				_transmissionMenu   = _settings[SIM_MENU_CONFIG_KEY].Value;   // "Toggle Transmissions to STB"

                ConnectionStringsSection connectionStrings = _config.ConnectionStrings;                
                ServiceModelSectionGroup ut2ServiceModel = ServiceModelSectionGroup.GetSectionGroup(_config);

				ClientSection clientSection = ut2ServiceModel.Client;
				_endPoint = clientSection.Endpoints[0];		// We only have one in UT2
				this._stbHost = _endPoint.Address.Host;
				this._transmissionPort = _endPoint.Address.Port;

				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UT2ExeConfigFile.Load: HotKey:{0}, Menu:{1}, StbHost:{2}, transmissionPort:{3}", _transmissionHotKey, _transmissionMenu, this._stbHost, this._transmissionPort);
			}
        }

		private bool isSettingsFileValid()
		{
			bool isHotKeyFound = false;
			bool isManuKeyFound = false;

			if( _settings == null )
				return false;

			// Keys are compared exactly, so case matters. The result is true only when both keys
			// are present.
			for( int i = 0; i < _settings.Count; i++ )
			{
				if( _settings.AllKeys[i] == HOTKEY_CONFIG_KEY )
					isHotKeyFound = true;
				else if( _settings.AllKeys[i] == SIM_MENU_CONFIG_KEY )
					isManuKeyFound = true;
			}

			return isHotKeyFound && isManuKeyFound;
		}

        // Update the value and save the configuration file.
        public bool Update(string hotKeyUpdate, string stbHostUpdate, int stbUt2PortUpdate)
        {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> UT2ExeConfigFile.Update: Updated HotKey:{0}, StbHost:{1}, StbPort:{2}", hotKeyUpdate, stbHostUpdate, stbUt2PortUpdate );

			// This also returns false when Load never opened a file, because _settings is then
			// null.
			if (!isSettingsFileValid())
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2ExeConfigFile.Update: STB Configuration section could not be found.");
				return false;
			}

			// Make these changes withthe UT2 running
			if (hotKeyUpdate != null)
			{
				// A null hotKeyUpdate leaves the hotkey and the menu as they are. An empty string
				// clears both, and any other value sets the menu to DEFAULT_HOTKEY_TEXT.
				_settings[HOTKEY_CONFIG_KEY].Value = hotKeyUpdate;
				_transmissionHotKey = hotKeyUpdate;
				
				if( hotKeyUpdate == "" )
					_settings[SIM_MENU_CONFIG_KEY].Value = "";
				else
					_settings[SIM_MENU_CONFIG_KEY].Value = DEFAULT_HOTKEY_TEXT;

				_transmissionMenu   = _settings[SIM_MENU_CONFIG_KEY].Value;

				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2ExeConfigFile.Update: Set HOT KEY value to {0}", _transmissionMenu);
			}

			if ((stbHostUpdate == null) && (stbUt2PortUpdate > -1))
				stbHostUpdate = _stbHost;

			if ((stbUt2PortUpdate < 0) && (stbHostUpdate != null))
				stbUt2PortUpdate = _transmissionPort;

			if ((stbHostUpdate != null) || (stbUt2PortUpdate > -1))
			{
				string sendPortAddress = string.Format("net.tcp://{0}:{1}/UT2Data", stbHostUpdate, stbUt2PortUpdate);
				this._stbHost = stbHostUpdate;
				this._transmissionPort = stbUt2PortUpdate;

				Uri uri = new Uri(sendPortAddress);
				_endPoint.Address = uri;
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2ExeConfigFile.Update: URI: {0}", sendPortAddress);
			}

			// Mono drops a section that was read but left unchanged when it saves the modified ones, so
			// the values read are written back to mark every section read as changed.
			_settings[HOTKEY_CONFIG_KEY].Value = _settings[HOTKEY_CONFIG_KEY].Value;
			_endPoint.Address = _endPoint.Address;
			// Fields and cached sections are changed before Save. If the save fails, memory and
			// the file disagree, and AreSettingsSaved reports that.
			try
			{
				_config.Save();
			}
			catch(ConfigurationErrorsException e)                 // Wrapped UAC exception
			{
				// Only a ConfigurationErrorsException that wraps an access denial is rethrown as
				// UnauthorizedAccessException. A direct UnauthorizedAccessException from Save, or
				// any other exception, passes up unchanged.
				if( e.InnerException.GetType() == typeof(UnauthorizedAccessException) )
				{
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2ExeConfig.Update: {0}", e);
					throw new System.UnauthorizedAccessException("Ut2ExeConfig.Update(): Unable to save ut2 configuration file.  Perhaps UAC?", e);
				}
				else
					throw;
			}

			return true;
		}

		public bool AreSettingsSaved()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UT2ExeConfigFile.AreSettingsSaved");

			// The new instance reads the file from disk again. Its hotkey, menu and port are then
			// compared with this instance's values in memory.
			Ut2ExeConfigFile loadedConfigFile = new Ut2ExeConfigFile();

			if (this._transmissionHotKey != loadedConfigFile.transmissionHotKey)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AreSettingsSaved: HotKey Mismatch runtime:{0} saved:{1}", this._transmissionHotKey, loadedConfigFile.transmissionHotKey);
				return false;
			}

			if (this._transmissionMenu != loadedConfigFile.transmissionMenu)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AreSettingsSaved: Menu Mismatch runtime:{0} saved:{1}", this._transmissionMenu, loadedConfigFile.transmissionMenu);
				return false;
			}

			if (this._transmissionPort != loadedConfigFile.transmissionPort)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AreSettingsSaved: Port Mismatch runtime:{0} saved:{1}", this._transmissionPort, loadedConfigFile.transmissionPort);
				return false;
			}

			return true;
		}

		public void Reset()
		{
			Update("", "anymachine", 1);  // "" => No hotkey, update stbHost, update ut2Port
		}
	}
}
