/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing on it.
 */
namespace PELRENIX.STB.Utilities
{
    public class FsxStbDsRegistry : StbFamilyRegistry
    {
        private const string STBDS_FSX_KEY = @"Software\PelroRo\STB-DS\FSX_FSX-SE-SA\V34";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STBDS_FSX_KEY;
        }

        public override string ToString()
        {
            return "FsxStbDsRegistry";
        }
    }
}
