/*
 * Gives Prepar3D v3 registry key paths and the folder-name token. The 64-bit key sits under
 * Wow6432Node, and MakeP3dCommand delegates to P3dSimulator.
 */
using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    // Prepar3d 3.x
    public class P3DV3SimUtils : IP3DSimUtils
    {        
        public string Get32BitInstallPathKey() { return @"SOFTWARE\Lockheed Martin\Prepar3D v3"; }

        public string Get64BitInstallPathKey() { return @"SOFTWARE\Wow6432Node\Lockheed Martin\Prepar3D v3"; }

        public string GetSimSpecificFileToken() { return "Prepar3D V3"; }

        public string MakeP3dCommand() { return P3dSimulator.MakeP3dCommand(); }
    }
}
