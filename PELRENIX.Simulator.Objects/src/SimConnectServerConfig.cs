/*
 * Reads and edits the SimConnect server XML file in the simulator's application data folder. The
 * path is fixed at construction. Load parses the file into _xmldoc, and every method that inspects
 * or changes nodes works on that in-memory document, so Load must succeed first; GetPort is the
 * exception and loads on demand. Changes reach disk only when Save writes _xmldoc back to the same
 * path. The global entry is the SimConnect.Comm element whose Scope child is 'global', and
 * AddGlobal creates one with default values when none exists.
 */
using PELRENIX.Simulator;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using System;
using System.Windows.Forms;
using System.Xml;

namespace PELRENIX.Simulator.Objects
{
	public class SimConnectServerConfig : ISimConnectServerConfig
	{
		public const String CONFIG_FILE = "simconnect.xml";
		/// <summary>
		/// Null until Load runs. After a failed parse it is left as a document with no root
		/// element.
		/// </summary>
		protected XmlDocument _xmldoc = null;
		protected String _configPath = null;
		protected String _configFolder = null;

		#region C_Tors
		/// <summary>
		/// An empty or null application data folder leaves both paths null, so FolderExists, Load
		/// and Save report failure later.
		/// </summary>
		public SimConnectServerConfig()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.ctor()");

