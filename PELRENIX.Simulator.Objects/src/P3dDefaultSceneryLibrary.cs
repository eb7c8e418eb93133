/*
 * Reads the P3D scenery library config through the inherited SimContentConfigFile members. It
 * supplies the group marker, the path keyword and the file path, and sends content errors to the
 * trace.
 */
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    public class P3dDefaultSceneryLibrary : SimContentConfigFile, IDefaultSceneryLibrary
    {
        public override GroupDelimiterType IsStartOfGroup( string line )
        {
            // Only lines beginning with "[AREA." open a group, so "[AREA.005]" starts a usable
            // group, while a header such as "[General]" returns NotAGroupDelimiter.
            if ( line.StartsWith( "[AREA." ) ) return GroupDelimiterType.StartOfUsableGroup;

            return GroupDelimiterType.NotAGroupDelimiter;
        }

        /// <summary>
        /// Reads the library's areas; content errors go to the trace, as this reader has no
        /// compilation window to report them to.
        /// </summary>
        public void Read( System.Collections.Generic.List<SimContentConfigItem> configItems, bool includeDisabledItems )
        {
            // Passes the inherited three-argument Read a callback that writes each message to the
            // trace with this prefix.
            Read( configItems, includeDisabledItems, msg => TraceLogEx.Write( "P3dDefaultSceneryLibrary.Read: {0}", msg ) );
        }

        public override string GetPathKeyword() { return "LOCAL"; }

        public override string GetConfigFilePath()
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.WriteWithThreadId( "> PELRENIX.Simulator.Objects.P3dDefaultSceneryLibrary.GetConfigFilePath" );

            // Assumes the shared FileHelper instance is a P3dFileHelper; any other runtime type
            // makes this cast throw InvalidCastException.
            var fileHelper = ( P3dFileHelper )FileHelper.Instance;

            var path = fileHelper.GetSceneryLibraryConfigFilePath();

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.WriteWithThreadId( "< PELRENIX.Simulator.Objects.P3dDefaultSceneryLibrary.GetConfigFilePath {0}", path );

            return path;
        }

        public override string ToString() { return "PELRENIX.Simulator.Objects.P3dDefaultSceneryLibrary"; }
    }
}
