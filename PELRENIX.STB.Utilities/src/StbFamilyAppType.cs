using System.Windows.Forms;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Tells which STB family program is running, from its product name, as RegistryFactory.Vend()
    /// does.
    /// </summary>
    public class StbFamilyAppType
    {
        public static ApplicationType GetAppTypeFromRunTime()
        {
            string product = Application.ProductName;
            if (product == null)
                return ApplicationType.IsUnknown;
            if (product.EndsWith(RegistryFactory.StbFingerPrint))
                return ApplicationType.TrafficBoard;
            if (product.EndsWith(RegistryFactory.StbDsFingerPrint))
                return ApplicationType.StbDataServer;
            return ApplicationType.IsUnknown;
        }
    }
}
