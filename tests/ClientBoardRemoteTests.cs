using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    public sealed partial class ClientBoardDriver
    {
        /// <summary>The text of the scrollable dialogue (the exception handler's report).</summary>
        public string ScrollableText() { return OnWindow("ScrollableDialogue", form => form.Controls.OfType<TextBox>().First().Text); }
    }

    [Collection("SimObjects")]
    public class ClientBoardRemoteTests
    {
        /// <summary>
        /// Remote mode as the setup wizard leaves it: a SimConnect.cfg naming the simulator's
        /// computer, and the data server's host and port in the exe.config's client endpoints. The board's
        /// airports, schedule and flight-plan sources then come over net.tcp from the data server's
        /// service, whose caches hold the compiled database (deleted from disk once they are open,
        /// so the client has none of its own).
        /// </summary>
        [Fact]
        public void RemoteModeBoardShowsTheAirportDataOfTheDataServer()
        {
            string exeConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrafficBoardFrontEnd.exe.config");
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            byte[] config = File.ReadAllBytes(exeConfig);
            using (SimObjectsTestSim sim = new SimObjectsTestSim())
            using (DataServerHost server = new DataServerHost())
            {
                // The simulator's folders are set once the test simulator is made.
                string simConnectCfg = FileHelper.GetGlobalSimConnectPath();
                try
                {
                    ClientBoardSession.MakeSimulator(sim);
                    CacheManager.Instance.OpenCaches(false);
                    SimObjectsTestSim.DeleteCompiledStores();

                    File.WriteAllLines(simConnectCfg, new[] { "[SimConnect]", "Protocol=IPv4", "MaxReceiveSize=4096", "DisableNagle=0", "Address=127.0.0.1", "Port=2024" });
                    File.WriteAllText(exeConfig, Encoding.UTF8.GetString(config).Replace("localhost:32123", "127.0.0.1:" + server.Port));

                    using (ClientBoardSession client = new ClientBoardSession(Path.Combine(sim.Root, "remote-registry"), true))
                    {
                        ClientBoardDriver board = client.Driver;
                        Assert.True(board.WaitForWindow("STBClient"));
                        board.Press("STBClient", "ConnectButton");
                        Assert.Equal("SIMULATOR_FLYING", board.WaitForConnectionState("SIMULATOR_FLYING"));
                        board.Check("ArrivalsControl");
                        board.TypeAirport("EGLL");
                        Assert.Equal("EGLL", board.WaitForSelectedAirport("EGLL"));
                        string[] arrivals = { "124|EGCC|London Heathrow|G-STBA", "1388|EGCC|London Heathrow|G-EUUA" };
                        Assert.Equal(arrivals, board.WaitForRows("upperGrid", false, arrivals, "TB_FLIGHT_NUMBER", "DEPARTURE_AIRPORT_ICAO", "ARRIVAL_AIRPORT_DESCRIPTION", "ATC_ID"));
                    }
                }
                finally
                {
                    CacheManager.Instance.CloseCaches();
                    File.Delete(ClientBoardSession.CameraFile);
                    File.WriteAllBytes(exeConfig, config);
                    File.Delete(simConnectCfg);
                    Environment.SetEnvironmentVariable("STB_SIMCONNECT_STATE", null);
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
                }
            }
        }

        /// <summary>
        /// Remote mode with no data server at the configured address: the connect fails with the
        /// data server's disconnect exception, which the connect handler hands to the exception
        /// handler's report; the board is left disconnected and carries on.
        /// </summary>
        [Fact]
        public void RemoteConnectWithNoDataServerIsReportedAndLeavesTheBoardDisconnected()
        {
            string exeConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrafficBoardFrontEnd.exe.config");
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            byte[] config = File.ReadAllBytes(exeConfig);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int unusedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (SimObjectsTestSim sim = new SimObjectsTestSim())
            {
                string simConnectCfg = FileHelper.GetGlobalSimConnectPath();
                try
                {
                    ClientBoardSession.MakeSimulator(sim);
                    File.WriteAllLines(simConnectCfg, new[] { "[SimConnect]", "Protocol=IPv4", "MaxReceiveSize=4096", "DisableNagle=0", "Address=127.0.0.1", "Port=2024" });
                    File.WriteAllText(exeConfig, Encoding.UTF8.GetString(config).Replace("localhost:32123", "127.0.0.1:" + unusedPort));

                    using (ClientBoardSession client = new ClientBoardSession(Path.Combine(sim.Root, "remote-registry"), true))
                    {
                        ClientBoardDriver board = client.Driver;
                        Assert.True(board.WaitForWindow("STBClient"));
                        board.Press("STBClient", "ConnectButton");
                        Assert.Contains("StbDisconnectException: Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.", board.AnswerLong());
                        Assert.Equal("DISCONNECTED", board.WaitForConnectionState("DISCONNECTED"));
                    }
                }
                finally
                {
                    File.Delete(ClientBoardSession.CameraFile);
                    File.WriteAllBytes(exeConfig, config);
                    File.Delete(simConnectCfg);
                    Environment.SetEnvironmentVariable("STB_SIMCONNECT_STATE", null);
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
                }
            }
        }
    }
}
