/*
 * Checks the undeploy form. Each test deploys simulator content through the deployer classes into
 * an emptied add-ons folder. It then builds Form1 for one application type inside
 * DeployerTestSupport.AnsweringDialogues, reads the form's state labels and asks the deployers
 * again whether their content is deployed.
 */
using System.IO;
using System.Windows.Forms;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.UnDeployer;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, so these tests do not race
    /// others over the shared simulator folders.
    /// </summary>
    [Collection("SimFolders")]
    public class UnDeployerTests
    {
        public UnDeployerTests()
        {
            DeployerTestSupport.Init();
            DeployerTestSupport.FreshFolder(FileHelper.Instance.GetSimDocumentsAddOnsPath());
        }

        private static string StateOf(Form form, string label)
        {
            Control state = form.Controls.Find(label, true)[0];
            // A hidden state label reads as null, so a test expecting a text fails instead of
            // matching a stale one; Find searches nested controls too, and [0] throws if no
            // control has the name.
            return state.Visible ? state.Text : null;
        }

        [Fact]
        public void DataServerUndeployRemovesItsSimulatorContentAndAutostart()
        {
            string errorMsg = null;
            Assert.True(new CommonSimContentDeployer(ApplicationType.StbDataServer).Deploy(ref errorMsg), errorMsg);
            Assert.True(new StbDsSimContentDeployer(ApplicationType.StbDataServer).Deploy(ref errorMsg), errorMsg);

            Form1 form = null;
            // The undeploy has already run when the constructor returns, because the checks follow
            // construction with no Show.
            DeployerTestSupport.AnsweringDialogues(() => form = new Form1(ApplicationType.StbDataServer));
            using (form)
            {
                Assert.Equal("Removed", StateOf(form, "CommonSimContentState"));
                Assert.Equal("Removed", StateOf(form, "StbDsState"));
                Assert.True(form.Controls.Find("OK_Button", true)[0].Enabled);
            }
            Assert.False(new CommonSimContentDeployer(ApplicationType.StbDataServer).IsDeployed());
            Assert.False(new StbDsSimContentDeployer(ApplicationType.StbDataServer).IsDeployed());
        }

        [Fact]
        public void ClientUndeployLeavesTheDataServersContentAlone()
        {
            string errorMsg = null;
            Assert.True(new CommonSimContentDeployer(ApplicationType.StbDataServer).Deploy(ref errorMsg), errorMsg);

            Form1 form = null;
            DeployerTestSupport.AnsweringDialogues(() => form = new Form1(ApplicationType.TrafficBoard));
            using (form)
                Assert.Equal("Not Installed", StateOf(form, "CommonSimContentState"));
            Assert.True(new CommonSimContentDeployer(ApplicationType.StbDataServer).IsDeployed());
        }
    }
}
