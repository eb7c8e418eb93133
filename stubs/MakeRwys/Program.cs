// Stand-in for the external tool MakeRwys.exe (Make Runways). The real tool reads the simulator's scenery and writes
// runway and parking lists; this stand-in reads and writes nothing and ends with exit code 0, which is all the
// client's run-and-check path (MakeRunwaysManager: start, wait, check the exit code) looks at.
namespace MakeRwys
{
    internal static class Program
    {
        private static int Main()
        {
            System.Console.WriteLine("MakeRwys stand-in: no scenery is read and no files are written.");
            return 0;
        }
    }
}
