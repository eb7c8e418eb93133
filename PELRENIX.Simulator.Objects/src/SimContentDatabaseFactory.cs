using System;
using PELRENIX.STB.Simulator.Names;
using static PELRENIX.STB.Simulator.Names.FlightSimulator;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Chooses the content database type for the simulator that is currently selected.
    /// </summary>
    public class SimContentDatabaseFactory
    {
        /// <summary>
        /// Vends an ISimContentDatabase corresponding to the Simulator version that the user has selected in Content Manager
        /// </summary>
        /// <returns></returns>
        public static ISimContentDatabase Vend(CompilationManager.StringEventHandler reportContentError)
        {
            // Prepar3D v4 and v5 share one database type; any other simulator throws.
            switch (FlightSimulator.GetSimulator())
            {   // For both P3Dv4 & 5 its the same, but call them both out anyway to show that Content Manager supports either.
                case SIMULATOR_TYPE.P3DV4:
                case SIMULATOR_TYPE.P3DV5:
                    return new P3DSimContentDatabase(reportContentError);
                default:
                    throw new InvalidOperationException(String.Format("PELRENIX.Simulator.Objects.SimContentDatabaseFactory.Vend: Simulator type {0} is not supported.", FlightSimulator.GetSimulator()));
            }
        }
    }
}
