/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing.
 */
namespace PELRENIX.STB.Utilities
{
    public class P3dStbDsRegistry : StbFamilyRegistry
    {
        private const string STBDS_P3D_KEY = @"Software\PelroRo\STB-DS\P3D\V32";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_P3D_KEY;
        }

        public override string ToString()
        {
            return "P3dStbDsRegistry";
        }
    }
}
