using System;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using static PELRENIX.STB.Simulator.Names.FlightSimulator;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Chooses the scenery library reader for the simulator that is currently selected.
    /// </summary>
    public class SceneryLibConfigFactory
    {
        /// <summary>
        /// Vends an ISceneryLibConfigFile corresponding to the Simulator version that the user has selected in Content Manager
        /// </summary>
        /// <returns></returns>
        public static ISceneryLibConfigFile Vend(CompilationManager.StringEventHandler reportContentError)
        {
            ISceneryLibConfigFile thing = null;
            // Prepar3D v4 and v5 share one file format, so both map to the same reader; any other
            // simulator throws before anything is logged.
            switch (FlightSimulator.GetSimulator())
            {   // For both P3Dv4 & 5 its the same, but call them both out anyway to show that Content Manager supports either.
                case SIMULATOR_TYPE.P3DV4:
                case SIMULATOR_TYPE.P3DV5:
                    thing = new P3dSceneryLibConfigFile(reportContentError);
                    break;
                default:
                    throw new InvalidOperationException("PELRENIX.Simulator.Objects.SceneryLibConfigFactory.Vend: Unrecognised Simulator Type " + FlightSimulator.GetSimulator().ToString());
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithIndent("PELRENIX.Simulator.Objects.SceneryLibConfigFactory.Vend: Returning " + thing.ToString());
            return thing;
        }
    }
}
