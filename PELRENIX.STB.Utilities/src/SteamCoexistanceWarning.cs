using System.Windows.Forms;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Notifier on STB detectng that MS-FSX and FSX-SE are both available and therefore hitting issues due
    /// to a conflict (FSX-SE has no flightplan folder).
    /// 
    /// @Class: SteamCoexistanceWarning
    /// </summary>
    public class SteamCoexistanceWarning : WarningDialogue
    {
        /// <summary>
        /// Shown by WarningDialogue when the two editions are installed side by side.
        /// </summary>
        private const string MSG = "STB has detected both regular Microsoft FSX (MS-FSX) and FSX Steam Edition (FSX-SE) on this computer (side by side).  This version of STB is designed for MS-FSX or FSX-SE install standalone; it will not work correctly if you try to use it with FSX-SE when installed on the same PC as MS-FSX.\n\n" +
                                    "If you require a version of STB designed to work with FSX-SE when installed side by side with MS-FSX, please contact us for further assistance at www.simsupport.example";

        public SteamCoexistanceWarning()
            : base(MSG)
        {
        }

        public override bool IsSupressed()
        {
            // True means the user has chosen not to see this warning again.
            return Properties.Settings.Default.SteamCoExistanceWarning;
        }

        protected override void SaveSettings(bool warningControlState)
        {
            // Saved right away so the choice persists even if the application exits early.
            Properties.Settings.Default.SteamCoExistanceWarning = warningControlState;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Helper that encapsulates registery checking and dialogue construction.
        /// </summary>
        /// <param name="owner"></param>
        public static void CheckAndNotify(IWin32Window owner)
        {
            // Checks the registry first, so no dialogue object is built when there is no conflict.
            bool coexist = StbFamilyRegistry.DoesFsxSeCoexist();
            if (coexist)
            {
                var steamCoexistanceWarning = new SteamCoexistanceWarning();
                if (!steamCoexistanceWarning.IsSupressed())
                    steamCoexistanceWarning.ShowDialog(owner);
            }
        }
    }
}
