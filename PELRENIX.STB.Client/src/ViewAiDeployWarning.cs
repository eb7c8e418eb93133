/*
 * A warning dialogue whose suppression state is the ViewAiDeploy_Warning setting: IsSupressed
 * reads it, and SaveSettings stores the control's state and persists it at once.
 */
using PELRENIX.STB.Client.Properties;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    public class ViewAiDeployWarning : WarningDialogue
    {
        public ViewAiDeployWarning(string reason) : base(reason)
        {
        }

        public override bool IsSupressed()
        {
            return Settings.Default.ViewAiDeploy_Warning;
        }

        protected override void SaveSettings(bool warningControlState)
        {
            Settings.Default.ViewAiDeploy_Warning = warningControlState;
            Settings.Default.Save();
        }
    }
}
