using System;
using System.Windows.Forms;
using PELRENIX.STB.Simulator.Names;

using STBSimulatorTraceSwitch = PELRENIX.STB.Simulator.Names.FlightSimulator;
using STBTraceSwitch = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Picks the flag-storage class from the product name and the detected simulator.
    /// </summary>
    public class RegistryFactory
    {        
        public const string StbFingerPrint = @"Client";
        public const string StbDsFingerPrint = @"Data Server";
        
        public static StbFamilyRegistry Vend()
        {
            // Matching is case-sensitive on the suffix, for example "STB Client" or "STB Data
            // Server"; any other name throws.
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

        /// <summary>
        /// STB is the client and STBDS is the data server.
        /// </summary>
        public enum StbFamilyRegType { STB, STBDS };

        /// <summary>
        /// Every pairing of registry type and simulator gets its own key path; adding a simulator
        /// type means adding a case in both inner switches.
        /// </summary>
        public static StbFamilyRegistry Vend(StbFamilyRegType regType)
        {
            STBSimulatorTraceSwitch.SIMULATOR_TYPE theSim = STBSimulatorTraceSwitch.GetSimulator();
            switch (regType)
            {
                case StbFamilyRegType.STB:
                    switch (theSim)
                    {
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.FSX:
                            return new FsxStbRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.FSXSE_SXS:
                            return new FsxSeStbRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3D:
                            return new P3dStbRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV2:
                            return new P3dV2StbRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV3:
                            return new P3dV3StbRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV4:
                            return new P3dV4StbRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV5:
                            return new P3dV5StbRegistry();
                        default:
                            throw new InvalidOperationException(
                                string.Format("Utilities.RegistryFactory: Unable to determine the simulator type ({0})", theSim.ToString()));
                    }
                // Returns from every case or throws, so there is no fallthrough into the next
                // outer case.
                case StbFamilyRegType.STBDS:
                    switch (theSim)
                    {
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.FSX:
                            return new FsxStbDsRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.FSXSE_SXS:
                            return new FsxSeStbDsRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3D:
                            return new P3dStbDsRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV2:
                            return new P3dV2StbDsRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV3:
                            return new P3dV3StbDsRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV4:
                            return new P3dV4StbDsRegistry();
                        case STBSimulatorTraceSwitch.SIMULATOR_TYPE.P3DV5:
                            return new P3dV5StbDsRegistry();
                        default:
                            throw new InvalidOperationException(
                                string.Format("Utilities.RegistryFactory: Unable to determine the simulator type ({0})", theSim.ToString()));
                    }
                default:
                    throw new InvalidOperationException(
                        string.Format("Utilities.RegistryFactory.Vend(regType): Unable to recognise the requested registry type ({0})", regType.ToString()));
            }
        }
    }
}
