/*
 * Checks FsCameraDeployer and SimConnectServerDeployer against files written into the simulator's
 * app-data folder, which the constructor empties before every test because xUnit builds a new
 * instance for each test. Each test writes a Cameras.cfg or a simconnect.xml, calls IsDeployable,
 * IsDeployed or Deploy, then reads the file back. It also asks a fresh deployer instance, so
 * detection is checked against what was saved rather than against the first deployer's own state.
 */
using System.IO;
using System.Linq;
using System.Xml;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// Deployers that edit the simulator's own files in its app-data folder: Cameras.cfg (View AI
    /// camera hot key) and simconnect.xml (the SimConnect server entry).
    /// </summary>
    [Collection("SimFolders")]
    public class DeployerSimAppDataTests
    {
        /// <summary>
        /// The tests mark the View AI camera's section with this Guid and find that section again
        /// by the line "Guid=" followed by it.
        /// </summary>
        private const string AI_CAMERA_GUID = "{75A8357E-AB58-4294-9416-90C73FAFDD90}";

        /// <summary>
        /// Init has to come first: it points the app-data paths at the temp root, and FreshFolder
        /// refuses any folder outside the temp path.
        /// </summary>
        public DeployerSimAppDataTests()
        {
            DeployerTestSupport.Init();
            DeployerTestSupport.FreshFolder(FileHelper.Instance.GetSimAppDataFolder());
        }

        private static string CamerasCfg
        {
            get { return FileHelper.Instance.GetSimAppDataFilePath(FileHelper.SIM_APP_DATA_FILES.CameraConfig); }
        }

        /// <summary>
        /// Builds one camera section. For example, Camera(3, guid, null) gives the header
        /// [CameraDefinition.003], Title=Camera 3, the Guid line and CycleHidden=No, with no
        /// HotKeySelect line because a null hotKeyLine adds nothing.
        /// </summary>
        private static string Camera(int index, string guid, string hotKeyLine)
        {
            return string.Format("[CameraDefinition.{0:000}]\r\nTitle=Camera {0}\r\nGuid={1}\r\n{2}CycleHidden=No\r\n\r\n",
                index, guid, hotKeyLine == null ? "" : hotKeyLine + "\r\n");
        }

        [Fact]
        public void ViewAiCameraGetsTheLowestFreeHotKeyAndIsDetected()
        {
            // Cameras 1 and 2 hold keys 1 and 2 and the AI camera holds none, so the lowest free
            // key is 3.
            File.WriteAllText(CamerasCfg,
                Camera(1, "{8E6A96A4-FDE5-11D4-9A38-005004834FCD}", "HotKeySelect=1") +
                Camera(2, "{8E6A96A4-FDE5-11D4-9A38-005004834FCE}", "HotKeySelect=2") +
                Camera(3, AI_CAMERA_GUID, null));
            FsCameraDeployer deployer = new FsCameraDeployer(null);
            Assert.False(deployer.IsDeployed());

            string errorMsg = null;
            bool deployed = false;
            // Deploy runs inside AnsweringDialogues, so any modal dialogue it shows is accepted
            // instead of blocking the test thread.
            int dialogues = DeployerTestSupport.AnsweringDialogues(() => deployed = deployer.Deploy(ref errorMsg));

            Assert.True(deployed, errorMsg);
            Assert.Equal(1, dialogues);     // the backup notice
            Assert.Equal("VIEW_CAMERA_SELECT_3", deployer.MakeAiCameraCommand());
            string[] lines = File.ReadAllLines(CamerasCfg);
            int aiGuidLine = System.Array.IndexOf(lines, "Guid=" + AI_CAMERA_GUID);
            // The key is written into the AI camera's own section, on the line after
            // CycleHidden=No.
            Assert.Equal(new[] { "CycleHidden=No", "HotKeySelect=3" }, lines.Skip(aiGuidLine + 1).Take(2));
            Assert.True(new FsCameraDeployer(null).IsDeployed());
        }

        [Theory]
        [InlineData("HotKeySelect=12", "The AI Camera is defined with a HotKeySelect value that is not supported")]
        [InlineData(null, "All available hot keys are already in use")]
        public void ViewAiCameraIsNotDeployableWhenItsKeyIsInvalidOrNoKeyIsFree(string aiHotKeyLine, string expected)
        {
            string cfg = "";
            // Cameras 1 to 9 take keys 1 to 9, so the AI camera at index 10 either carries the key
            // 12 from the data row or has no key left to take.
            for (int key = 1; key <= 9; key++)
                cfg += Camera(key, "{00000000-0000-0000-0000-00000000000" + key + "}", "HotKeySelect=" + key);
            File.WriteAllText(CamerasCfg, cfg + Camera(10, AI_CAMERA_GUID, aiHotKeyLine));

            string errorMsg = null;
            Assert.False(new FsCameraDeployer(null).IsDeployable(ref errorMsg));
            Assert.StartsWith(expected, errorMsg);
        }

        [Fact]
        public void SimConnectServerEntryIsAddedOnceToSimconnectXml()
        {
            string simConnectXml = Path.Combine(FileHelper.Instance.GetSimAppDataFolder(), "simconnect.xml");
            File.WriteAllText(simConnectXml,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<SimBase.Document Type=\"SimConnect\" version=\"1,0\">\r\n" +
                "  <SimConnect.Comm>\r\n    <Protocol>Pipe</Protocol>\r\n    <Scope>local</Scope>\r\n  </SimConnect.Comm>\r\n</SimBase.Document>\r\n");
            SimConnectServerDeployer deployer = new SimConnectServerDeployer();
            Assert.False(deployer.IsDeployed());

            string errorMsg = null;
            Assert.True(deployer.Deploy(ref errorMsg), errorMsg);
            Assert.True(new SimConnectServerDeployer().IsDeployed());
            XmlDocument doc = new XmlDocument();
            doc.Load(simConnectXml);
            XmlNode global = doc.SelectSingleNode("/SimBase.Document/SimConnect.Comm[Scope='global']");
            Assert.Equal("IPv4", global["Protocol"].InnerText);
            Assert.Equal("2024", global["Port"].InnerText);

            // A second Deploy on the same file fails with a message and leaves two SimConnect.Comm
            // entries: the original local Pipe one and the added global one.
            Assert.False(deployer.Deploy(ref errorMsg));
            Assert.Contains("already deployed", errorMsg);
            doc.Load(simConnectXml);
            Assert.Equal(2, doc.SelectNodes("//SimConnect.Comm").Count);
        }

        [Fact]
        public void MissingSimconnectXmlIsMadeFromTheInstalledSample()
        {
            // The constructor left the app-data folder empty, so no simconnect.xml exists here and
            // Deploy must produce one for IsDeployed to find.
            SimConnectServerDeployer deployer = new SimConnectServerDeployer();
            string errorMsg = null;

            Assert.True(deployer.Deploy(ref errorMsg), errorMsg);
            Assert.True(new SimConnectServerDeployer().IsDeployed());
        }
    }
}
