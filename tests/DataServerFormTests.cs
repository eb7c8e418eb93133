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
        public string[] ViewAiLoadPlanThenCreateAi()
        {
            using (DataServerHost server = new DataServerHost())
            using (StbDataServer window = new StbDataServer(new string[0]))
            {
                IntPtr handle = window.Handle;
                StbDataTransport.IStbUt2Data channel = server.Ut2Channel();
                string log = Environment.GetEnvironmentVariable("STB_SIMCONNECT_LOG");

                Assert.True(channel.ViewAI(102));
                PumpUntil(() => File.ReadAllText(log).Contains("PAUSE_OFF"));
                Assert.Contains("TransmitClientEvent|0|PAUSE_SET|1|", File.ReadAllText(log));

                Assert.True(channel.CreateAndLoadAiFlightPlan(101, "EGLL", "EGCC", 25000));
                PumpUntil(() => File.ReadAllText(log).Contains("AISetAircraftFlightPlan|101|"));

                PELRENIX.Simulator.Objects.FlightPlannerBase plan = new PELRENIX.Simulator.Objects.FlightPlannerBase("EGLL", "EGCC", null, "25000", 0.5);
                Assert.True(channel.CreateAirbourneAi(3000000555, "Boeing 737-800", "G-ABCD", 123, plan));
                uint created = 0;
                PumpUntil(() => (created = channel.GetStbDsCreatedAiId(3000000555)) != 0);

                PELRENIX.Simulator.Objects.CacheManager.Instance.CloseCaches();
                return new[] { created.ToString() };
            }
        }

        /// <summary>
        /// File > Compile Airports Database in the window: until the compile has ended on the
        /// window's thread, a client's airport request is answered with the compiling code; then
        /// the service hands out the new database's index.
        /// </summary>
        public byte[][] CompileWhileAClientAsks()
        {
            using (DataServerHost server = new DataServerHost())
            using (StbDataServer window = new StbDataServer(new string[0]))
            {
                IntPtr handle = window.Handle;
                StbAirportDataClient client = server.AirportClient();
                ((ToolStripMenuItem)window.MainMenuStrip.Items[0]).DropDownItems["compileMenuItem"].PerformClick();
                byte[] whileCompiling = client.GetCacheObject((byte)PELRENIX.Simulator.Objects.CacheManager.CACHE_TYPE.FACILITY, 0, 10);
                Control state = window.Controls.Find("databaseStateValue", true)[0];
                PumpUntil(() => state.Text == "Available");
                byte[] index = client.GetAirportIndex();

                client.Close();
                PELRENIX.Simulator.Objects.CacheManager.Instance.CloseCaches();
                return new[] { whileCompiling, index };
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
    /// A remote client's View AI, load flight plan and create AI requests, sent over net.tcp, carried out by the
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
        public void RemoteViewAiLoadPlanAndCreateAiAreCarriedOutInTheSimulator()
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
                    result = run.ViewAiLoadPlanThenCreateAi();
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

        [Fact]
        public void ClientIsToldToWaitWhileTheWindowCompiles()
        {
            using (SimObjectsTestSim sim = new SimObjectsTestSim())
            {
                sim.WriteSimulator();
                AppDomain domain = AppDomain.CreateDomain("STB-DS compile", null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    DataServerWindowRun run = (DataServerWindowRun)domain.CreateInstanceAndUnwrap(typeof(DataServerWindowRun).Assembly.FullName, typeof(DataServerWindowRun).FullName);
                    byte[][] answers = run.CompileWhileAClientAsks();

                    Assert.Equal(new[] { (byte)PELRENIX.Simulator.Objects.CacheManager.LOAD_FAILURES.COMPILING }, answers[0]);
                    Assert.True(answers[1].Length > 1, "no airport index after the compile");
                }
                finally
                {
                    AppDomain.Unload(domain);
                }
            }
        }

        /// <summary>
        /// Program.Main's single-instance check: while one data server runs (on a first start, at
        /// its setup wizard), a second start exits at once. Each is started as README says, through
        /// a copy of the runtime named after the program.
        /// </summary>
        [Fact]
        public void SecondStartExitsWhileOneRuns()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string runtime = Path.Combine(folder, "StbDataServer");
            string home = Path.Combine(Path.GetTempPath(), "stb-ds-home-" + Guid.NewGuid().ToString("N"));
            File.Copy(Process.GetCurrentProcess().MainModule.FileName, runtime, true);
            Func<Process> start = () =>
            {
                ProcessStartInfo info = new ProcessStartInfo(runtime, "StbDataServer.exe") { WorkingDirectory = folder, UseShellExecute = false };
                info.EnvironmentVariables["HOME"] = home;
                info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
                info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, ".local", "share");
                return Process.Start(info);
            };
            using (Process first = start())
            {
                try
                {
                    // The wizard's library is loaded once the first is past its check and at its wizard.
                    Stopwatch watch = Stopwatch.StartNew();
                    while (!File.ReadAllText("/proc/" + first.Id + "/maps").Contains("PELRENIX.STB.Wizard.dll"))
                    {
                        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "the first data server did not reach its wizard");
                        System.Threading.Thread.Sleep(200);
                    }
                    using (Process second = start())
                    {
                        Assert.True(second.WaitForExit(30000), "the second data server did not exit");
                        Assert.Equal(0, second.ExitCode);
                    }
                    Assert.False(first.HasExited);
                }
                finally
                {
                    if (!first.HasExited)
                        first.Kill();
                    first.WaitForExit(10000);
                    File.Delete(runtime);
                    if (Directory.Exists(home))
                        Directory.Delete(home, true);
                }
            }
        }
    }
}
