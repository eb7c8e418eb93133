/*
 * Maps one hard-coded simulator choice to the titles, names and executable file name used
 * elsewhere in the program. GetSimulator returns P3DV5, and each getter except GetP3dV3SimName
 * switches on that result, so changing that one return value changes all their outputs together.
 * Each getter picks from its own group of private string constants, with one constant per enum
 * member. The default branch supplies the P3DV5 value. All members are static, and no mutable
 * state is kept.
 */
using System;

namespace PELRENIX.STB.Simulator.Names
{
    /// <summary>
    /// Simulator Names
    /// </summary>
    public class FlightSimulator
    {
        /// <summary>
        /// Title strings read only by GetStbTitle, one per enum member.
        /// </summary>
        private const string FSX_STB_TITLE = "Flight Simulator X";

        private const string FSXSE_SXS_STB_TITLE = "Flight Simulator X Steam Edition (Side by Side)";

        private const string P3D_STB_TITLE = "Prepar3D";

        private const string P3DV2_STB_TITLE = "Prepar3D V2";

        private const string P3DV3_STB_TITLE = "Prepar3D V3";

        private const string P3DV4_STB_TITLE = "Prepar3D V4";

        private const string P3DV5_STB_TITLE = "Prepar3D V5";

        /// <summary>
        /// Text read only by GetStbAbout. The FSX entry also names the standalone Steam Edition,
        /// which is why the side-by-side Steam entry gets its own string.
        /// </summary>
        private const string FSX_STB_ABOUT = "Flight Simulator X and Flight Simulator X Steam Edition Standalone";

        private const string FSXSE_SXS_STB_ABOUT = "Flight Simulator X Steam Edition (Side by Side)";

        private const string P3D_STB_ABOUT = "Prepar3D";

        private const string P3DV2_STB_ABOUT = "Prepar3D V2";

        private const string P3DV3_STB_ABOUT = "Prepar3D V3";

        private const string P3DV4_STB_ABOUT = "Prepar3D V4";

        private const string P3DV5_STB_ABOUT = "Prepar3D V5";

        /// <summary>
        /// Plain simulator names read by GetSimulatorName.
        /// </summary>
        private const string FSX_SIM_NAME = "Flight Simulator X";

        private const string FSXSE_SXS_SIM_NAME = "Flight Simulator X - Steam Edition";

        private const string P3D_SIM_NAME = "Prepar3D";

        private const string P3DV2_SIM_NAME = "Prepar3D V2";

        private const string P3DV3_SIM_NAME = "Prepar3D V3";

        private const string P3DV4_SIM_NAME = "Prepar3D V4";

        private const string P3DV5_SIM_NAME = "Prepar3D V5";

        /// <summary>
        /// Abbreviations read by GetShortSimulatorName.
        /// </summary>
        private const string FSX_SIM_SHORT_NAME = "FSX";

        private const string FSXSE_SXS_SIM_SHORT_NAME = "FSX-SE";

        private const string P3D_SIM_SHORT_NAME = "P3D";

        private const string P3DV2_SIM_SHORT_NAME = "P3DV2";

        private const string P3DV3_SIM_SHORT_NAME = "P3DV3";

        private const string P3DV4_SIM_SHORT_NAME = "P3DV4";

        private const string P3DV5_SIM_SHORT_NAME = "P3DV5";

        /// <summary>
        /// Full names with trademark signs. They are read by GetFullSimulatorName and also reused
        /// by GetSimConnectSimulatorName.
        /// </summary>
        private const string FSX_SIM_FULL_NAME = "Microsoft Flight Simulator X";

        private const string FSXSE_SXS_SIM_FULL_NAME = "Microsoft Flight Simulator X - Steam Edition";

        private const string P3D_SIM_FULL_NAME = "Lockheed Martin® Prepar3D®";

        private const string P3DV2_SIM_FULL_NAME = "Lockheed Martin® Prepar3D® v2";

        private const string P3DV3_SIM_FULL_NAME = "Lockheed Martin® Prepar3D® v3";

        private const string P3DV4_SIM_FULL_NAME = "Lockheed Martin® Prepar3D® v4";

        private const string P3DV5_SIM_FULL_NAME = "Lockheed Martin® Prepar3D® v5";

        /// <summary>
        /// Only two executable names exist. GetSimulatorExe maps every enum member onto one of
        /// them.
        /// </summary>
        private const string FSX_EXE = "fsx.exe";

        private const string P3D_EXE = "Prepar3d.exe";

        /// <summary>
        /// Ignores GetSimulator. With P3DV5 selected, GetSimulatorName yields "Prepar3D V5" while
        /// this still yields "Prepar3D V3".
        /// </summary>
        public static String GetP3dV3SimName()
        {
            return P3DV3_SIM_NAME;
        }

        /// <summary>
        /// Every switch below lists the first six members explicitly and leaves P3DV5 to the
        /// default branch. A member added here gets the P3DV5 strings from every getter unless each
        /// switch gains a case for it.
        /// </summary>
        public enum SIMULATOR_TYPE
        {
            FSX,
            FSXSE_SXS,
            P3D,
            P3DV2,
            P3DV3,
            P3DV4,
            P3DV5
        };

        /// <summary>
        /// The single point that decides which simulator all the getters describe.
        /// </summary>
        public static SIMULATOR_TYPE GetSimulator()
        {
            return SIMULATOR_TYPE.P3DV5;
        }

