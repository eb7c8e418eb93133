/*
 * Gives Prepar3D v5 paths. There is no 32-bit key, so that method returns null, and the 64-bit key
 * sits directly under SOFTWARE.
 */
using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    // Prepar3d 5.x
    public class P3DV5SimUtils : IP3DSimUtils
    {
        public string Get32BitInstallPathKey() { return null; }

        public string Get64BitInstallPathKey() { return @"SOFTWARE\Lockheed Martin\Prepar3D v5"; }

        public string GetSimSpecificFileToken() { return "Prepar3D V5"; }

        public string MakeP3dCommand() { return P3dSimulator.MakeP3dCommand(); }
    }
}
