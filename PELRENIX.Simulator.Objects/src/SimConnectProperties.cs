/*
 * Holds the port number written into a newly added global SimConnect.Comm entry.
 */
namespace PELRENIX.Simulator.Objects
{
	class SimConnectProperties
	{
		public const string defaultPort = "2024";
	}
}
