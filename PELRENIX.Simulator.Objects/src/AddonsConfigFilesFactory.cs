using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;
using System;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// This factory returns the proper instance of IAddonsConfigFiles for the 
    /// simulator that is running.
    /// </summary>
    public class AddonsConfigFilesFactory
    {
        /// <summary>
        /// Vend a reference to the simulator-specific IAddonsConfigFiles interface.
        /// </summary>
        public static IAddonsConfigFiles Vend()
        {
            // Stays null for any simulator type not listed, which leads to the throw below.
            IAddonsConfigFiles instance = null;

            // Only P3D4 and P3D5 are supported; both share the same add-ons.cfg format.
            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULATOR_TYPE.P3DV4:
                case FlightSimulator.SIMULATOR_TYPE.P3DV5:
                    instance = new P3dAddonsConfigFiles();
                    break;
            }

            // Throws so the caller never gets a null reader for an unsupported simulator.
            if (instance == null)
                throw new InvalidOperationException("PELRENIX.Simulator.Objects.AddonsConfigFilesFactory.Vend: Unrecognised Simulator Type " +
                                                    FlightSimulator.GetSimulator().ToString());

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("PELRENIX.Simulator.Objects.AddonsConfigFilesFactory.Vend: Returning " + instance.ToString());

            return instance;
        }
    }  // end of AddonsConfigFilesFactory class
}  // End of PELRENIX.Simulator.Objects namespace
