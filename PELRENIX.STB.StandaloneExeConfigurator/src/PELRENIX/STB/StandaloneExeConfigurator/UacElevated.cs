/*
 * Starts STB_UAC_Configurator.exe from the running application's directory with the given argument
 * string, asking Windows for elevation through the runas verb.
 */
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.StandaloneExeConfigurator
{
    public static class UacElevated
    {
        static public void ApplyConfiguration(string args)
        {
            string path = Path.GetDirectoryName(Application.ExecutablePath);
            ProcessStartInfo startupInfo = new ProcessStartInfo("STB_UAC_Configurator.exe", args);
            startupInfo.WorkingDirectory = path;
            startupInfo.UseShellExecute = true;  // required if using "runas" 
            startupInfo.Verb = "runas";
            startupInfo.CreateNoWindow = false;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UacElevated.ApplyConfiguration:{0}, path:{1}, args:{2}", startupInfo.FileName, path, args);
            Process process = Process.Start(startupInfo);
            // Blocks the caller until the elevated process exits.
            process.WaitForExit();
        }
    }
}
