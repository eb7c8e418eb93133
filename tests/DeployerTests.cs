/*
 * Deploys and removes simulator add-on content in the Documents add-ons folder, which the
 * constructor recreates empty before each test. Each test builds a deployer for an ApplicationType
 * and calls Deploy. It then reads the add-on.xml written under the content's folder and checks
 * IsDeployed before and after Remove. The ApplicationType decides whose content it is: the same
 * deployer class built for the other application does not count that content as deployed.
 */
using System.IO;
using System.Xml;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    [Collection("SimFolders")]
    public class DeployerTests
    {
        public DeployerTests()
        {
            // Init points the simulator paths at the temp root first; only after that does
            // GetSimDocumentsAddOnsPath give a folder that FreshFolder accepts.
            DeployerTestSupport.Init();
            DeployerTestSupport.FreshFolder(FileHelper.Instance.GetSimDocumentsAddOnsPath());
        }

        private static string AddOnFolder(string name)
        {
            return Path.Combine(FileHelper.Instance.GetSimDocumentsAddOnsPath(), name);
        }

        [Fact]
        public void CommonSimContentIsDeployedIntoTheAddOnsFolderAndRemoved()
        {
            CommonSimContentDeployer deployer = new CommonSimContentDeployer(ApplicationType.TrafficBoard);
            string errorMsg = null;

            Assert.True(deployer.Deploy(ref errorMsg), errorMsg);
            Assert.True(deployer.IsDeployed());

            XmlDocument addOn = new XmlDocument();
            addOn.Load(Path.Combine(AddOnFolder("SuperTrafficBoard Common"), "add-on.xml"));
            // The Path nodes are read by position: the first names the install folder's Aircraft
            // folder, the second the plugin dll.
            XmlNodeList paths = addOn.SelectNodes("/SimBase.Document/AddOn.Component/Path");
            Assert.Equal(Path.Combine(DeployerTestSupport.InstallFolder, "Aircraft"), paths[0].InnerText);
            Assert.EndsWith("StbSimPlugin.dll", paths[1].InnerText);
            Assert.EndsWith("installed by STB Client", addOn.SelectSingleNode("/SimBase.Document/AddOn.Description").InnerText);

            deployer.Remove();
            Assert.False(deployer.IsDeployed());
            // Remove deletes the whole content folder, not only add-on.xml.
            Assert.False(Directory.Exists(AddOnFolder("SuperTrafficBoard Common")));
        }

        [Fact]
        public void DataServerAutostartIsDeployedAndRemoved()
        {
            StbDsSimContentDeployer deployer = new StbDsSimContentDeployer(ApplicationType.StbDataServer);
            string errorMsg = null;

            Assert.True(deployer.Deploy(ref errorMsg), errorMsg);
            Assert.True(deployer.IsDeployed());
            XmlDocument addOn = new XmlDocument();
            addOn.Load(Path.Combine(AddOnFolder("SuperTrafficBoard DataServer"), "add-on.xml"));
            Assert.Equal(Path.Combine(DeployerTestSupport.InstallFolder, "StbDataServer.exe"),
                addOn.SelectSingleNode("/SimBase.Document/AddOn.Component/Path").InnerText);

            deployer.Remove();
            Assert.False(deployer.IsDeployed());
        }

        [Fact]
        public void ContentDeployedByTheOtherApplicationDoesNotCountAsDeployed()
        {
            string errorMsg = null;
            // Content is written for the data server through the common content deployer.
            Assert.True(new CommonSimContentDeployer(ApplicationType.StbDataServer).Deploy(ref errorMsg), errorMsg);

            Assert.False(new CommonSimContentDeployer(ApplicationType.TrafficBoard).IsDeployed());
            Assert.True(new CommonSimContentDeployer(ApplicationType.StbDataServer).IsDeployed());
        }

        [Fact]
        public void AddOnContentIsNotDeployableWithoutTheSimulatorsAddOnsFolder()
        {
            // Deleting the folder the constructor made shows that Deploy reports the missing
            // folder with a message instead of creating it.
            Directory.Delete(FileHelper.Instance.GetSimDocumentsAddOnsPath(), true);
            CommonSimContentDeployer deployer = new CommonSimContentDeployer(ApplicationType.TrafficBoard);
            string errorMsg = null;

            Assert.False(deployer.Deploy(ref errorMsg));
            Assert.Contains("does not exist", errorMsg);
        }
    }
}
