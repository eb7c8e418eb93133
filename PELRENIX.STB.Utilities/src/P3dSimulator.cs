/*
 * Builds the simulator executable path from the install path reported by FileHelper.Instance.
 * Every Prepar3D utility class delegates MakeP3dCommand here.
 */
using System.Windows.Forms;

using FlightSimulator = PELRENIX.STB.Simulator.Names.FlightSimulator;
using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    public class P3dSimulator
    {
        public static string MakeP3dCommand()
        {
            FileHelper fileHelper = FileHelper.Instance;
            string simPath = fileHelper.GetSimInstallPath();

            if (simPath == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("P3dSimulatorUtilities.MakeP3dCommand: Cannot find simulator install path.");
                return null;
            }

            // This is plain concatenation with no separator added, so the install path and the exe
            // name must join correctly as they are.
            string simPathExe = simPath + FlightSimulator.GetSimulatorExe();

            return simPathExe;
        }
    }
}
