/*
 * Confirmation prompt warning that compiling the airport database disconnects and then reconnects
 * the simulator, named at run time, with the user's suppression choice kept in the
 * Compile_SupressInvalidWarning user setting.
 */
using System.Windows.Forms;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Client
{
    public class UserCompileWarning : WarningDialogue
    {
        public UserCompileWarning()
            : base(string.Format("In order to compile the airport database, you will be disconnected from {0} and automatically reconnected.  Do you wish to proceed?", FlightSimulator.GetSimulatorName()))
        { }

        public override bool IsSupressed()
        {
            return Properties.Settings.Default.Compile_SupressInvalidWarning;
        }
        protected override void SaveSettings(bool warningControlState)
        {
            Properties.Settings.Default.Compile_SupressInvalidWarning = warningControlState;
            // Saving right away keeps the choice across restarts.
            Properties.Settings.Default.Save();
        }
    }
}
