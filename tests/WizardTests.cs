using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    public sealed partial class ClientBoardDriver
    {
        /// <summary>The text of a window's control held in the field named (for controls the designer left unnamed).</summary>
        public string FieldText(string typeName, string field) { return OnWindow(typeName, form => ((Control)form.GetType().GetField(field, Members).GetValue(form)).Text); }
    }

    /// <summary>
    /// The exe.config editors (PELRENIX.STB.ExeConfigurator) open TrafficBoardFrontEnd.exe.config in Application.StartupPath,
    /// the folder of the process's program: in a test run the test host's folder, where the
    /// client's exe (only looked for) and its config are put (as ClientWindowsTests leaves them);
    /// the test starts from the config as shipped and the folder is left as it was found.
    /// </summary>
    internal sealed class StartupFolderExeConfig : IDisposable
    {
        private readonly string _exe = Path.Combine(Application.StartupPath, "TrafficBoardFrontEnd.exe");
        private readonly bool _exeMade;
        private readonly byte[] _oldConfig;
        public readonly string ConfigPath;

        public StartupFolderExeConfig()
        {
            ConfigPath = _exe + ".config";
            _exeMade = !File.Exists(_exe);
            if (_exeMade)
                File.WriteAllBytes(_exe, new byte[0]);
            _oldConfig = File.Exists(ConfigPath) ? File.ReadAllBytes(ConfigPath) : null;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExeConfigs", "TrafficBoardFrontEnd.exe.config"), ConfigPath, true);
        }

        public void Dispose()
        {
            if (_oldConfig != null)
                File.WriteAllBytes(ConfigPath, _oldConfig);
            else
                File.Delete(ConfigPath);
            if (_exeMade)
                File.Delete(_exe);
        }
    }

    /// <summary>
    /// The client's setup wizard as its first start shows it (no first-run flag), in both modes,
    /// and the exe.config rule its remote step rests on.
    /// </summary>
    [Collection("SimObjects")]
    public class WizardTests
    {
        private static XmlDocument Xml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        /// <summary>
        /// Remote mode: the simulator computer's address entered on the connection step is written
        /// by Deploy into SimConnect.cfg and into the data server endpoints of the client's
        /// exe.config (its other sections kept); the board then asks for a restart.
        /// </summary>
        [Fact]
        public void RemoteModeWritesSimConnectCfgAndTheDataServerEndpoints()
        {
            UtilitiesTestEnvironment.Init();
            string registry = Path.Combine(UtilitiesTestEnvironment.Root, "wizard-remote-" + Guid.NewGuid().ToString("N"));
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            string simConnectCfg = FileHelper.GetGlobalSimConnectPath();
            File.Delete(simConnectCfg);
            using (StartupFolderExeConfig exeConfig = new StartupFolderExeConfig())
            try
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", registry + "-local");
                using (ClientBoardSession client = new ClientBoardSession(registry, false))
                {
                    ClientBoardDriver wizard = client.Driver;
                    Assert.True(wizard.WaitForWindow("WizardModeSelector"));
                    wizard.SetChecked("WizardModeSelector", "RemoteSimCtrl", true);
                    wizard.Press("WizardModeSelector", "NextButton");
                    Assert.True(wizard.WaitForWindow("WizardRemoteConnection"));
                    wizard.SetText("WizardRemoteConnection", "SimComputerNameCtrl", "127.0.0.1");
                    wizard.Press("WizardRemoteConnection", "NextButton");
                    Assert.True(wizard.WaitForWindow("WizardConfigurator"));
                    wizard.Press("WizardConfigurator", "NextButton");
                    Assert.True(wizard.WaitForWindow("WizardStatus"));
                    wizard.Press("WizardStatus", "DeployButton");
                    for (DateTime stop = DateTime.UtcNow.AddSeconds(30); wizard.FieldText("WizardStatus", "RemoteConnectionState") != "OK" && DateTime.UtcNow < stop; )
                        System.Threading.Thread.Sleep(200);
                    Assert.Equal("OK", wizard.FieldText("WizardStatus", "RemoteConnectionState"));
                    wizard.Press("WizardStatus", "FinishButton");
                    Assert.True(wizard.WaitForWindow("STBClient"));
                    Assert.EndsWith("Restart Required to complete configuration.", wizard.Title());
                }

                Assert.Contains("Address=127.0.0.1", File.ReadAllLines(simConnectCfg));
                XmlDocument written = Xml(exeConfig.ConfigPath);
                XmlNodeList endpoints = written.SelectNodes("//client/endpoint/@address");
                Assert.Equal("net.tcp://127.0.0.1:32123/stbdata/Ut2Service", endpoints[0].Value);
                Assert.Equal("net.tcp://127.0.0.1:32123/stbdata/AirportService", endpoints[1].Value);
                Assert.Equal("net.tcp://localhost:31123", written.SelectSingleNode("//service[@name='Ut2Interface.Ut2Server']/host/baseAddresses/add/@baseAddress").Value);
                Assert.NotNull(written.SelectSingleNode("//netTcpBinding/binding[@name='StbDataBinding']/security[@mode='None']"));
            }
            finally
            {
                File.Delete(simConnectCfg);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            }
        }

        /// <summary>
        /// Local mode: Deploy installs the simulator content into the add-ons folder, adds the View
        /// AI camera's hot key to Cameras.cfg (after the backup notice and restart notes), runs Make
        /// Runways and compiles the test simulator; Finish leads to the board.
        /// </summary>
        [Fact]
        public void LocalModeDeploysTheContentTheCameraAndCompilesTheAirportDatabase()
        {
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            using (SimObjectsTestSim sim = new SimObjectsTestSim())
            {
                string addOns = FileHelper.Instance.GetSimDocumentsAddOnsPath();
                string common = Path.Combine(addOns, "SuperTrafficBoard Common");
                try
                {
                    sim.WriteSimulator();
                    Directory.CreateDirectory(addOns);
                    File.WriteAllLines(ClientBoardSession.CameraFile, new[] {
                        "[CameraDefinition.001]", "Title=AI Planes", "Guid={75A8357E-AB58-4294-9416-90C73FAFDD90}", "CycleHidden=No" });
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(sim.Root, "local-" + Guid.NewGuid().ToString("N")));

                    using (ClientBoardSession client = new ClientBoardSession(Path.Combine(sim.Root, "wizard-local-" + Guid.NewGuid().ToString("N")), false))
                    {
                        ClientBoardDriver wizard = client.Driver;
                        Assert.True(wizard.WaitForWindow("WizardModeSelector"));
                        wizard.SetChecked("WizardModeSelector", "LocalSimCtrl", true);
                        wizard.Press("WizardModeSelector", "NextButton");
                        Assert.True(wizard.WaitForWindow("WizardConfigurator"));
                        foreach (string action in new[] { "CommonSimContentWidget", "ViewAiWidget", "CompileDatabaseWidget" })
                            Assert.Equal("True", wizard.WaitForText("WizardConfigurator", action, "Checked", "True"));
                        wizard.Press("WizardConfigurator", "NextButton");
                        Assert.True(wizard.WaitForWindow("WizardStatus"));
                        wizard.Press("WizardStatus", "DeployButton");

                        string state = null;
                        for (DateTime stop = DateTime.UtcNow.AddSeconds(90); state != "OK" && state != "Fail" && DateTime.UtcNow < stop; state = wizard.FieldText("WizardStatus", "AirportDatabaseState"))
                        {
                            string shown = wizard.WaitForAnyWindow(1, "MessageBoxForm", "ScrollableDialogue", "MakeRunwaysAbout", "MakeRunwaysWarning");
                            if (shown == null) continue;
                            wizard.Press(shown, "OK");
                            wizard.WaitForWindowClosed(shown);
                        }
                        Assert.Equal("OK", state);
                        Assert.Equal("OK", wizard.FieldText("WizardStatus", "CommonSimContentState"));
                        Assert.Equal("OK", wizard.FieldText("WizardStatus", "ViewAiState"));
                        wizard.Press("WizardStatus", "FinishButton");
                        Assert.True(wizard.WaitForWindow("STBClient"));
                    }

                    Assert.True(File.Exists(Path.Combine(common, "add-on.xml")));
                    Assert.Contains("HotKeySelect=1", File.ReadAllText(ClientBoardSession.CameraFile));
                    Assert.True(File.Exists(FileHelper.Instance.GetStbFamilyAppDataFilePath("Index.bin", FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, true)));
                }
                finally
                {
                    if (Directory.Exists(common)) Directory.Delete(common, true);
                    File.Delete(ClientBoardSession.CameraFile);
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
                }
            }
        }

        /// <summary>
        /// The rule under the remote step: the deployer writes the host and both ports into the
        /// exe.config (host lower-cased, both data server endpoints, the UT2 base address) and
        /// counts as deployed only while the file holds them.
        /// </summary>
        [Fact]
        public void ExeConfigDeployerWritesHostAndPortsAndChecksThemBack()
        {
            using (StartupFolderExeConfig exeConfig = new StartupFolderExeConfig())
            {
                StbExeConfigDeployer deployer = new StbExeConfigDeployer("SimPc", 40000, 41000);
                Assert.False(deployer.IsDeployed());
                string msg = null;
                Assert.True(deployer.IsDeployable(ref msg), msg);
                Assert.True(deployer.Deploy(ref msg), msg);

                XmlDocument written = Xml(exeConfig.ConfigPath);
                XmlNodeList endpoints = written.SelectNodes("//client/endpoint/@address");
                Assert.Equal("net.tcp://simpc:40000/stbdata/Ut2Service", endpoints[0].Value);
                Assert.Equal("net.tcp://simpc:40000/stbdata/AirportService", endpoints[1].Value);
                Assert.Equal("net.tcp://localhost:41000", written.SelectSingleNode("//service[@name='Ut2Interface.Ut2Server']/host/baseAddresses/add/@baseAddress").Value);
                Assert.True(new StbExeConfigDeployer("simpc", 40000, 41000).IsDeployed());
                Assert.False(new StbExeConfigDeployer("simpc", 32123, 41000).IsDeployed());
            }
        }
    }
}
