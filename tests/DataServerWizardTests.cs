using System;
using System.IO;
using System.Threading;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>Looks made from inside a program's application domain (its registry and folders).</summary>
    public sealed partial class ClientBoardDriver
    {
        /// <summary>Waits (up to the seconds given) for the first of the windows to show, and gives its type (null: none).</summary>
        public string WaitForAnyWindow(int seconds, params string[] typeNames)
        {
            for (DateTime stop = DateTime.UtcNow.AddSeconds(seconds); ; Thread.Sleep(100))
            {
                foreach (string typeName in typeNames)
                    if (FindForm(typeName) != null)
                        return typeName;
                if (DateTime.UtcNow > stop)
                    return null;
            }
        }

        /// <summary>The program's first-run flag (the setup wizard sets it once it deployed).</summary>
        public bool WizardHasRun() { return RegistryFactory.Vend().IsSet(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun); }

        /// <summary>Deletes the airport database the program compiled into its ProgramData folder.</summary>
        public void DeleteCompiledStores() { SimObjectsTestSim.DeleteCompiledStores(); }
    }

    [Collection("SimObjects")]
    public class DataServerWizardTests
    {
        /// <summary>
        /// The data server as a user first starts it (its Main in an application domain of its own,
        /// no first-run flag): the setup wizard's step 1 with only the compile chosen, step 2 runs
        /// Make Runways (installed into the simulator from the program's folder) and compiles the
        /// test simulator; Finish sets the flag and the window serves the new database.
        /// </summary>
        [Fact]
        public void FirstStartWizardCompilesTheAirportDatabaseThatTheServiceThenOffers()
        {
            using (SimObjectsTestSim sim = new SimObjectsTestSim())
            {
                sim.WriteSimulator();
                string folder = AppDomain.CurrentDomain.BaseDirectory;
                AppDomainSetup setup = new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "ExeConfigs", "StbDataServer.exe.config") };
                AppDomain domain = AppDomain.CreateDomain("STB-DS", null, setup);
                ClientBoardDriver server = (ClientBoardDriver)domain.CreateInstanceAndUnwrap(typeof(ClientBoardDriver).Assembly.FullName, typeof(ClientBoardDriver).FullName);
                server.UseUserRegistry(Path.Combine(sim.Root, "ds-registry-" + Guid.NewGuid().ToString("N")), false);
                Thread window = new Thread(() => domain.ExecuteAssembly(Path.Combine(folder, "StbDataServer.exe")));
                window.SetApartmentState(ApartmentState.STA);
                window.Start();
                try
                {
                    Assert.True(server.WaitForWindow("WizardConfigurator"));
                    foreach (string action in new[] { "SimConnectWidget", "UT2Widget", "CommonSimContentWidget", "AutoStartWidget", "ViewAiWidget" })
                        server.SetChecked("WizardConfigurator", action, false);
                    Assert.Equal("True", server.WaitForText("WizardConfigurator", "CompileDatabaseWidget", "Checked", "True"));
                    server.Press("WizardConfigurator", "NextButton");

                    // Make Runways is installed into the simulator on its first run; its warning may be suppressed.
                    Assert.True(server.WaitForWindow("WizardStatus"));
                    string state = null;
                    for (DateTime stop = DateTime.UtcNow.AddSeconds(90); state != "OK" && state != "Fail" && DateTime.UtcNow < stop; state = server.Text("WizardStatus", "AirportDatabaseStateLabel"))
                    {
                        string shown = server.WaitForAnyWindow(1, "MakeRunwaysAbout", "MakeRunwaysWarning");
                        if (shown == null) continue;
                        server.Press(shown, "OK");
                        server.WaitForWindowClosed(shown);
                    }
                    Assert.Equal("OK", state);
                    Assert.True(File.Exists(Path.Combine(sim.Install, "MakeRwys.exe")));
                    server.Press("WizardStatus", "FinishButton");
                    Assert.StartsWith("Points to Note:", server.Answer());

                    Assert.Equal("Available", server.WaitForText("StbDataServer", "databaseStateValue", "Text", "Available"));
                    Assert.Equal("Opened", server.Text("StbDataServer", "serviceStateValue"));
                    Assert.True(server.WizardHasRun());
                }
                finally
                {
                    server.CloseWindow("StbDataServer");
                    bool ended = window.Join(TimeSpan.FromSeconds(30));
                    server.DeleteCompiledStores();
                    AppDomain.Unload(domain);
                    Assert.True(ended, "the data server's Main did not return");
                }
            }
        }
    }
}
