using System;
using System.Windows.Forms;

namespace PELRENIX.STB.UnDeployer;

static class Program
{
    /// <summary>
    /// The argument names the application to uninstall: TrafficBoard (the client, also the
    /// default) or StbDataServer.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        var app = args.Length > 0
            ? (Utilities.ApplicationType)Enum.Parse(typeof(Utilities.ApplicationType), args[0], true)
            : Utilities.ApplicationType.TrafficBoard;
        Application.Run(new Form1(app));
    }
}
