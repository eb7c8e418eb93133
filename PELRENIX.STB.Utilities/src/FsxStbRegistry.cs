/*
 * Supplies the registry subkey constant below to StbFamilyRegistry, which builds every read and
 * write for this application and simulator pairing.
 */
namespace PELRENIX.STB.Utilities
{
    public class FsxStbRegistry : StbFamilyRegistry
    {
        private const string STB_FSX_KEY = @"Software\PelroRo\STB\FSX_FSX-SE-SA\V34";

        protected override string GetSimAndAppSpecificSubKey()
        {
            return STB_FSX_KEY;
        }

        public override string ToString()
        {
            return "FsxStbRegistry";
        }
    }
}
