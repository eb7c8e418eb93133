using System;
using System.Configuration;
using System.IO;
using System.ServiceModel.Configuration;
using System.Windows.Forms;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.ExeConfigurator
{
    /// <summary>
    /// Reads and rewrites the service endpoints in the data server's exe config, which is found
    /// next to this utility's own executable.
    /// </summary>
    public class StbDsExeConfigFile
    {
        public const string STB_DS_SERVICE = "StbDataTransport.StbDataService";
        public const int STB_DS_SQLITE_SERVICE_ENDPOINT = 1;       // Endpoint order in config file
        public const int STB_DS_AIRPORT_SERVICE_ENDPOINT = 0;       // Endpoint order in config file
        public const int DEFAULT_STB_DS_PORT = 32123; // Matches that of installer/TrafficBoardDataAccess.config Port
        public bool isValid { get { return _valid;  } }
        private Configuration _config = null;
        private ServiceEndpointElement _sqliteEndpoint = null;
        private ServiceEndpointElement _airportEndpoint = null;
        private bool _valid = true;
        /// <summary>
        /// Both endpoints share one port after Update, so the sqlite endpoint's port stands for the
        /// data server port.
        /// </summary>
        public int StbDataServerPort { get { return _sqliteEndpoint.Address.Port; } }
        public bool AutoMinimize {
            get {
                return Properties.Settings.Default.AutoStartWithSim;
            }
            set {
                // Stored in this utility's user settings, not in the data server config, so it is
                // saved here at once and not by Update.
                Properties.Settings.Default.AutoStartWithSim = value;        // We only regsiter to start after the sim starts, or with the sim if they are already running.
                Properties.Settings.Default.Save();
            }
        }

        public StbDsExeConfigFile()
        {
            Load();
        }

        private string GetPath()
        {
            string stbFullPath = string.Format("{0}\\StbDataServer.exe", Application.StartupPath);
            return stbFullPath;
        }

        // Reload the configuration file.
        public void Load()
        {
            string stbExeFilePath = GetPath();
                        
            // OpenExeConfiguration takes the exe path and appends ".config" itself, so the exe has
            // to exist even though the message names the config file.
            if (!File.Exists(stbExeFilePath))
                throw new System.InvalidOperationException(string.Format("StbDsExeConfigFile.Load: Could not find {0}.config", stbExeFilePath));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDsExeConfigFile.Load: Loading {0}", stbExeFilePath);
            _config = ConfigurationManager.OpenExeConfiguration(stbExeFilePath);
            ServiceModelSectionGroup serviceModel = ServiceModelSectionGroup.GetSectionGroup(_config);

            // Get the services section.
            ServicesSection servicesSection = serviceModel.Services;

            // Get the first service element from the section.
            ServiceElement service = servicesSection.Services[STB_DS_SERVICE];

            // Load the class and address from that service element.
            _sqliteEndpoint = service.Endpoints[STB_DS_SQLITE_SERVICE_ENDPOINT];  // Sqlite ut2 service
            _airportEndpoint = service.Endpoints[STB_DS_AIRPORT_SERVICE_ENDPOINT];

            // Sanity check since we didnt validate the service contract rather than the wcf endpoint.
            if( !_sqliteEndpoint.Contract.EndsWith("IStbUt2Data") )
            {                 
                _airportEndpoint = service.Endpoints[1];
                _sqliteEndpoint = service.Endpoints[0];
                TraceLogEx.Write("StbDsExeConfigFile.Load: Contracts incorrect, swapping.");
            }

            // A bad contract is reported but does not throw; callers must check isValid, because
            // the endpoint fields still point at whatever was read.
            if ( !_sqliteEndpoint.Contract.EndsWith("IStbUt2Data") )
            {
                Language.Dialogue("Error in IStbUt2Data Contract", Language.MsgSeverity.Error, null);
                _valid = false;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbDsExeConfigFile.Load: Error in IStbUt2Data contract");
            }
            else if ( !_airportEndpoint.Contract.EndsWith("IStbAirportData") )
            {
                Language.Dialogue("Error in IStbAirportData Contract", Language.MsgSeverity.Error, null);
                _valid = false;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbDsExeConfigFile.Load: Error in IStbAirportData contract");
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDsExeConfigFile.Load: stbDSPort:{0}", this._sqliteEndpoint.Address.Port);
            }            
        }

		/// <summary>Update register and reload runtime config settings</summary>
		public void Update( int dataServerPortUpdate )
		{
            if( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write("StbDsExeConfigFile.Update: updated port: {0}", dataServerPortUpdate);

            // Make config file updates if called from GUI.  Otherwise just save the config(see installer code) 
			if( dataServerPortUpdate > -1 )
			{
				string sqlDataServerURI = string.Format("net.tcp://localhost:{0}/stbdata/Ut2Service", dataServerPortUpdate);
				_sqliteEndpoint.Address = new Uri(sqlDataServerURI);
				string airportDataServerURI = string.Format("net.tcp://localhost:{0}/stbdata/AirportService", dataServerPortUpdate);
				_airportEndpoint.Address = new Uri(airportDataServerURI);
				if( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write("StbExeConfigFile.Save STB Data Server sqlite and airport URIs:{0}\n{1}", sqlDataServerURI, airportDataServerURI);
			}

			// Mono drops a section that was read but left unchanged when it saves the modified ones, so
			// the values read are written back to mark every section read as changed.
			_sqliteEndpoint.Address = _sqliteEndpoint.Address;
			try
			{
				_config.Save();
			}
			catch( UnauthorizedAccessException e )                // UAC permission
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDsExeConfig.Update: {0}", e);   // Should be updated elsewhere
			}
			catch(ConfigurationErrorsException e)                 // Wrapped UAC exception
			{
				// InnerException may be null for some configuration errors.
				if( e.InnerException.GetType() == typeof(UnauthorizedAccessException) )
				{
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDsExeConfig.Update: {0}", e);  // Should be updated elsewhere
				}
				else
					throw;
			}
		}

        public void Reset()
		{
			Update( DEFAULT_STB_DS_PORT );      // Fixed port for now, 2020
        }
    }
}
