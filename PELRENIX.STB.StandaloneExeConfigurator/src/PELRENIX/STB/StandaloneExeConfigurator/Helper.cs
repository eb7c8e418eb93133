/*
 * Builds the space-separated key=value argument strings that StbUacConfigurator.Main parses, one
 * aimed at the STB configuration file and one at the UT2 file. Every token is followed by a space,
 * so each result ends with a trailing space.
 */
using System.Text;

namespace PELRENIX.STB.StandaloneExeConfigurator
{
	/// <summary>
	/// Helps build the UAC Configuration Strings
	/// </summary>
	public class Helper
	{
		/// <summary>
		/// Sentinel meaning no UT2 port: BuildStbDeploymentString leaves out the ut2Port token when
		/// it receives this value.
		/// </summary>
		public const int NULL_PORT = 0;

		/// <summary>
		/// For ("host", 5000, 0) this returns "ConfigFile=StbExeConfig stbDsHost=host
		/// stbDsPort=5000 ", and a ut2Port of 6000 would add "ut2Port=6000 ". stbdsHost must be
		/// non-null because Trim is called on it.
		/// </summary>
		public static string BuildStbDeploymentString(string stbdsHost, int stbdsPort, int ut2Port)
		{
			StringBuilder configString = new StringBuilder();
			configString.Append(StbUacConfigurator.CONFIG_FILE_KEY);
			configString.Append("=");
			configString.Append(StbUacConfigurator.STB_EXE_CONFIG_VALUE);
			configString.Append(" ");
			configString.Append(StbUacConfigurator.STBDS_HOST_KEY);
			configString.Append("=");
			configString.Append(stbdsHost.Trim());
			configString.Append(" ");
			configString.Append(StbUacConfigurator.STBDS_PORT_KEY);
			configString.Append("=");
			configString.Append(stbdsPort);
			configString.Append(" ");
            if (ut2Port != NULL_PORT)
            {
                configString.Append(StbUacConfigurator.UT2_PORT_KEY);
                configString.Append("=");
                configString.Append(ut2Port);
                configString.Append(" ");
            }
			return configString.ToString();
		}

		public static string BuildUt2DeploymentString(string ut2HotKey, string stbHost, int ut2Port)
		{
			StringBuilder configString = new StringBuilder();
			configString.Append(StbUacConfigurator.CONFIG_FILE_KEY);
			configString.Append("=");
			configString.Append(StbUacConfigurator.UT2_EXE_CONFIG_VALUE);
			configString.Append(" ");
			configString.Append(StbUacConfigurator.UT2_HOT_KEY_KEY);
			configString.Append("=");
			configString.Append(ut2HotKey.Trim());
			configString.Append(" ");
			configString.Append(StbUacConfigurator.STB_HOST_KEY);
			configString.Append("=");
            configString.Append(stbHost);
            configString.Append(" ");
			// Unlike the STB string, ut2Port is appended even when it equals NULL_PORT, so 0 is
			// sent as ut2Port=0.
			configString.Append(StbUacConfigurator.UT2_PORT_KEY);
			configString.Append("=");
			configString.Append(ut2Port);
			configString.Append(" ");
            return configString.ToString();
		}
	}
}
