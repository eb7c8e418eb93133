using System;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using PELRENIX.STB.SimConnectWrapper;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Starts the client: the board for the simulator the build targets.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The trace file is started afresh on each run; the level comes from the exe.config.
            TraceLogEx.Initialise(FileHelper.GetMyDocumentsStbPath("STBClient.Trace.txt", true), true);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SimConnectWrapper_P3D_V5());
        }
    }
}
