using System;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Implement basic operations of the simulator's simobject.cfg file
    /// </summary>
    /// <seealso cref="SimContentConfigFile" />
    public class P3dDefaultSimObjectsConfigFile : SimContentConfigFile, IDefaultSimObjectsConfigFile
    {
        /// <summary>
        /// P3D default simobjects.cfg files starts groups of important information for us to
        /// process.  Look for those lines and skip/declare StartOfGroup or NotStartOfGroup.
        /// 
        /// Example file contents:
        ///    [VERSION]
        ///    DATA = 4
        ///
        ///  [ENTRY.0]
        ///  PATH=../SimObjects/airplanes/c310
        /// </summary>        
        public override SimContentConfigFile.GroupDelimiterType IsStartOfGroup(string line)
        {
            // Only "[ENTRY." sections count; every other header, [VERSION] included, is read as an
            // ordinary line and skipped while no entry is open.
            var lineEx = line.ToUpper();
            if (lineEx.StartsWith("[ENTRY."))
                return GroupDelimiterType.StartOfUsableGroup;
            else
                return GroupDelimiterType.NotAGroupDelimiter;
        }

        /// <summary>
        /// Use the file helpers' simobjects.cfg and addons.cfg file path helper methods
        /// to insulate the caller from disk details - would be a waste of time to port 
        /// selection logic if we ever want to simply up and move the file set.
        /// </summary>
        /// <see cref="SimContentConfigFile.GetConfigFilePath()"/>
        public override string GetConfigFilePath()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3dDefaultSimObjectsConfigFile.GetConfigFilePath");

            FileHelper fileHelper = FileHelper.Instance;
            // The cast throws InvalidCastException unless FileHelper.Instance is a P3dFileHelper.
            P3dFileHelper helper = (P3dFileHelper)fileHelper;
            string file = helper.GetSimObjectsCfgPath();

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("< PELRENIX.Simulator.Objects.P3dDefaultSimObjectsConfigFile.GetConfigFilePath {0}", file);

            return file;
        }

        /// <see cref="SimContentConfigFile.GetPathKeyword"/>
        public override string GetPathKeyword()
        {
            // Compared with an upper-cased key, so it must stay upper case.
            return "PATH";            
        }

        public override string ToString()
        {
            return "PELRENIX.Simulator.Objects.P3dDefaultSimObjectsConfigFile";
        }
    } // P3dDefaultSimObjectsConfigFile Class End
} // PELRENIX.Simulator.Objects namespace End
