using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Deployer
{
    /// <summary>
    /// Helper class providing common methods required for handling deployments from UI elements on a form.
    /// </summary>
    public class UiDeployHelper
    {
        /// <summary>
        /// Each message constant carries one {0} placeholder, which ToggleDeployment fills with the
        /// deployer's error text.
        /// </summary>
        public const string SIMCONTENT_DEPLOY_FAIL_INTRO = @"The Common SimContent Configuration (WeltaTor Invisible Aircraft & STB Simulator Plugin) cannot be installed for the following reason:

{0}";

        public const string VIEW_AI_DEPLOY_FAIL_INTRO = @"The View AI Camera Configuration cannot be installed for the following reason:

{0}";

        public const string ENHANCED_VIEW_AI_DEPLOY_FAIL_INTRO = @"The Enhanced View AI Camera Configuration cannot be installed for the following reason:

{0}";


        public const string SIMCONTENT_REMOVE_FAIL_INTRO = @"The Common SimContent Configuration (WeltaTor Invisible Aircraft & STB Simulator Plugin) cannot be removed for the following reason:

{0}";

        public const string VIEW_AI_REMOVE_FAIL_INTRO = @"The View AI Camera Configuration cannot be removed for the following reason:

{0}";

        public const string ENHANCED_VIEW_AI_REMOVE_FAIL_INTRO = @"The Enhanced View AI Camera Configuration cannot be removed for the following reason:

{0}";


        /// <summary>
        /// Handle deployment/removal toggle, including appropriate dialogue over the specified parent form.
        /// If the deployment failed, the reason will be displayed in a message box.
        /// </summary>
        /// <param name="deployer">The deployer object.</param>
        /// <param name="deployFailIntroMsg">The message to display in the deployment failure box (operation specific).</param>
        /// <param name="parent">The parent form on which dialogs will be associated.</param>
        /// <returns>True if the status has changed (deployed/removed), false otherwise.</returns>
        public static bool ToggleDeployment(IDeployableObjects deployer, string deployFailIntroMsg, IWin32Window parent)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> PELRENIX.STB.Deployer.UiDeployHelper.ToggleDeployment() deployer:{0}", deployer);
           
            if (deployer.IsDeployed())
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UiDeployHelper.ToggleDeployment() Removing...");

                // The confirmation is only asked when the deployer reports side effects; otherwise
                // removal goes ahead without a prompt.
                if (deployer.RemovalMayAffectOthers())
                {
                    DialogResult result = MessageBox.Show(parent, "Removing this feature may affect other add-ons.  Are you sure you wish to continue?", "STB Feature Removal", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.No)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UiDeployHelper.ToggleDeployment() User declined to continue removal.");
                        return false;
                    }

                }
                // Exceptions from Remove aren't caught here. A deployer that throws, such as the
                // MakeRunways one, propagates to the UI caller.
                deployer.Remove();
                return true;
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UiDeployHelper.ToggleDeployment() Deploying...");

                string errorMsg = null;

                if (!deployer.Deploy(ref errorMsg))
                {
                    // errorMsg may still be null if the deployer failed without setting it.
                    // string.Format then substitutes an empty string.
                    string msg = string.Format(deployFailIntroMsg, errorMsg);
                    Language.Dialogue(msg,Language.MsgSeverity.Error, parent);
                    
                }
                else
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UiDeployHelper.ToggleDeployment() Deployment complete, returning true");
                    return true;
                }
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UiDeployHelper.ToggleDeployment() Returning false");
                return false;
            }
        }

        /// <summary>
        /// Code common to the set of interchangeable UI-like controls representing an object in need of deployment
        /// </summary>
        public static void SetDeploymentWidgetsState(IDeployableObjects deployer, ref string deployableMsg, ref string removableMsg, Label stateLabel, Label actionLabel, Button actionButton, PictureBox undeployableIcon, PictureBox unremovableIcon)
        {
            // Reset so a message from an earlier call isn't shown when the object is now
            // deployable. removableMsg is not reset and keeps its old value unless isRemovable
            // sets it.
            deployableMsg = null;


            // Handle situation where the pre-reqs for deployment aren't met
            if (!deployer.IsDeployable(ref deployableMsg))
            {
                stateLabel.Text = "Unavailable";
                stateLabel.ForeColor = System.Drawing.Color.Red;
                actionLabel.Visible = false;
                actionButton.Visible = false;
                undeployableIcon.Visible = true;
                return;
            }

            // Make sure the widgets are visible - important here only for where undeployable and redeployment is possible
            actionLabel.Visible = true;
            actionButton.Visible = true;
            undeployableIcon.Visible = false;

            // Available for deployment...
            if (deployer.IsDeployed())
            {

                // Disable removal if object is not removable
                if (!deployer.isRemovable(ref removableMsg))
                {
                    // Nothing here re-enables the button or hides the icon, so once disabled it
                    // stays that way on later calls, even after the object becomes removable or is
                    // no longer deployed.
                    actionButton.Enabled = false;
                    unremovableIcon.Visible = true;
                }
                actionButton.Text = "Uninstall";
                stateLabel.Text = Language.GetNLSText(Language.STRING_KEYS.INSTALLED);
                stateLabel.ForeColor = Color.DarkGreen;
            }
            else
            {
                actionButton.Text = "Install";
                stateLabel.Text = Language.GetNLSText(Language.STRING_KEYS.UNINSTALLED);
                stateLabel.ForeColor = Color.Red;
            }
        }
    }
}
