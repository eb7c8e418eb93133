/*
 * Gives each test run its own temp home. A static class redirects application data and Mono's
 * registry stores, and every test constructor touches it so that this setup has happened before
 * the test body. The tests then check how FileHelper and P3dFileHelper build paths, how
 * ConfigurationFile hands lines to a subclass, and how registry values are read. Any files or keys
 * they write are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// Points application data and Mono's registry stores at a temp folder, once
    /// per test run, before any of them is first used.
    /// </summary>
    internal static class UtilitiesTestEnvironment
    {
        /// <summary>
        /// Initialised once, on first access; Init reads it, so any test calling Init is sure the
        /// redirection below ran before its body.
        /// </summary>
        public static readonly string Root = MakeRoot();

        private static string MakeRoot()
        {
            // The N format gives 32 hex digits with no hyphens, so each run gets a folder name of
            // its own that the clean-up pattern below still matches.
            string root = Path.Combine(Path.GetTempPath(), "stb-utils-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "machine-registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, ".config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "machine-registry"));
            // Mono fixes the user registry store from HOME at start-up; point it here as well.
            Type keyHandler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            // On a runtime without Mono's KeyHandler type the lookup yields null and the assertion
            // fails inside the static initializer, so every later use of Root throws a
            // TypeInitializationException.
            FieldInfo userStore = keyHandler == null ? null : keyHandler.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic);
            Assert.NotNull(userStore);
            // The field is static, so SetValue takes null as its target.
            userStore.SetValue(null, Path.Combine(root, "user-registry"));
            // The test host may end before ProcessExit runs, so folders of runs over a day old go here.
            foreach (string old in Directory.GetDirectories(Path.GetTempPath(), "stb-utils-tests-*"))
                if (Directory.GetCreationTimeUtc(old) < DateTime.UtcNow.AddDays(-1))
                    try { Directory.Delete(old, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            return root;
        }

        public static void Init()
        {
            // Asserting on Root is what forces the static initializer to run.
            Assert.True(Directory.Exists(Root));
        }
    }

    /// <summary>
    /// Path rules of FileHelper/P3dFileHelper, the INI configuration file and the registry reads
    /// through RegistryFactory, all inside a temp home.
    /// </summary>
    public class UtilitiesFilesTests
    {
        public UtilitiesFilesTests()
        {
            UtilitiesTestEnvironment.Init();
        }

        private class StanzaRecorder : ConfigurationFile
        {
            public List<string> Lines;

            protected override void ProcessStanza(string stanza, string line)
            {
                // Lines stays null until the first line reaches ProcessStanza, so a file with no
                // stanza lines leaves it null rather than empty.
                if (Lines == null) Lines = new List<string>();
                Lines.Add(stanza + " " + line);
            }
        }

        [Fact]
        public void ConfigurationFileReadsStanzasAndTheUt2Switch()
        {
            string iniPath = FileHelper.Instance.GetStbFamilyAppDataFilePath("TrafficBoard.ini");
            Assert.StartsWith(FileHelper.GetAppDataRootPath(), iniPath);
            // Of these lines only A1=GA reaches ProcessStanza, trimmed and with its section name:
            // the comment and blank lines are dropped, and the UT2 section's true sets
            // isUt2Supported instead.
            File.WriteAllLines(iniPath, new[] { "# comment", "[Gates]", "  A1=GA  ", "", "[UT2 AI Supported]", "true" });
            try
            {
                // Constructing the recorder is enough to read the file; no load call follows.
                StanzaRecorder config = new StanzaRecorder();
                Assert.Equal(new[] { "[Gates] A1=GA" }, config.Lines);
                Assert.True(config.isUt2Supported);
            }
            finally
            {
                File.Delete(iniPath);
            }
        }

        [Fact]
        public void StbFamilyFilesLiveInTheirFolderAndFallBackToShippedCopies()
        {
            FileHelper helper = FileHelper.Instance;
            Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), FileHelper.GetAppDataRootPath());

            // Passing true also creates the Trace folder, as the next check shows.
            string trace = helper.GetStbFamilyAppDataFilePath("Aircraft.csv", FileHelper.StbFamilyAppDataFolders.TRACE, true);
            Assert.Equal(Path.Combine(FileHelper.GetAppDataRootPath(), "PelroRo", "STB", "P3DV5", "Trace", "Aircraft.csv"), trace);
            Assert.True(Directory.Exists(Path.GetDirectoryName(trace)));

            // A file not yet in the NLS folder is read from the copy shipped beside the program.
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NLS", "UtilitiesTest.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(shipped));
            File.WriteAllText(shipped, "x");
            try
            {
                // With false and no file in the NLS app-data folder, the shipped copy's path comes
                // back; with true the app-data path comes back even though no file is there.
                Assert.Equal(shipped, helper.GetStbFamilyAppDataFilePath("UtilitiesTest.csv", FileHelper.StbFamilyAppDataFolders.NlsData, false));
                string writable = helper.GetStbFamilyAppDataFilePath("UtilitiesTest.csv", FileHelper.StbFamilyAppDataFolders.NlsData, true);
                Assert.StartsWith(FileHelper.GetAppDataRootPath(), writable);
            }
            finally
            {
                File.Delete(shipped);
            }
        }

        [Fact]
        public void P3dPathsUseTheVersionTokenAndTheRegistryInstallPath()
        {
            P3dFileHelper helper = new P3dFileHelper();
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Prepar3D V5 Files", "STB"), helper.GetSimDocumentsStbPath());
            string cameras = helper.GetSimAppDataFilePath(FileHelper.SIM_APP_DATA_FILES.CameraConfig);
            Assert.Contains("Lockheed Martin", cameras);
            Assert.EndsWith("Prepar3D V5" + Path.DirectorySeparatorChar + "Cameras.cfg", cameras);
            // With no SetupPath in the registry yet there is no install folder to look in, and the
            // helper returns null.
            Assert.Null(helper.GetSimFile("runways.xml"));

            string install = Path.Combine(UtilitiesTestEnvironment.Root, "P3D") + Path.DirectorySeparatorChar;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Lockheed Martin\Prepar3D v5"))
                key.SetValue("SetupPath", "  " + install + " ");
            try
            {
                // A new helper is built after the key is written so that it sees SetupPath.
                P3dFileHelper installed = new P3dFileHelper();
                Assert.Equal(install, installed.GetSimInstallPath());
                Assert.Equal(Path.Combine(install, "runways.xml"), installed.GetSimFile("runways.xml"));
                Assert.Equal(Path.Combine(install, "Scenery"), installed.ExpandPath("Scenery"));
                // A relative path is joined to the install folder, while an already rooted one
                // comes back unchanged.
                Assert.Equal(UtilitiesTestEnvironment.Root, installed.ExpandPath(UtilitiesTestEnvironment.Root));
            }
            finally
            {
                // Removing the key keeps later tests from finding an install path.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Lockheed Martin\Prepar3D v5");
            }
        }

        [Fact]
        public void RegistryFlagIsSetOnlyByABooleanText()
        {
            // STB vends the P3dV5 board registry and STBDS the data server one.
            StbFamilyRegistry registry = RegistryFactory.Vend(RegistryFactory.StbFamilyRegType.STB);
            Assert.IsType<P3dV5StbRegistry>(registry);
            Assert.IsType<P3dV5StbDsRegistry>(RegistryFactory.Vend(RegistryFactory.StbFamilyRegType.STBDS));

            Assert.False(registry.IsSet(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun));
            registry.Set(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
            Assert.True(registry.IsSet(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun));
            registry.Clear(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
            Assert.False(registry.IsSet(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun));

            // A DWORD 1 reads as "1", which is no boolean text.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\PelroRo\STB\P3DV5\V50"))
                key.SetValue("ConfigWizardHasRun", 1, RegistryValueKind.DWord);
            Assert.False(registry.IsSet(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun));
        }
    }
}
