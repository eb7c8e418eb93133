using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using StbDataTransport;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// Runs the data server window with its service and a remote client in an application domain
    /// of their own (Mono's Windows Forms keep one marshalling window per domain, made on the
    /// first thread that needs it; the window stays out of the other tests' way there).
    /// </summary>
    public class DataServerWindowRun : MarshalByRefObject
    {
        public string[] ViewAiThenCreateAi()
        {
            using (DataServerHost server = new DataServerHost())
            using (StbDataServer window = new StbDataServer(new string[0]))
            {
                IntPtr handle = window.Handle;
                StbDataTransport.IStbUt2Data channel = server.Ut2Channel();
                string log = Environment.GetEnvironmentVariable("STB_SIMCONNECT_LOG");

                Assert.True(channel.ViewAI(102));
                PumpUntil(() => File.ReadAllText(log).Contains("PAUSE_OFF"));

                PELRENIX.Simulator.Objects.FlightPlannerBase plan = new PELRENIX.Simulator.Objects.FlightPlannerBase("EGLL", "EGCC", null, "25000", 0.5);
                Assert.True(channel.CreateAirbourneAi(3000000555, "Boeing 737-800", "G-ABCD", 123, plan));
                uint created = 0;
                PumpUntil(() => (created = channel.GetStbDsCreatedAiId(3000000555)) != 0);

                PELRENIX.Simulator.Objects.CacheManager.Instance.CloseCaches();
                return new[] { created.ToString() };
            }
        }

        /// <summary>The window's thread runs the SimConnect replies and the broker's requests.</summary>
        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }
    }

    /// <summary>
    /// A remote client's View AI and create AI requests, sent over net.tcp, carried out by the
    /// data server window through the SimConnect stand-in (a simulator described by a state file).
    /// </summary>
    [Collection("DataServer")]
    public class DataServerFormTests
    {
        private const string SimState =
@"[sim]
[user 1]
TITLE=User Aircraft
[aircraft 101]
TITLE=Boeing 737-800
[aircraft 102]
TITLE=Airbus A320
";

        [Fact]
        public void RemoteViewAiAndCreateAiAreCarriedOutInTheSimulator()
        {
            string state = Path.GetTempFileName();
            string log = Path.GetTempFileName();
            File.WriteAllText(state, SimState);
            Environment.SetEnvironmentVariable("STB_SIMCONNECT_STATE", state);
            Environment.SetEnvironmentVariable("STB_SIMCONNECT_LOG", log);
            AppDomain domain = AppDomain.CreateDomain("STB-DS window", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                string[] result;
                using (new DataServerDatabase())
                {
                    DataServerWindowRun run = (DataServerWindowRun)domain.CreateInstanceAndUnwrap(typeof(DataServerWindowRun).Assembly.FullName, typeof(DataServerWindowRun).FullName);
                    result = run.ViewAiThenCreateAi();
                }

                // The simulator paused, showed the AI camera, stepped once to #102 (second of
                // 101, 102 by id) and resumed; the new aircraft got the next free id.
                string[] calls = File.ReadAllLines(log);
                Assert.Contains("ChangeView|AI Planes", calls);
                Assert.Single(calls, line => line.StartsWith("TransmitClientEvent|0|AXIS_PAN_SET|"));
                Assert.Contains(calls, line => line.StartsWith("AICreateEnrouteATCAircraft|Boeing 737-800|G-ABCD|123|") && line.EndsWith("|0.5|False|3000000555"));
                Assert.Equal(new[] { "103" }, result);
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("STB_SIMCONNECT_STATE", null);
                Environment.SetEnvironmentVariable("STB_SIMCONNECT_LOG", null);
                File.Delete(state);
                File.Delete(log);
            }
        }
    }
}
