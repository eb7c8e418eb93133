/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing.
 */
namespace PELRENIX.STB.Utilities
{
    public class FsxSeStbRegistry : StbFamilyRegistry
    {
        private const string STB_FSXSE_KEY = @"Software\PelroRo\STB\FSX-SE-SBS\V34";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_FSXSE_KEY;
        }

        public override string ToString()
        {
            return "FsxSeStbRegistry";
        }
    }
}
