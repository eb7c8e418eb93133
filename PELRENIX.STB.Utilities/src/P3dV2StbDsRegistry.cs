/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing on it.
 */
namespace PELRENIX.STB.Utilities
{
    public class P3dV2StbDsRegistry : StbFamilyRegistry
    {
        private const string STBDS_P3DV2_KEY = @"Software\PelroRo\STB-DS\P3DV2\V33";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_P3DV2_KEY;
        }

        public override string ToString()
        {
            return "P3dV2StbDsRegistry";
        }
    }
}
