/*
 * Chooses the add-ons database implementation for the running simulator. Vend asks FlightSimulator
 * for the current type on every call and returns a new P3DAddonsDatabase for P3D v3, v4 or v5; any
 * other type raises InvalidOperationException.
 */
using System;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.Simulator.Objects
{
    public class AddonsDatabaseFactory
    {
        public static IAddOnsDatabase Vend()
        { 
            switch(FlightSimulator.GetSimulator())
            { 
                case FlightSimulator.SIMULATOR_TYPE.P3DV3 :
                case FlightSimulator.SIMULATOR_TYPE.P3DV4 :
                case FlightSimulator.SIMULATOR_TYPE.P3DV5 :

                    return new P3DAddonsDatabase();
                
                default :

                    throw new InvalidOperationException(string.Format("PELRENIX.Simulator.Objects.AddonsDatabaseFactory.Vend: Simulator type {0} is not supported.", FlightSimulator.GetSimulator()));
            }
        }
    }
}
