/*
 * Offers two static checks of the host machine: the Windows major version number, and whether any
 * machine-wide uninstall entry has a display name starting with a given text.
 */
using System;
using System.Linq;

using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    public class Platform
    {
        public static int GetOsVersion()
        {
            OperatingSystem sInfo = Environment.OSVersion;
            Version v = sInfo.Version;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("GetOsVersion: OS:{0}, Version:{1}", sInfo, v.Major);
            // Only the major part is returned, so a version of 6.1 yields 6.
            int slash = v.Major;
            return slash;
        }

        /// <summary>
        /// See whether an application nominally is installed on the user's machine
        /// </summary>
        /// <param name="appName">partial string of application name</param>
        /// <returns>boolean as to whether or not found.</returns>
        public static bool IsApplicationInstalled(string appName)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> Platform.IsApplicationInstalled appName:" + appName);
            
            // Only the HKEY_LOCAL_MACHINE uninstall list is scanned, in the registry view of the
            // running process. Per-user uninstall entries are not checked.
            string uninstallRoot = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(uninstallRoot))
            {
                // The query is lazy: each subkey is opened as the loop reaches it and read for
                // DisplayName. Entries with no DisplayName are skipped, and the first match ends
                // the scan.
                var apps = (from name in key.GetSubKeyNames()
                            let subKey = key.OpenSubKey(name)
                            select new { Application = subKey.GetValue("DisplayName") });
                foreach (var type in apps)
                {
                    if (type.Application != null)
                    {
                        string s = type.Application.ToString();
                        // This is a case-sensitive prefix test, so Foo matches Foo Bar 2 but not
                        // foo bar. An empty appName matches the first entry that has any
                        // DisplayName.
                        if (s.StartsWith(appName))
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose)
                                TraceLogEx.Write("< Platform.IsApplicationInstalled: {0} is installed as {1}.", appName, s);                            
                            return true;
                        }
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("Platform.IsApplicationInstalled: This is not the application you are looking for '{0}'", s);
                    }
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< Platform.IsApplicationInstalled: {0} is NOT installed.", appName);
            return false;
        }
    }
}
