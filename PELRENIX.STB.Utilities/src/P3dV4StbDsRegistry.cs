/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing on it.
 */
namespace PELRENIX.STB.Utilities
{
    public class P3dV4StbDsRegistry : StbFamilyRegistry
    {
        private const string STBDS_P3DV4_KEY = @"Software\PelroRo\STB-DS\P3DV4\V40";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_P3DV4_KEY;
        }

        public override string ToString()
        {
            return "P3dV4StbDsRegistry";
        }
    }
}