        /// <summary>
        /// With the current selection, this falls to the default branch and returns "Prepar3D V5".
        /// </summary>
        public static string GetStbTitle()
        {
            switch (GetSimulator())
            {
                case SIMULATOR_TYPE.FSX:
                    return FSX_STB_TITLE;
                case SIMULATOR_TYPE.FSXSE_SXS:
                    return FSXSE_SXS_STB_TITLE;
                case SIMULATOR_TYPE.P3D:
                    return P3D_STB_TITLE;
                case SIMULATOR_TYPE.P3DV2:
                    return P3DV2_STB_TITLE;
                case SIMULATOR_TYPE.P3DV3:
                    return P3DV3_STB_TITLE;
                case SIMULATOR_TYPE.P3DV4:
                    return P3DV4_STB_TITLE;
                // Also reached by any integer cast to SIMULATOR_TYPE that matches no listed case.
                default:
                    return P3DV5_STB_TITLE;
            }
        }

        /// <summary>
        /// Same selection pattern as GetStbTitle. For the side-by-side Steam edition, title and
        /// about text are identical strings.
        /// </summary>
        public static string GetStbAbout()
        {
            switch (GetSimulator())
            {
                case SIMULATOR_TYPE.FSX:
                    return FSX_STB_ABOUT;
                case SIMULATOR_TYPE.FSXSE_SXS:
                    return FSXSE_SXS_STB_ABOUT;
                case SIMULATOR_TYPE.P3D:
                    return P3D_STB_ABOUT;
                case SIMULATOR_TYPE.P3DV2:
                    return P3DV2_STB_ABOUT;
                case SIMULATOR_TYPE.P3DV3:
                    return P3DV3_STB_ABOUT;
                case SIMULATOR_TYPE.P3DV4:
                    return P3DV4_STB_ABOUT;
                default:
                    return P3DV5_STB_ABOUT;
            }
        }

        /// <summary>
        /// The result matches the title for every member except FSXSE_SXS, whose name drops the
        /// "(Side by Side)" suffix.
        /// </summary>
        public static string GetSimulatorName()
        {
            switch (GetSimulator())
            {
                case SIMULATOR_TYPE.FSX:
                    return FSX_SIM_NAME;
                case SIMULATOR_TYPE.FSXSE_SXS:
                    return FSXSE_SXS_SIM_NAME;
                case SIMULATOR_TYPE.P3D:
                    return P3D_SIM_NAME;
                case SIMULATOR_TYPE.P3DV2:
                    return P3DV2_SIM_NAME;
                case SIMULATOR_TYPE.P3DV3:
                    return P3DV3_SIM_NAME;
                case SIMULATOR_TYPE.P3DV4:
                    return P3DV4_SIM_NAME;
                default:
                    return P3DV5_SIM_NAME;
            }
        }

        /// <summary>
        /// Returns the trademarked full name for the selected member.
        /// </summary>
        public static string GetFullSimulatorName()
        {
            switch (GetSimulator())
            {
                case SIMULATOR_TYPE.FSX:
                    return FSX_SIM_FULL_NAME;
                case SIMULATOR_TYPE.FSXSE_SXS:
                    return FSXSE_SXS_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3D:
                    return P3D_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3DV2:
                    return P3DV2_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3DV3:
                    return P3DV3_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3DV4:
                    return P3DV4_SIM_FULL_NAME;
                default:
                    return P3DV5_SIM_FULL_NAME;
            }
        }

        /// <summary>
        /// Unlike GetFullSimulatorName, this collapses editions onto base names. FSXSE_SXS yields
        /// the plain FSX full name, and P3D through P3DV4 all yield the unversioned Prepar3D name.
        /// For example, P3DV4 returns "Lockheed Martin® Prepar3D®", and only P3DV5 keeps its
        /// versioned name.
        /// </summary>
        public static string GetSimConnectSimulatorName()
        {
            switch (GetSimulator())
            {
                case SIMULATOR_TYPE.FSX:
                    return FSX_SIM_FULL_NAME;
                case SIMULATOR_TYPE.FSXSE_SXS:
                    return FSX_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3D:
                    return P3D_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3DV2:
                    return P3D_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3DV3:
                    return P3D_SIM_FULL_NAME;
                case SIMULATOR_TYPE.P3DV4:
                    return P3D_SIM_FULL_NAME;
                default:
                    return P3DV5_SIM_FULL_NAME;
            }
        }

        /// <summary>
        /// Returns the abbreviation for the selected member, for example "P3DV5" with the current
        /// selection.
        /// </summary>
        public static string GetShortSimulatorName()
        {
            switch (GetSimulator())
            {
                case SIMULATOR_TYPE.FSX:
                    return FSX_SIM_SHORT_NAME;
                case SIMULATOR_TYPE.FSXSE_SXS:
                    return FSXSE_SXS_SIM_SHORT_NAME;
                case SIMULATOR_TYPE.P3D:
                    return P3D_SIM_SHORT_NAME;
                case SIMULATOR_TYPE.P3DV2:
                    return P3DV2_SIM_SHORT_NAME;
                case SIMULATOR_TYPE.P3DV3:
                    return P3DV3_SIM_SHORT_NAME;
                case SIMULATOR_TYPE.P3DV4:
                    return P3DV4_SIM_SHORT_NAME;
                default:
                    return P3DV5_SIM_SHORT_NAME;
            }
        }

        public static string GetSimulatorExe()
        {
            switch (GetSimulator())
            {
                // FSX falls through to the FSXSE_SXS case, so both editions return "fsx.exe".
                case SIMULATOR_TYPE.FSX:
                case SIMULATOR_TYPE.FSXSE_SXS:
                    return FSX_EXE;
                // Every Prepar3D member, from P3D through P3DV5, lands here and shares one
                // executable name.
                default:
                    return P3D_EXE;
            }
        }
    }
}
