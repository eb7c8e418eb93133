/*
 * Holds the single IP3DSimUtils that P3DSimUtilsFactory.Vend creates when this class is first
 * initialised.
 */
namespace PELRENIX.STB.Utilities
{
    public class P3DSimUtilsSingleton
    {
        // The Vended instance
        private static readonly IP3DSimUtils instance = P3DSimUtilsFactory.Vend();

        public static IP3DSimUtils Instance { get { return instance; } }
    }
}
