/*
 * Writes three kinds of simulator file through PELRENIX.Simulator.Objects and reads each one back
 * by other means. The AI flight plan is read with XmlDocument, the SimConnect server XML through a
 * second config instance, and the client file as plain lines. The flight plan and client tests
 * undo their files in finally blocks, so a failed assert does not leave files behind for the next
 * test in the serialized SimObjects collection. The server test writes only under the test root.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The files PELRENIX.Simulator.Objects writes for the simulator: an AI flight plan and the SimConnect server and
    /// client configurations.
    /// </summary>
    [Collection("SimObjects")]
    public class SimObjectsConfigTests
    {
        public SimObjectsConfigTests()
        {
            // xUnit builds a new instance for each test, so the environment is set up before every
            // test.
            UtilitiesTestEnvironment.Init();
        }

        [Fact]
        public void FlightPlanForAnAiAircraftIsWrittenAndCleared()
        {
            Airport heathrow = new Airport("EGLL", "London Heathrow", "51.4775", "-0.461389", "83");
            Airport manchester = new Airport("EGCC", "Manchester", "53.353744", "-2.27495", "257");
            FlightPlanner planner = new FlightPlanner(heathrow, manchester, 35000);
            planner.AddWayPoint(new FlightPlannerBase.WayPoint { latitude = 52.5, longitude = -1.5 });

            string folder = FlightPlanner.GetPath(false);
            string documentsFolder = Path.GetDirectoryName(folder);
            // Recorded so the finally block removes the documents folder only if this test created
            // it.
            bool folderExisted = Directory.Exists(documentsFolder);
            string path = FlightPlanner.FormatFlightPlanPath(4711);
            // The plan id 4711 becomes part of the file name inside GetPath's folder.
            Assert.Equal(Path.Combine(folder, "_SuperTrafficBoard.4711.pln"), path);
            planner.CreateXmlPlan(path);
            try
            {
                XmlDocument plan = new XmlDocument();
                plan.Load(path);
                XmlNode flightPlan = plan.SelectSingleNode("/SimBase.Document/FlightPlan.FlightPlan");
                Assert.Equal("35000", flightPlan.SelectSingleNode("CruisingAlt").InnerText);
                Assert.Equal("EGLL", flightPlan.SelectSingleNode("DepartureID").InnerText);
                Assert.Equal("EGCC", flightPlan.SelectSingleNode("DestinationID").InnerText);
                XmlNodeList waypoints = flightPlan.SelectNodes("ATCWaypoint");
                // Waypoints run in order: departure, the one added waypoint (given the id STB),
                // then destination.
                Assert.Equal(new[] { "EGLL", "STB", "EGCC" }, new[] { waypoints[0].Attributes["id"].Value, waypoints[1].Attributes["id"].Value, waypoints[2].Attributes["id"].Value });
                // EGLL's latitude of 51.4775 is north, so its position text starts with N51.
                Assert.StartsWith("N51", waypoints[0].SelectSingleNode("WorldPosition").InnerText);

                FlightPlanner.ClearPlans();
                Assert.False(File.Exists(path));
            }
            finally
            {
                // Repeats the cleanup in case an assert failed before ClearPlans. File.Delete does
                // nothing when the file is already gone.
                File.Delete(path);
                if (!folderExisted) Directory.Delete(documentsFolder, true);
            }
        }

        [Fact]
        public void SimConnectServerConfigGainsOneGlobalEntry()
        {
            string folder = Path.Combine(UtilitiesTestEnvironment.Root, "simconnect-server");
            Directory.CreateDirectory(folder);
            // The seed file holds one local Comm entry and no global one, so ContainsGlobal starts
            // out false.
            File.WriteAllText(Path.Combine(folder, SimConnectServerConfig.CONFIG_FILE),
                "<?xml version=\"1.0\" encoding=\"Windows-1252\"?>\r\n<SimBase.Document Type=\"SimConnect\" version=\"1,0\">" +
                "<SimConnect.Comm><Protocol>Auto</Protocol><Scope>local</Scope></SimConnect.Comm></SimBase.Document>");

            string error = null;
            SimConnectServerConfig config = new SimConnectServerConfig(folder, SimConnectServerConfig.CONFIG_FILE);
            Assert.True(config.Load(ref error));
            Assert.False(config.ContainsGlobal());
            Assert.True(config.AddGlobal());
            // A second AddGlobal returns false, so the global entry is added only once.
            Assert.False(config.AddGlobal());
            Assert.True(config.Save());

            // A fresh instance reloads from disk, which proves that Save persisted the entry.
            SimConnectServerConfig reread = new SimConnectServerConfig(folder, SimConnectServerConfig.CONFIG_FILE);
            Assert.True(reread.Load(ref error));
            Assert.True(reread.ContainsGlobal());
            // The seed file names no port; after the added entry is saved, GetPort gives 2024.
            Assert.Equal("2024", reread.GetPort());

            Assert.False(new SimConnectServerConfig(Path.Combine(folder, "missing"), "simconnect.xml").Load(ref error));
            // On a missing folder, Load returns false and fills error with text that includes the
            // path.
            Assert.Contains("missing", error);
        }

        [Fact]
        public void SimConnectClientConfigIsSavedToTheGlobalFileAndReadBack()
        {
            string global = FileHelper.GetGlobalSimConnectPath();
            // Removing the global file first makes the first Load fall back to defaults.
            File.Delete(global);
            try
            {
                SimConnectClientConfig config = new SimConnectClientConfig();
                Assert.True(config.Load());             // defaults: no file yet
                Assert.NotNull(config.Validate());      // no simulator computer named
                using (TextBox name = new TextBox { Text = "simpc" })
                using (TextBox port = new TextBox { Text = "0" })
                {
                    config.SetSimComputerName(name);
                    // SetPort returns an error message for port 0 and null for 500. Validate
                    // follows the same convention: null means valid.
                    Assert.NotNull(config.SetPort(port));
                    port.Text = "500";
                    Assert.Null(config.SetPort(port));
                }
                Assert.True(config.Save());
                // Saved as one [SimConnect] section: three fixed lines followed by the address and
                // port set above.
                Assert.Equal(new[] { "[SimConnect]", "Protocol=IPv4", "MaxReceiveSize=4096", "DisableNagle=0", "Address=simpc", "Port=500" },
                             File.ReadAllLines(global));

                SimConnectClientConfig reread = new SimConnectClientConfig();
                Assert.True(reread.Exists());
                Assert.False(reread.Load());            // read from the file
                Assert.Equal("simpc", reread.simComputerName);
                // Validate now passes, because the computer name was read back from the file.
                Assert.Null(reread.Validate());
            }
            finally
            {
                File.Delete(global);
            }
        }
    }
}
