using System;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Handles the command line of the data server before any window exists. The program takes
    /// no switches of its own; the arguments are traced so a start by the simulator's add-on
    /// descriptor can be told apart from a start by hand.
    /// </summary>
    public static class CommandLine
    {
        public static void HandleArguments(string[] args)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                if (args == null || args.Length == 0)
                    TraceLogEx.Write("CommandLine.HandleArguments: No arguments.");
                else
                    for (int i = 0; i < args.Length; i++)
                        TraceLogEx.Write("CommandLine.HandleArguments: Argument {0}: '{1}'", i, args[i]);
            }
        }
    }
}
