/*
 * Runs STB_UAC_Configurator.exe as a child process under mono against a throwaway install folder
 * and checks how its keyword arguments rewrite the two exe.config files. For each test, the
 * constructor builds that folder under HOME, copying the dlls, the configurator and the shipped
 * configs from ExeConfigs beside empty placeholder exes. Dispose deletes the folder. Each test
 * runs the tool once, checks its console text and reads the rewritten config with XPath.
 */
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// STB_UAC_Configurator.exe run from a made install folder holding the client's and the data
    /// server's exes and exe.config files.
    /// </summary>
    [Collection("SimFolders")]
    public class ExeConfigTests : System.IDisposable
    {
        private readonly string _install;

        public ExeConfigTests()
        {
            string home = System.Environment.GetEnvironmentVariable("HOME");
            // The Guid keeps each test's folder apart, and FreshFolder asserts that the path lies
            // under the temp path before anything is written.
            _install = DeployerTestSupport.FreshFolder(Path.Combine(home, "install-" + System.Guid.NewGuid().ToString("N")));
            string output = DeployerTestSupport.InstallFolder;
            foreach (string file in Directory.GetFiles(output, "*.dll"))
                File.Copy(file, Path.Combine(_install, Path.GetFileName(file)));
            File.Copy(Path.Combine(output, "STB_UAC_Configurator.exe"), Path.Combine(_install, "STB_UAC_Configurator.exe"));
            foreach (string exe in new[] { "TrafficBoardFrontEnd.exe", "StbDataServer.exe" })
            {
                // The exe is an empty file; the tests read only the config beside it.
                File.WriteAllText(Path.Combine(_install, exe), "");
                File.Copy(Path.Combine(output, "ExeConfigs", exe + ".config"), Path.Combine(_install, exe + ".config"));
            }
        }

        public void Dispose()
        {
            Directory.Delete(_install, true);
        }

        private string RunConfigurator(string arguments)
        {
            // The tool runs under mono, so the test host needs mono on its path; the working
            // folder is the made install folder.
            ProcessStartInfo start = new ProcessStartInfo("mono", "STB_UAC_Configurator.exe " + arguments);
            start.WorkingDirectory = _install;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardInput = true;
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before WaitForExit, so a full output pipe cannot hold
                // the child up. A nonzero exit code fails the test whatever the tool printed.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        private XmlDocument Config(string exe)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(_install, exe + ".config"));
            return doc;
        }

        [Fact]
        public void ArgumentsRewriteTheClientAndDataServerExeConfigs()
        {
            // Both ConfigFile keywords are given in one run. Worked through: stbDsHost=SimPc comes
            // back lowercased as simpc in the client's endpoints. Port 40000 goes to both the
            // client endpoints and the data server's own localhost endpoints, and ut2Port=41000
            // goes to the client's Ut2Server base address.
            string output = RunConfigurator("ConfigFile=StbExeConfig ConfigFile=StbDsExeConfig stbDsHost=SimPc stbDsPort=40000 ut2Port=41000");

            Assert.Contains("Updating STB Configuration", output);
            XmlDocument client = Config("TrafficBoardFrontEnd.exe");
            // Endpoints are read by position: in the client, Ut2Service comes first and
            // AirportService second, while the data server lists AirportService first.
            XmlNodeList endpoints = client.SelectNodes("//client/endpoint/@address");
            Assert.Equal("net.tcp://simpc:40000/stbdata/Ut2Service", endpoints[0].Value);
            Assert.Equal("net.tcp://simpc:40000/stbdata/AirportService", endpoints[1].Value);
            Assert.Equal("net.tcp://localhost:41000", client.SelectSingleNode("//service[@name='Ut2Interface.Ut2Server']/host/baseAddresses/add/@baseAddress").Value);

            XmlNodeList server = Config("StbDataServer.exe").SelectNodes("//service[@name='StbDataTransport.StbDataService']/endpoint/@address");
            Assert.Equal("net.tcp://localhost:40000/stbdata/AirportService", server[0].Value);
            Assert.Equal("net.tcp://localhost:40000/stbdata/Ut2Service", server[1].Value);
        }

        [Fact]
        public void UnknownKeywordIsReportedAndValuesNotGivenKeepTheirLoadedSettings()
        {
            // The unknown keyword is reported, but the run still exits 0. Only the host changes,
            // so the data server port stays at the shipped 32123 and the UT2 base address stays at
            // localhost:31123.
            string output = RunConfigurator("colour=blue ConfigFile=StbExeConfig stbDsHost=OtherPc");

            Assert.Contains("Error, unrecognised keyword colour", output);
            XmlDocument client = Config("TrafficBoardFrontEnd.exe");
            Assert.Equal("net.tcp://otherpc:32123/stbdata/AirportService", client.SelectNodes("//client/endpoint/@address")[1].Value);
            Assert.Equal("net.tcp://localhost:31123", client.SelectSingleNode("//service[@name='Ut2Interface.Ut2Server']/host/baseAddresses/add/@baseAddress").Value);
        }

        [Fact]
        public void Ut2RemoveWithNoUt2ConfigurationEndsWithoutAnError()
        {
            // UT2_Remove is given alone; the test only checks that the tool reports the reset and
            // prints no exception text.
            string output = RunConfigurator("UT2_Remove");

            Assert.Contains("Resetting UT2 Configuration", output);
            Assert.DoesNotContain("An Exception Occurred", output);
        }
    }
}
