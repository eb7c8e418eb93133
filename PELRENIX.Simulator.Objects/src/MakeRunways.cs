using System.Diagnostics;

namespace PELRENIX.STB.Objects
{
    /// <summary>
    /// The MakeRunways utility as seen by the airport compiler: its output (runways.xml, g5.csv,
    /// r5.csv) must not be read while it is still being written.
    /// </summary>
    public static class MakeRunways
    {
        /// <summary>
        /// Test to see whether MakeRunways is executing.
        /// </summary>
        public static bool IsExecuting()
        {
            // Matched by process name without the ".exe" extension, as the deployer does.
            Process[] processList = Process.GetProcessesByName("MakeRwys");
            return processList.Length != 0;
        }
    }
}
