using System;
using System.Configuration;
using System.IO;
using System.ServiceModel.Configuration;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using PELRENIX.STB.StandaloneExeConfigurator;

namespace PELRENIX.STB.ExeConfigurator
{
    /// <summary>
    /// Reads and edits the front end exe config: the base address it listens on for UT2
    /// transmissions and the client addresses it uses to reach the data server.
    /// </summary>
    public class StbExeConfigFile
    {
		public const string UT2_TRANSMISSION_SERVICE = "Ut2Interface.Ut2Server";

		public const int UT2_TRANSMISSION_ENDPOINT = 0;    // Endpoint order in config file
		public const string DEFAULT_STB_DS_HOST = "null";
		public const int    DEFAULT_STB_DS_PORT = 32123;   // Matches that of installer/TrafficBoardFrontEnd.exe.config Port
		/// <summary>
		/// Passed as a port to mean "keep the value loaded from the file".
		/// </summary>
		public const int NULL_PORT = -1;

		private int    _ut2TransmissionPort;
		private string _stbDataServerHost;
		private int    _stbDataServerPort;
		public int ut2TransmissionPort { get { return _ut2TransmissionPort; } }
		public string StbDataServerHost { get { return _stbDataServerHost; } }
		public int StbDataServerPort { get { return _stbDataServerPort; } }

		private Configuration _config = null;
        private BaseAddressElement _serviceAddress = null;
        private ChannelEndpointElementCollection _clientEndpoints = null;

        public StbExeConfigFile()
        {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbExeConfigFile.StbExeConfigFile()");
			Load();
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigFile.StbExeConfigFile()");
        }

		protected string GetPath()
		{
			string stbFullPath = string.Format("{0}\\TrafficBoardFrontEnd.exe", Application.StartupPath);
			return stbFullPath;
		}

		protected void Load()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbExeConfigFile.Load()");
			string stbExeFilePath = GetPath();

			if (!File.Exists(stbExeFilePath))
				throw new System.InvalidOperationException(string.Format("StbExeConfigFile.Load: Could not find {0}.config", stbExeFilePath));

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbExeConfigFile.Load: Loading {0}", stbExeFilePath);
			_config = ConfigurationManager.OpenExeConfiguration(stbExeFilePath);
			ServiceModelSectionGroup stbServiceModel = ServiceModelSectionGroup.GetSectionGroup(_config);

			// Get the section items of interest: StbFrontEnd server ports and Data Server connect port/address.
			ServicesSection servicesSection = stbServiceModel.Services;
			ServiceElement service = servicesSection.Services[UT2_TRANSMISSION_SERVICE];
			HostElement messageServer = service.Host;
			this._serviceAddress = messageServer.BaseAddresses[0];
			string[] serviceParts = this._serviceAddress.BaseAddress.Split(':');
			string[] serviceParts1 = serviceParts[2].Split('/');
			this._ut2TransmissionPort = Convert.ToInt32(serviceParts1[0]);

			ClientSection clientSection = stbServiceModel.Client;
			this._clientEndpoints = clientSection.Endpoints;          // One for connection to each service contract (e.g. Ut2, Airport)
			// Host and port come from the first client endpoint only; Update writes the same host
			// and port into both endpoints so they stay matched.
			this._stbDataServerHost = this._clientEndpoints[0].Address.Host;
			this._stbDataServerPort = this._clientEndpoints[0].Address.Port;
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigFile.Load(): ut2TransmissionPort:{0}, stbDSHost:{1}, stbDSPort:{2}", this._ut2TransmissionPort, this._stbDataServerHost, this._stbDataServerPort );
		}

