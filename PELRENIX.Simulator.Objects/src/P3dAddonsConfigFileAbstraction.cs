using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Implement the common aspects of the simulator's Add-ons.cfg file
    /// </summary>
    /// <seealso cref="SimContentConfigFile" />
    public abstract class P3dAddonsConfigFileAbstraction : SimContentConfigFile
    {
        /// <summary>
        /// P3D add-ons.cfg files starts sections with [package.path] or [discovery.path].
        /// Return StartOfUsableGroup for all [packages.path] lines. Don't core about
        /// which path (could enforce relative paths!) and return StartofUnusableGroup for
        /// all [discovery.path] as we don't care what comes under them.
        ///
        /// Example file contents including examples of both formats:
        ///     [package.path]
        ///         ACTIVE=TRUE
        ///         TITLE="ASOBO F-86F"
        ///         PATH="ASOBO-F-86-Sabre/Asobo_f-86f/simobjects/airplanes/asobo_f86f"
        ///     [discovery.path]
        ///         ACTIVE=FALSE
        ///         TITLE="voyager-v210"
        ///         PATH="C:\\Users\\Public\\Documents\\Microsoft Flight Simulator Files\\P3D4\\siminnovations-aeroflot-a319-x\\siminnovations-aeroflot-a319-x\\SimObjects\\Airplanes\\voyager-v210"
        /// </summary>
        public override SimContentConfigFile.GroupDelimiterType IsStartOfGroup(string line)
        {
            // Prefix test after upper-casing, so "[Package.0]" and "[package.path]" both match;
            // any other bracketed line counts as an ordinary line.
            var sEx = line.ToUpper();
            // The trailing dot is required; "[PACKAGES]" is not a usable group.
            if (sEx.StartsWith("[PACKAGE."))
                return GroupDelimiterType.StartOfUsableGroup;
            else if (sEx.StartsWith("[DISCOVERY"))
                return GroupDelimiterType.StartofUnusableGroup;
            else
                return GroupDelimiterType.NotAGroupDelimiter;
        }

        public override string ToString()
        {
            return "PELRENIX.Simulator.Objects.P3dAddonsConfigFileAbstraction";
        }
    }
}
