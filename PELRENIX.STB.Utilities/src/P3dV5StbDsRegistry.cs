/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing on it.
 */
namespace PELRENIX.STB.Utilities
{
    public class P3dV5StbDsRegistry : StbFamilyRegistry
    {
        private const string STBDS_P3DV5_KEY = @"Software\PelroRo\STB-DS\P3DV5\V50";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_P3DV5_KEY;
        }

        public override string ToString()
        {
            return "P3dV5StbDsRegistry";
        }
    }
}
