/*
 * Gives Prepar3D v1 registry key paths and the folder-name token. The 64-bit key sits under
 * Wow6432Node, and MakeP3dCommand delegates to P3dSimulator.
 */
using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    // Prepar3d v1.x
    public class P3DV1SimUtils : IP3DSimUtils
    {        
        public string Get32BitInstallPathKey() { return @"SOFTWARE\LockheedMartin\Prepar3D"; }

        public string Get64BitInstallPathKey() { return @"SOFTWARE\Wow6432Node\LockheedMartin\Prepar3D"; }

        public string GetSimSpecificFileToken() { return "Prepar3D"; }

        public string MakeP3dCommand() { return P3dSimulator.MakeP3dCommand(); }
    }
}