		public void Update(string simComputerName)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbExeConfigFile.Update() simComputerName: {0}", simComputerName);
			Update(NULL_PORT, simComputerName, NULL_PORT);
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigFile.Update()");
		}

        /// <summary>Update register and reload runtime config settings</summary>
        public void Update(
                int ut2PortUpdate,
                string stbdsHostUpdate,
                int stbdsPortUpdate)
        {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbExeConfigFile.Update: ut2Port:{0}, dsHost:{1}, dsPort:{2}", ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate );

			if (ut2PortUpdate == -1)
				ut2PortUpdate = this._ut2TransmissionPort;

			// A null host keeps the loaded host; an empty string does not, and is written as it
			// is.
			if (stbdsHostUpdate == null)
				stbdsHostUpdate = _stbDataServerHost;

			if (stbdsPortUpdate == -1)
				stbdsPortUpdate = _stbDataServerPort;

			// We need to test these dynamically so we can make seperate test on client
			// side and server side for our testing; even though production will be live
			// in places schedule UI desks all around the world.  => All lowercase
			// so we can perform case insensitive string compare operations below.
			stbdsHostUpdate = stbdsHostUpdate.ToLower();

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbExeConfigFile.Update: After defaulting: ut2Port:{0}, dsHost:{1}, dsPort:{2}", ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate);

			bool isModified = false;
			if (ut2PortUpdate != this._ut2TransmissionPort)
			{
				// The rewritten base address has no path, so any path that followed the port in
				// the old base address is dropped.
				_serviceAddress.BaseAddress = string.Format("net.tcp://localhost:{0}", ut2PortUpdate);
				this._ut2TransmissionPort = ut2PortUpdate;
				isModified = true;
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbExeConfigFile.Update: Changed UT2 Transmission URI: {0}", _serviceAddress.BaseAddress);
			}

			if ((stbdsHostUpdate != _stbDataServerHost) || (stbdsPortUpdate != _stbDataServerPort))
			{
				string ut2DataServerURI    = string.Format("net.tcp://{0}:{1}/stbdata/Ut2Service",     stbdsHostUpdate, stbdsPortUpdate);
				string airportDataServerURI = string.Format("net.tcp://{0}:{1}/stbdata/AirportService", stbdsHostUpdate, stbdsPortUpdate);
				_clientEndpoints[0].Address = new Uri(ut2DataServerURI);
				// Assumes at least two client endpoints, with Ut2 at index 0 and Airport at index
				// 1.
				_clientEndpoints[1].Address = new Uri(airportDataServerURI);
				_stbDataServerHost = stbdsHostUpdate;
				_stbDataServerPort = stbdsPortUpdate;
				isModified = true;
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
					TraceLogEx.Write("StbExeConfigFile.Update STB Data Server URI 0:{0}", _clientEndpoints[0].Address);
					TraceLogEx.Write("StbExeConfigFile.Update STB Data Server URI 1:{0}", _clientEndpoints[1].Address);
				}
			}

			// Nothing is saved when the values match the loaded ones, so repeated calls do not
			// touch the file.
			if( isModified )
			{
				// Mono drops a section that was read but left unchanged when it saves the modified ones, so
				// the values read are written back to mark every section read as changed.
				_serviceAddress.BaseAddress = _serviceAddress.BaseAddress;
				_clientEndpoints[0].Address = _clientEndpoints[0].Address;
				try
				{
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbExeConfigFile.Update: Saving.");
					_config.Save();
				}
				catch (UnauthorizedAccessException e)                 // UAC permission to update config couldnt be pooped into file
				{
					if( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write("StbExeConfig.Update: {0}", e);

					// Ok, they probably didnt fire us up as ade and we lack priv to update
					// config file.  Tear the focus away from the app so the UAC dialog
					// can appear in the front.  And go ahead, re-exec ourselves
					// with the appropriate command for us to update the config file 
					// for them.
					UpdateWithElevation(ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate );
				}
				catch (ConfigurationErrorsException e)               // Wrapped UAC exception
				{
					if( e.InnerException.GetType() == typeof(UnauthorizedAccessException) )
					{
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDsExeConfig.Update: {0}", e);
						UpdateWithElevation(ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate );
					}
					else
						throw;
				}
			}
			// Registration still may succeed.  Caller will normally update registration 
	        // whether or not our configuration file was updated because of asymmetric transmission/receive 
			// protocol registration.
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigFile.Update");
		}

		private void UpdateWithElevation(int ut2PortUpdate, string stbdsHostUpdate, int stbdsPortUpdate )
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbExeConfigFile.UpdateWithElevation: ut2Port:{0}, dsHost:{1}, dsPort:{2}", ut2PortUpdate, stbdsHostUpdate, stbdsPortUpdate);
			string arguments = Helper.BuildStbDeploymentString(stbdsHostUpdate, stbdsPortUpdate, ut2PortUpdate);
			UacElevated.ApplyConfiguration(arguments);		// Will throw on error
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigFile.UpdateWithElevation");
		}		

		public void Reset()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbExeConfigFile.Reset()");
			// Sets the host to the literal string "null", which is not a null reference, so it is
			// written out rather than treated as "keep current".
			Update(31123, DEFAULT_STB_DS_HOST, DEFAULT_STB_DS_PORT);   // Mock defaults for selftest
			// Loads again so the fields show what was really saved, since an elevated save changes
			// the file and not this object.
			Load();
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigFile.Reset()");
		}

		public bool AreChangesApplied()
		{
			// A new instance reads the file from disk, so any difference means the save did not
			// reach the file.
			StbExeConfigFile loadedConfigFile = new StbExeConfigFile();

			if( this._stbDataServerHost != loadedConfigFile.StbDataServerHost )
				return false;

			if( this._stbDataServerPort != loadedConfigFile.StbDataServerPort )
				return false;

			if( this._ut2TransmissionPort != loadedConfigFile.ut2TransmissionPort )
				return false;

			return true;
		}
	}
}
