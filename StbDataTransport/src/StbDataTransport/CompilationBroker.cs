/*
 * Keeps one process-wide CompilationBroker, created when the class initializes, whose public
 * compilationManager field stays null until a caller assigns it.
 */
namespace StbDataTransport
{
    public sealed class CompilationBroker
    {
        private static readonly CompilationBroker instance = new CompilationBroker();
        private CompilationBroker() { }

        public static CompilationBroker Instance
        {
            get { return instance; }
        }
        public PELRENIX.Simulator.Objects.CompilationManager compilationManager = null;
    }
} //namespace StbDataTransport
