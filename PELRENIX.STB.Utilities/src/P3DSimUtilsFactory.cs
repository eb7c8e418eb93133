/*
 * Picks the IP3DSimUtils implementation that matches FlightSimulator.GetSimulator(), with one
 * class for each of the five Prepar3D versions. P3DSimUtilsSingleton calls Vend once and keeps the
 * result. Any other simulator type, FSX included, throws InvalidOperationException instead of
 * returning null.
 */
using System;

using FlightSimulator = PELRENIX.STB.Simulator.Names.FlightSimulator;
using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{    
    public class P3DSimUtilsFactory
    {
        public static IP3DSimUtils Vend()
        {
            FlightSimulator.SIMULATOR_TYPE simVer = FlightSimulator.GetSimulator();

            switch (simVer)
            {
                case FlightSimulator.SIMULATOR_TYPE.P3D:
                    return new P3DV1SimUtils();
                case FlightSimulator.SIMULATOR_TYPE.P3DV2:
                    return new P3DV2SimUtils();
                case FlightSimulator.SIMULATOR_TYPE.P3DV3:
                    return new P3DV3SimUtils();
                case FlightSimulator.SIMULATOR_TYPE.P3DV4:
                    return new P3DV4SimUtils();
                case FlightSimulator.SIMULATOR_TYPE.P3DV5:
                    return new P3DV5SimUtils();
                default:
                    // GetSimulator is called a second time here only to put the rejected value
                    // into the exception message.
                    throw new InvalidOperationException("P3DSimUtilsFactory.Vend(): Unsupported simulator type: " + FlightSimulator.GetSimulator().ToString());
            }
        }
    }
}
