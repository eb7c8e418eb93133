using System;
using System.Windows.Forms;
using PELRENIX.STB.SimConnectWrapper;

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
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SimConnectWrapper_P3D_V5());
        }
    }
}
