using System;
using PELRENIX.STB.Messages;
using PELRENIX.Simulator.Objects.Properties;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Warning given by airport properties, when the SHIFT key is pressed to allow the creation of missing runways.
    /// </summary>
    public class MakeRunwaysWarning : WarningDialogue
    {
        #region ---------------------INTERFACE ---------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        public MakeRunwaysWarning()
            : base(Language.GetNLSText(Language.STRING_KEYS.MakeRunwaysWarning))
        {
        }
        #endregion --------------------INTERFACE ---------------------

        #region ---------------------IMPLEMENTATION ---------------------
        /// <summary>
        /// Used by base class to stop this warning getting displayed unnecessarily.  During this handling the parent window should be disabled.
        /// </summary>
        /// <returns>true if the warning dialogue should not be displayed.</returns>
        public override bool IsSupressed()
        {
            // Defaults to not suppressed, so the warning still shows if the setting cannot be
            // read.
            bool supressed = false;
            try
            {
                supressed = Settings.Default.MakeRunways_SupressWarning;
            }catch (NullReferenceException e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("MakeRunwaysWarning: Exception received from loading windows properties: {0}", e);
            }

            return supressed;
        }

        /// <summary>
        /// Used by base class to save state between sessions.
        /// </summary>
        /// <param name="warningControlState"></param>
        protected override void SaveSettings(bool warningControlState)
        {
            // Saved at once so the user's choice survives into later sessions.
            Settings.Default.MakeRunways_SupressWarning = warningControlState;
            Settings.Default.Save();
        }
        #endregion --------------------IMPLEMENTATION ---------------------
    }
}
