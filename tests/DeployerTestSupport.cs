using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The deployer, exe-config and undeployer tests share the simulator's folders under the test
    /// host's temporary HOME (Stb.runsettings), so they run one at a time.
    /// </summary>
    [CollectionDefinition("SimFolders", DisableParallelization = true)]
    public class SimFoldersCollection { }

    internal static class DeployerTestSupport
    {
        /// <summary>The test output folder stands for the install folder (Samples, Icons, exes).</summary>
        public static string InstallFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// Points app data and the registry at the utilities tests' temp root (once per run) and
        /// makes the test output folder the working (install) folder.
        /// </summary>
        public static void Init()
        {
            UtilitiesTestEnvironment.Init();
            Directory.SetCurrentDirectory(InstallFolder);
        }

        /// <summary>
        /// Empties (and makes) a folder under the temp folder (the temporary home or the app-data
        /// root); refuses anything else.
        /// </summary>
        public static string FreshFolder(string path)
        {
            Assert.StartsWith(Path.GetTempPath(), Path.GetFullPath(path));
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Runs an action that may show modal dialogues and answers each with its accept (default)
        /// button, as a user pressing Enter would. Returns how many were answered.
        /// </summary>
        public static int AnsweringDialogues(Action action)
        {
            int answered = 0;
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (!form.Modal) continue;
                        answered++;
                        if (form.AcceptButton != null) form.AcceptButton.PerformClick(); else form.Close();
                        break;
                    }
                };
                timer.Start();
                action();
            }
            return answered;
        }
    }
}
