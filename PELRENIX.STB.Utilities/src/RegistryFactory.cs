/*
 * Chooses the StbFamilyRegistry subclass for the running application and simulator. The
 * parameterless Vend looks at the end of Application.ProductName to choose between the two
 * registry types, then hands over to Vend(regType). That overload pairs the type with
 * FlightSimulator.GetSimulator() to pick one of seven classes. Every path either returns a new
 * instance or throws InvalidOperationException, so callers never receive null.
 */
using System;
using System.Windows.Forms;
using PELRENIX.STB.Simulator.Names;

using FlightSimulator = PELRENIX.STB.Simulator.Names.FlightSimulator;
using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    public class RegistryFactory
    {        
        /// <summary>
        /// These are the suffixes matched against Application.ProductName. A name ending in Client
        /// selects STB, and one ending in Data Server selects STBDS.
        /// </summary>
        public const string StbFingerPrint = @"Client";
        public const string StbDsFingerPrint = @"Data Server";
        
        public static StbFamilyRegistry Vend()
        {
            // EndsWith is case-sensitive, so a product name with different casing falls through to
            // the exception below.
            if (Application.ProductName.EndsWith(StbFingerPrint))
            {
                return Vend(StbFamilyRegType.STB);
            }
            else if (Application.ProductName.EndsWith(StbDsFingerPrint))
            {
                return Vend(StbFamilyRegType.STBDS);
            }
            else
            {
                throw new InvalidOperationException(string.Format("Utilities.RegistryFactory.Vend(): Application name ({0}) not recognised.", Application.ProductName));
            }
        }

        public enum StbFamilyRegType { STB, STBDS };

        /// <summary>
        /// The outer switch is on the registry type and the inner one is on the simulator. Both
        /// inner switches list the same seven simulator values, and any other value throws.
        /// </summary>
        public static StbFamilyRegistry Vend(StbFamilyRegType regType)
        {
            FlightSimulator.SIMULATOR_TYPE theSim = FlightSimulator.GetSimulator();
            switch (regType)
            {
                case StbFamilyRegType.STB:
                    switch (theSim)
                    {
                        case FlightSimulator.SIMULATOR_TYPE.FSX:
                            return new FsxStbRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.FSXSE_SXS:
                            return new FsxSeStbRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3D:
                            return new P3dStbRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV2:
                            return new P3dV2StbRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV3:
                            return new P3dV3StbRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV4:
                            return new P3dV4StbRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV5:
                            return new P3dV5StbRegistry();
                        default:
                            // The exception carries the simulator value so that an unsupported
                            // type can be identified from it.
                            throw new InvalidOperationException(
                                string.Format("Utilities.RegistryFactory: Unable to determine the simulator type ({0})", theSim.ToString()));
                    }
                case StbFamilyRegType.STBDS:
                    switch (theSim)
                    {
                        case FlightSimulator.SIMULATOR_TYPE.FSX:
                            return new FsxStbDsRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.FSXSE_SXS:
                            return new FsxSeStbDsRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3D:
                            return new P3dStbDsRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV2:
                            return new P3dV2StbDsRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV3:
                            return new P3dV3StbDsRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV4:
                            return new P3dV4StbDsRegistry();
                        case FlightSimulator.SIMULATOR_TYPE.P3DV5:
                            return new P3dV5StbDsRegistry();
                        default:
                            throw new InvalidOperationException(
                                string.Format("Utilities.RegistryFactory: Unable to determine the simulator type ({0})", theSim.ToString()));
                    }
                // This branch is reachable only with an integer cast to StbFamilyRegType that lies
                // outside its two members.
                default:
                    throw new InvalidOperationException(
                        string.Format("Utilities.RegistryFactory.Vend(regType): Unable to recognise the requested registry type ({0})", regType.ToString()));
            }
        }
    }
}
