using System;

using STBSimulatorTraceSwitch = PELRENIX.STB.Simulator.Names.FlightSimulator;
using STBTraceSwitch = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{    
    /// <summary>
    /// Maps the detected simulator type to the matching version helper.
    /// </summary>
    public class P3DSimUtilsFactory
    {
        public static IP3DSimUtils Vend()
        {
            // FSX and FSX-SE are valid simulator types elsewhere but have no P3D helper, so they
            // fall through to the exception.
            STBSimulatorTraceSwitch.SIMULATOR_TYPE simVer = STBSimulatorTraceSwitch.GetSimulator();

            switch (simVer)
            {
                case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3D:
                    return new P3DV1SimUtils();
                case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV2:
                    return new P3DV2SimUtils();
                case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV3:
                    return new P3DV3SimUtils();
                case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV4:
                    return new P3DV4SimUtils();
                case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV5:
                    return new P3DV5SimUtils();
                default:
                    // Because this runs inside the singleton's static initializer, a throw here
                    // surfaces as a TypeInitializationException.
                    throw new InvalidOperationException("P3DSimUtilsFactory.Vend(): Unsupported simulator type: " + STBSimulatorTraceSwitch.GetSimulator().ToString());
            }
        }
    }
}
