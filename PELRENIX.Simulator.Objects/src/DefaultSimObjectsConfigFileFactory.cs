using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;
using System;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// This factory returns the proper instance of IDefaultSimObjectsConfigFile for the 
    /// simulator that is running.
    /// </summary>
    public class DefaultSimObjectsConfigFileFactory
    {
        /// <summary>
        /// Vend a reference to the simulator-specific IDefaultSimObjectsConfigFile interface.
        /// </summary>
        public static IDefaultSimObjectsConfigFile Vend()
        {
            IDefaultSimObjectsConfigFile instance = null;

            switch (FlightSimulator.GetSimulator())
            {
                // Both P3D versions share the simobjects.cfg reader.
                case FlightSimulator.SIMULATOR_TYPE.P3DV4:
                case FlightSimulator.SIMULATOR_TYPE.P3DV5:
                    instance = new P3dDefaultSimObjectsConfigFile();
                    break;
            }

            // Throws rather than return null for an unsupported simulator.
            if (instance == null)
                throw new InvalidOperationException("PELRENIX.Simulator.Objects.DefaultSimObjectsConfigFileFactory.Vend: Unrecognised Simulator Type " +
                                                    FlightSimulator.GetSimulator().ToString());

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithIndent("PELRENIX.Simulator.Objects.DefaultSimObjectsConfigFileFactory.Vend: Returning " + instance.ToString());

            return instance;
        }
    }  // end of DefaultSimObjectsConfigFileFactory class
}  // End of PELRENIX.Simulator.Objects namespace
