/*
 * Points the shared add-ons configuration reader at the file FileHelper reports for the
 * simulator's app-data add-ons configuration. It keeps the group detection inherited from
 * P3dAddonsConfigFileAbstraction.
 */
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <see cref="SimContentConfigFile"/>
    public class P3dAppDataAddonsConfigFile : P3dAddonsConfigFileAbstraction
    {
        /// <see cref="SimContentConfigFile.GetConfigFilePath"/>
        public override string GetConfigFilePath()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3dAppDataAddonsConfigFile.GetConfigFilePath");

            FileHelper helper = FileHelper.Instance;
            string file = helper.GetSimAppDataFilePath(FileHelper.SIM_APP_DATA_FILES.AddonsConfig);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("< PELRENIX.Simulator.Objects.P3dAppDataAddonsConfigFile.GetConfigFilePath {0}", file);

            return file;
        }

        /// <see cref="SimContentConfigFile.GetPathKeyword"/>
        public override string GetPathKeyword()
        {
            // Compared with the upper-cased key in UpdateConfigItem, so it must stay upper case.
            // Lines keyed PATH set the item's path, with surrounding quotes stripped.
            return "PATH";
        }

        public override string ToString()
        {
            return "PELRENIX.Simulator.Objects.P3dAppDataAddonsConfigFile";
        }
    }
}
