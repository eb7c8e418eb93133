/*
 * Merges the add-on library entries from two add-ons configuration files into the single list the
 * caller supplies: the ProgramData file first, then the AppData file. Each file is read only if it
 * exists on disk; a missing file is noted in the trace and otherwise ignored.
 */
using PELRENIX.STB.Messages;
using System.Collections.Generic;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Reads the P3D add-ons.cfg files.
    /// </summary>
    /// <seealso cref="PELRENIX.Simulator.Objects.IAddonsConfigFiles" />
    public class P3dAddonsConfigFiles : IAddonsConfigFiles
    {
        /// <summary>
        ///  extract and merge all add on config file definitions from the app data file &amp; program data files.
        /// </summary>
        /// <see cref="IAddonsConfigFiles.Read"/>
        public void Read(List<SimContentConfigItem> addOnItems, bool includeDisabledItems,
                         CompilationManager.StringEventHandler reportContentError)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3dAddonsConfigFiles");

            // Both readers append to the same addOnItems list with no duplicate check. ProgramData
            // entries therefore come before AppData entries, and a library listed in both files
            // appears twice.
            P3dAddonsConfigFileAbstraction addOnsConfigFile = new P3dProgDataAddonsConfigFile();
            var progDataConfigFile = addOnsConfigFile.GetConfigFilePath();
            if (System.IO.File.Exists(progDataConfigFile))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("P3dAddonsConfigFiles: Located ProgramData Config File: {0}", progDataConfigFile);
                // Read works out the path again itself and throws InvalidDataException on a
                // malformed file. That exception is not caught here, so a failure in the
                // ProgramData file also stops the AppData file from being read.
                addOnsConfigFile.Read(addOnItems, includeDisabledItems, reportContentError);
            }
            else if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("P3dAddonsConfigFiles: Unable to locate ProgramData Config File: {0}", progDataConfigFile);

            P3dAddonsConfigFileAbstraction AppFilesConfigFile = new P3dAppDataAddonsConfigFile();
            var appDataConfigFile = AppFilesConfigFile.GetConfigFilePath();
            if (System.IO.File.Exists(appDataConfigFile))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("P3dAddonsConfigFiles: Located AppData Config File: {0}", appDataConfigFile);
                AppFilesConfigFile.Read(addOnItems, includeDisabledItems, reportContentError);
            }
            else if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("P3dAddonsConfigFiles: Unable to locate AppData Config File: {0}", appDataConfigFile);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("<PELRENIX.Simulator.Objects.P3dAddonsConfigFiles");
        }
    }
}