			FileHelper fileHelper = FileHelper.Instance;
			_configFolder = fileHelper.GetSimAppDataFolder();
			if (String.IsNullOrEmpty(_configFolder))
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.ctor() No path to sim install folder.");
				return;
			}
			_configPath = String.Format("{0}\\{1}", _configFolder, CONFIG_FILE);

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSObjects.SimconnectServerConfig.ctor() configPath:" + _configPath);
		}

		/// <summary>
		/// The folder and file name are joined with a backslash exactly as given, and neither is
		/// checked here.
		/// </summary>
		public SimConnectServerConfig(String folder, String file)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.ctor() for unit test");

			_configFolder = folder;
			_configPath = String.Format("{0}\\{1}", _configFolder, file);

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSObjects.SimconnectServerConfig.ctor() configPath:" + _configPath);
		}
		#endregion

		#region Common Methods
		/// <summary>
		/// A null or empty folder counts as missing without touching the file system.
		/// </summary>
		public Boolean FolderExists()
		{
			if (String.IsNullOrEmpty(_configFolder))
				return false;
			return System.IO.Directory.Exists(_configFolder);
		}
		public Boolean ContainsGlobal()
		{
			return (GetGlobalNode() != null);
		}
		/// <summary>
		/// Needs a loaded document, because ContainsGlobal reads _xmldoc. If a global entry already
		/// exists, it returns false without changes. Otherwise it appends a SimConnect.Comm element
		/// with its child settings to the root and returns true, but nothing is written to disk
		/// until Save is called.
		/// </summary>
		public Boolean AddGlobal()
		{
			// Is mis-configured app exists, just return
			// This might just involve a missing PORT, however.
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.AddGlobal()");
			
			if (ContainsGlobal())
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.AddGlobal() Global node already exists.");
            	return false;
			}

			// Now add a line with the new global entry to the root of the doc
			XmlNode xmlRoot = _xmldoc.DocumentElement;

			// <SimConnect.Comm>
			XmlNode simConnectCommNode = _xmldoc.CreateNode(XmlNodeType.Element, "SimConnect.Comm", null);
			xmlRoot.AppendChild(simConnectCommNode);
																		
			// Add "<Disabled>False</Disabled>"
			//
			XmlNode simConnectCommDisabledNode = _xmldoc.CreateElement("Disabled");
			simConnectCommDisabledNode.InnerText = "False";
			simConnectCommNode.AppendChild(simConnectCommDisabledNode);

			// "<Protocol>IPv4</Protocol>"
			//
			XmlNode simConnectCommProtocolNode = _xmldoc.CreateElement("Protocol");
			simConnectCommProtocolNode.InnerText = "IPv4";
			simConnectCommNode.AppendChild(simConnectCommProtocolNode);

			// "<Scope>global</Scope>"
			//
			XmlNode simConnectCommScopeNode = _xmldoc.CreateElement("Scope");
			// Scope must be exactly 'global' for GetGlobalNode's XPath to find this entry later,
			// so a second AddGlobal call returns false.
			simConnectCommScopeNode.InnerText = "global";
			simConnectCommNode.AppendChild(simConnectCommScopeNode);

			// "<Address>host.domain.name</Address>"
			//
			XmlNode simConnectCommAddrNode = _xmldoc.CreateElement("Address");
			simConnectCommAddrNode.InnerText = "0.0.0.0";
			simConnectCommNode.AppendChild(simConnectCommAddrNode);

			// "<Port>2024</Port>"
			//
			XmlNode simConnectCommPortNode = _xmldoc.CreateElement("Port");
			// Only newly written entries take their port from SimConnectProperties.defaultPort;
			// existing files keep their own value.
			simConnectCommPortNode.InnerText = SimConnectProperties.defaultPort;
			simConnectCommNode.AppendChild(simConnectCommPortNode);

			// "<MaxClients>64</MaxClients>"
			//
			XmlNode simConnectCommMaxClientsNode = _xmldoc.CreateElement("MaxClients");
			simConnectCommMaxClientsNode.InnerText = "64";
			simConnectCommNode.AppendChild(simConnectCommMaxClientsNode);

			// "<MaxRecvSize>4096</MaxRecvSize>"
			//
			XmlNode simConnectCommMaxRecvSizeNode = _xmldoc.CreateElement("MaxRecvSize");
			simConnectCommMaxRecvSizeNode.InnerText = "4096";
			simConnectCommNode.AppendChild(simConnectCommMaxRecvSizeNode);

			// "<DisableNagle>False</DisableNagle>"
			//
			XmlNode simConnectCommDisableNagleNode = _xmldoc.CreateElement("DisableNagle");
			simConnectCommDisableNagleNode.InnerText = "False";
			simConnectCommNode.AppendChild(simConnectCommDisableNagleNode);

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSObjects.SimconnectServerConfig.AddGlobal()");
			return true;
		}
		/// <summary>
		/// errorMsg is set only on failure: a missing folder, a missing file, or an exception from
		/// XmlDocument.Load, whose full text is returned.
		/// </summary>
		public Boolean Load(ref String errorMsg)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.Load()");

			// If SimConnect path doesn't exist - can't do anything anyway.
			if (!FolderExists())
			{
				errorMsg = "Unable to locate folder " + _configFolder;
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.Load() Config Folder does not exist.");
				return false;
			}
			
			// If we don't have a saved configuration, we can't load the file
			if (!FileExists())
			{
				errorMsg = "Unable to locate file " + _configPath;
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.Load() ConfigPath does not exist.");
				return false;
			}

			// The new document replaces any earlier one before parsing. A failed load therefore
			// leaves _xmldoc with no DocumentElement, which GetPort checks for so it can try
			// again.
			_xmldoc = new XmlDocument();
			try
			{
				_xmldoc.Load(_configPath);
			}
			catch (Exception ex)
			{
				errorMsg = ex.ToString();
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.Load()" + ex);
				return false;
			}
			
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSObjects.SimconnectServerConfig.Load() Complete.");
			return true;
		}
		public Boolean Save()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.Save()");

			// Saving before any Load throws, while a missing folder only returns false. The whole
			// document overwrites the file at _configPath.
			if (_xmldoc == null)
				throw new InvalidOperationException("FSObjects.SimconnectServerConfig.Save():  Attempted to save an empty cache.");

			// If SimConnect path doesn't exist - can't do anything anyway.
			if (!FolderExists())
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.Save() Folder does not exist.");
				return false;
			}

			_xmldoc.Save(_configPath);

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSObjects.SimconnectServerConfig.Save() Complete.");
			return true;
		}

		#endregion

		#region Local Methods
		/// <summary>
		/// The path is relative, so it resolves against the process's current working directory.
		/// </summary>
		private String GetDefaultFilePath()
		{
			return "Samples\\SimConnect Server\\simconnect.xml";
		}
		#endregion

		#region Utility Methods
		public Boolean FileExists()
		{
			if (!FolderExists())
				return false;
			return System.IO.File.Exists(_configPath);
		}
		/// <summary>
		/// File.Copy without overwrite throws if the target already exists or the default file
		/// cannot be found, so call this only when FileExists is false. A missing folder returns
		/// silently.
		/// </summary>
		public void CreateDefaults()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.CreateDefaults()");
			
			if (!FolderExists())
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.CreateDefaults() Sim install folder not found.");
				return;
			}


			String defaultFile = GetDefaultFilePath();

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FSObjects.SimconnectServerConfig.CreateDefaults() Copying from {0} to {1}", defaultFile, _configPath);
			System.IO.File.Copy(defaultFile, _configPath);

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSObjects.SimconnectServerConfig.CreateDefaults()");
		}
		#endregion

		#region outdaed GUI methods
		/// <summary>
		/// Needs a loaded document. The label gets no address text when there is no global entry or
		/// no Address element.
		/// </summary>
		public void InitialiseSimComputerWidget(Label widget)
		{
			XmlNode fsxGlobalNode = GetGlobalNode();
			String fsxComputerName = GetSimName(fsxGlobalNode);
			widget.Text = fsxComputerName;
		}

		/// <summary>
		/// Writes the label text into the in-memory Address node only. SetSimName's result is
		/// ignored, and Save must follow to keep the change.
		/// </summary>
		public void SetSimComputerName(Label widget)
		{
			XmlNode fsxGlobalNode = GetGlobalNode();
			SetSimName(fsxGlobalNode, widget.Text);
		}

		/// <summary>
		/// Always returns null.
		/// </summary>
		public String Validate()
		{
			return null;
		}

		#region Local Methods
		/// <summary>
		/// Extract the FSX global node from the SimConnect configuration file.
		/// </summary>
		/// <returns>global node or null</returns>
		private XmlNode GetGlobalNode()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.GetGlobalNode()");

			// The XPath is relative to the root element, so only its direct SimConnect.Comm
			// children qualify. Their Scope text must equal 'global' exactly, case included, and
			// the first match in document order is returned.
			var docElement = _xmldoc.DocumentElement;
			var xpathExpr = "SimConnect.Comm[Scope='global']";
			
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FSObjects.SimconnectServerConfig.GetGlobalNode(): Searching node {0} for {1}", docElement, xpathExpr);

			var glblNode = docElement.SelectSingleNode(xpathExpr);
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSObjects.SimconnectServerConfig.GetGlobalNode() Node:" + glblNode);
			return glblNode;
		}

		/// <summary>
		/// Returns node for an address node under the comm node supplied.
		/// </summary>
		/// <param name="commNode">sim connect communication node</param>
		/// <returns>null or node</returns>
		private static XmlNode GetAddressNode(XmlNode commNode)
		{
			var xpathExpr = "Address";
			// A null comm node yields null, so callers can pass GetGlobalNode's result straight
			// through.
			if (commNode == null) return null;
			var addrNode = commNode.SelectSingleNode(xpathExpr);
			return addrNode;
		}

		/// <summary>The IP address of the SimConnect host in the global node supplied</summary>
		/// <param name="globalNode">to extract comp name from</param>
		private static string GetSimName(XmlNode globalNode)
		{
			var addrNode = GetAddressNode(globalNode);
			if (addrNode == null) return null;

			string comp_name = addrNode.FirstChild.Value;
			return comp_name;
		}
		
		/// <summary>
		/// Fetch the port currently configured for FSX 
		/// </summary>
		/// <returns>port as a string or <c>null</c> if problem</returns>
		public String GetPort()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSObjects.SimconnectServerConfig.GetPort()");

			/*
			 * Cannot use Unit Tests for this, as it requires UI display/response.
			 */

			// if we haven't loaded yet, or the last load failed
			if (_xmldoc == null || _xmldoc.DocumentElement == null)
			{
				// When loading fails, the user sees an error dialogue and GetPort returns null.
				string errorMsg = null;
				if (!Load(ref errorMsg))
				{
					string message = "SimConnectServerConfig.GetPort(): Unable to determine the port as the SimConnect Server configuration file failed to load tue to the following error: " + errorMsg;
					Language.Dialogue(message, Language.MsgSeverity.Error, null);

					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("< FSObjects.SimconnectServerConfig.GetPort() Load failed.");
					return null;
				}
			}

			var glblNode = GetGlobalNode();
			if (glblNode == null)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.GetPort() Global node not found.");
				return null;
			}

			// fetch the port from the XML
			var xpathExpr = "Port";
			// Port is looked up only under the global entry, so <Port>500</Port> there returns
			// '500'. A missing Port element gives null.
			var portNode = glblNode.SelectSingleNode(xpathExpr);
			if (portNode == null)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FSObjects.SimconnectServerConfig.GetPort() Port Node not found.");
				return null;
			}
			return portNode.FirstChild.Value;
		}

		/// <summary>Attempt to set the IP address of the SimConnect host in the node supplied.</summary>
		/// <param name="globalNode">sim connect global (multiplayer) node</param>
		/// <param name="value">new hostname or IP</param>
		/// <returns>TRUE if new value set, otherwise FALSE in case of error.</returns>
		private static bool SetSimName(XmlNode globalNode, string value)
		{
			var addrNode = GetAddressNode(globalNode);
			if (addrNode == null) return false;

			// Replaces the value of the existing text node in place, so Address must already
			// contain text.
			addrNode.FirstChild.Value = value;
			return true;
		} // SetSimName
		#endregion
		#endregion
	} // SimConnectServerConfig
} // PELRENIX.Simulator.Objects
