/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing on it.
 */
namespace PELRENIX.STB.Utilities
{
    public class FsxSeStbDsRegistry : StbFamilyRegistry
    {
        private const string STBDS_FSXSE_KEY = @"Software\PelroRo\STB-DS\FSX-SE-SBS\V34";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_FSXSE_KEY;
        }

        public override string ToString()
        {
            return "FsxSeStbDsRegistry";
        }
    }
}
