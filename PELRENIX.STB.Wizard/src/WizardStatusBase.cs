/*
 * Base wizard form that deploys the STB pieces and shows progress for each one: the UT2
 * configuration, the common simulator content, the View AI camera and the airport database. Every
 * step reports through _deployment.SetState on an icon and label pair, moving from InProgress to
 * Complete or Failed, and calls Refresh so the row repaints before slow work starts. The airport
 * database runs as a callback chain: MakeRunways, then HandleMakeRunwaysEnded, then
 * CompileAirportDatabase, then HandleAirportCompilationEnded. The wizard buttons are disabled at
 * the start of the chain and re-enabled wherever it stops. Subclasses must override the four
 * virtual methods, because the base versions throw.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Text;

using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Wizard
{
    public class WizardStatusBase : WizardBase
    {
        #region Attributes
        /// <summary>
        /// Created once in the constructor and shared by DeployUt2 and PresentClosingMsg.
        /// PresentClosingMsg uses it to decide whether to include the UT2 note.
        /// </summary>
        protected Ut2Deployer _ut2Deployer;
        /// <summary>
        /// Updates a status icon and label pair to a deployment state. It is used for every row
        /// this class reports on.
        /// </summary>
        protected Deployment _deployment;
        /// <summary>
        /// This class only reads these controls, passing them to _deployment.SetState for the
        /// airport database row.
        /// </summary>
        protected PictureBox _airportDatabaseStateIcon;
        protected Label _airportDatabaseStateLabel;

        /// <summary>
        /// Cleared whenever an airport database step fails. It is read through
        /// isDeployedSuccessfully.
        /// </summary>
        protected bool _isDeployedSuccessfully = false;

        // Components deployed by the wizard.
        protected PictureBox _ut2StateIcon;
        protected Label _ut2StateLabel;
        protected PictureBox _commonSimContentStateIcon;
        protected Label _commonSimContentStateLabel;

        protected PictureBox _viewAiStateIcon;
        protected Label _viewAiStateLabel;
        #endregion

        #region Parameter Getters
        public bool isDeployedSuccessfully
        {
            get
            {
                return _isDeployedSuccessfully;
            }
        }
        #endregion

        #region Virtual Methods
        /// <summary>
        /// Called with false when the database chain starts and with true wherever it ends, so the
        /// user cannot navigate while the work runs. The base version throws.
        /// </summary>
        protected virtual void SetButtonState(bool enabled)
        {
            throw new InvalidOperationException("WizardStatusBase.SetButtonState() Virtual method is not overridden in subclass.");
        }
        /// <summary>
        /// Has no caller in this class, and the base version throws unless it is overridden.
        /// </summary>
        protected virtual void ConfigureProxies()
        {
            throw new InvalidOperationException("WizardStatusBase.ConfigureProxies() Virtual method is not overridden in subclass.");
        }

        /// <summary>
        /// Called after a successful Deploy of the simulator content or the View AI camera. It is
        /// not called when the camera was already deployed.
        /// </summary>
        protected virtual void NotifyUserToRestartSim()
        {
            throw new InvalidOperationException("WizardStatusBase.NotifyUserToRestartSim() Virtual method is not overridden in subclass.");
        }

        /// <summary>
        /// Supplies the yes/no question DeployUt2 shows when the host already configured for UT2
        /// differs from the requested one. Answering Yes overwrites the existing host.
        /// </summary>
        protected virtual string GetUt2StbNameConflictMsg(string incumbantStbPc, string updatedStbPc)
        {
            throw new InvalidOperationException("WizardStatusBase.GetUt2StbNameConflictMsg() Virtual method is not overridden in subclass.");
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Configures the wizard with the deployers it uses.
        /// </summary>
        public WizardStatusBase()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatusBase.ctor()");

            // Both helpers are created here so that every deployment method works on the same
            // instances.
            _ut2Deployer = new Ut2Deployer(true);
            _deployment = new Deployment();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatusBase.ctor()");
        }

        /// <summary>
        /// Compiles the Airport Database by running MakeRwys, followed by an airport compile.
        /// </summary>
        /// <returns></returns>
        protected bool MakeRunways()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatusBase.MakeRunways");

            // The row is set to InProgress and repainted before the buttons are disabled and the
            // manager runs.
            _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.InProgress);
            Refresh();
            SetButtonState(false);

            MakeRunwaysManager manager = new MakeRunwaysManager();

            // Have the Make Runways Manager call us back.
            bool retVal = manager.Run(this, null, new MakeRunwaysManager.StringEventHandler(HandleMakeRunwaysEnded));

            // A launch failure is sent through the same handler with a non-"OK" message. That way
            // the Failed state, the error dialog and re-enabling the buttons all happen in one
            // place.
            if (!retVal)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "WizardStatusBase.MakeRunways: Failed to launch MakeRwys.");

                // Just as if we got a failure to judge by
                HandleMakeRunwaysEnded("Failed to launch MakeRwys.exe");

                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatusBase.MakeRunways");

            return retVal;
        }

        /// <summary>
        /// Called when MakeRwys has ended.  On success the airport database is compiled
        /// with the CompilationManager class.
        /// </summary>
        /// <param name="msg"></param>
        protected void HandleMakeRunwaysEnded(string msg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatusBase.HandleMakeRunwaysEnded() msg: {0}", msg);

            // Only the exact string "OK" counts as success. Any other message, including null,
            // takes the failure branch.
            if (msg == "OK")
            {
                // If make rwys was ok, then follow up with an airport compile.
                if (!CompileAirportDatabase())
                    _isDeployedSuccessfully = false;
            }
            else
            {
                _deployment.SetState(
                    _airportDatabaseStateIcon,
                    _airportDatabaseStateLabel,
                    Deployment.State.Failed);

                // These three parts are the error heading, the message and a fixed detail text.
                // They are combined through the Pair text key.
                string[] elements = {
                    Language.GetNLSText(Language.STRING_KEYS.Error),
                    msg,
                    "no further information available."
                };

                string finalMsg = Language.GetNLSText(Language.STRING_KEYS.Pair, elements);
                Language.Dialogue(
                    finalMsg,
                    Language.MsgSeverity.Error,
                    this
                );

                // The chain ends on this branch, so the buttons are re-enabled here.
                SetButtonState(true);
                _isDeployedSuccessfully = false;

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "WizardStatusBase.HandleMakeRunwaysEnded() Failed.");
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatusBase.HandleMakeRunwaysEnded()");
        }

        protected bool CompileAirportDatabase()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatusBase.CompileAirportDatabase()");

            CompilationManager manager = new CompilationManager(true, false);
            // The handler is subscribed before Compile is called, so it is in place for the
            // CompilationEnded callback.
            manager.CompilationEnded += new PELRENIX.Simulator.Objects.CompilationManager.StringEventHandler(HandleAirportCompilationEnded);
            bool retVal = manager.Compile(this, null);


            // When Compile returns false, HandleAirportCompilationEnded is not called. This branch
            // therefore sets Failed and re-enables the buttons itself, and the caller clears
            // _isDeployedSuccessfully.
            if (!retVal)
            {
                _deployment.SetState(
                    _airportDatabaseStateIcon,
                    _airportDatabaseStateLabel,
                    Deployment.State.Failed);

                SetButtonState(true);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "< WizardStatusBase.CompileAirportDatabase: Failed to launch Compile Airports Database.");

                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatusBase.CompileAirportDatabase()");

            return true;
        }

        protected void HandleAirportCompilationEnded(string msg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatusBase.HandleAirportCompilationEnded: {0}", msg);

            // Only "OK" marks the row Complete. Any other message marks it Failed and clears the
            // success flag.
            if (msg == "OK")
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Complete);
            else
            {
                _deployment.SetState(_airportDatabaseStateIcon, _airportDatabaseStateLabel, Deployment.State.Failed);
                _isDeployedSuccessfully = false;

                string[] elements = {
                    Language.GetNLSText(Language.STRING_KEYS.Error),
                    msg,
                    null
                };

                string template = Language.GetNLSText(Language.STRING_KEYS.Pair, elements);
                Language.Dialogue(
                    msg,
                    Language.MsgSeverity.Error,
                    this
                    );
            }

            // This is the end of the database chain, so the buttons are re-enabled whatever the
            // outcome.
            SetButtonState(true);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatusBase.HandleAirportCompilationEnded");
        }

        /// <summary>
        /// Presents closing comments after setting up STB.
        /// </summary>
        protected void PresentClosingMsg(string appShortName)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatusBase.PresentClosingMsg");

            string ut2Assist = $"UT2 Users: Press Ctrl+Shift+s in {FlightSimulator.GetSimulatorName()} after loading a flight to have UT2 send flight data to STB.  See User Guide for further information.";
            // Path.GetFileName removes the directory, leaving only the executable's file name in
            // the message.
            string firewallMsg = string.Format(
                "You may see a firewall message concerning {0}, this is {1} asking for permission to access your network so it can talk to {2}.  Please permit access to your private network.  Access to a public network is not recommended.",
                Path.GetFileName(Application.ExecutablePath), appShortName, FlightSimulator.GetSimulatorName()
                );

            // The counter numbers the notes in order. When UT2 is deployed, the text reads "1) UT2
            // Users..." followed by "2) You may see..."; when it is not, the firewall note is
            // "1)".
            uint counter = 1;
            StringBuilder builder = new StringBuilder();

            builder.Append("Points to Note:\n\n");

            // The UT2 note appears only when the deployer reports that UT2 is already deployed.
            if (_ut2Deployer.IsDeployed())
            {
                builder.Append(counter++);
                builder.Append(") ");
                builder.Append(ut2Assist);
                builder.Append("\n\n");
            }

            builder.Append(counter++);
            builder.Append(") ");
            builder.Append(firewallMsg);


            Language.Dialogue(
                builder.ToString(),
                Language.MsgSeverity.Info,
                this
            );

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatusBase.PresentClosingMsg: {0}" + builder.ToString());
        }

        /// <summary>
        /// Configures Ultimate Traffic 2 to talk to the given STB PC.
        /// </summary>
        protected bool DeployUt2(string updatedStbPc)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatus.DeployUt2 stbPc: {0}", updatedStbPc);

            // Has UT2 been deployed before, if so the stbPc the user provided better be the same
            if (_ut2Deployer.IsDeployed())
            {
                string incumbantStbPc = _ut2Deployer.GetStbHost();

                // This is an ordinal, case-sensitive comparison, and it runs before the
                // empty-to-localhost default is applied. An incumbent "localhost" compared with an
                // empty request therefore counts as a conflict and shows the prompt.
                if (incumbantStbPc != updatedStbPc)
                {
                    string nameConflictMsg = GetUt2StbNameConflictMsg(incumbantStbPc, updatedStbPc);

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                        "WizardStatus.DeployUt2: {0}", nameConflictMsg);

                    DialogResult dialogResult = MessageBox.Show(
                        this,
                        nameConflictMsg,
                        "SuperTrafficBoard",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question
                        );

                    // Answering No keeps the existing configuration. The row shows Complete for
                    // that configuration while the method returns false, because no new deployment
                    // was made.
                    if (dialogResult == DialogResult.No)
                    {
                        _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Complete);

                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                            "< WizardStatus.DeployUt2: UT2 already deployed, user declined overwrite.");

                        return false;
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                        "WizardStatus.DeployUt2: Elected to overwrite deployed values." );
                    }
                }
                else
                {
                    // When the hosts match, the method still goes on to redeploy with the same
                    // value.
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                        "WizardStatus.DeployUt2: Already deployed, but deployed values match wizard values.");
                }
            }

            // UT2 ok, check if it can be deployed.
            string? whyNot = null;

            // IsDeployable fills whyNot with the reason, which is then shown to the user.
            if (_ut2Deployer.IsDeployable(ref whyNot) == false)
            {
                _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Failed);

                Language.Dialogue(
                    $"Ultimate Traffic 2 support cannot be deployed for the "
                    + $"following reason:\n{whyNot}",
                    Language.MsgSeverity.Error,
                    this
                    );

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "< WizardStatus.DeployUt2: UT2 not deployable, {0}", whyNot);

                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "WizardStatus.DeployUt2: Deploying UT2");

            _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.InProgress);
            Refresh();

            // Default to localhost if necessary
            if (string.IsNullOrEmpty(updatedStbPc)) updatedStbPc = "localhost";

            // The host must be set before Deploy, because Deploy writes the configuration that Set
            // has supplied.
            _ut2Deployer.Set(updatedStbPc);

            if (_ut2Deployer.Deploy(ref whyNot) == false)
            {
                _deployment.SetState(_ut2StateIcon, _ut2StateLabel, Deployment.State.Failed);

                Language.Dialogue(
                    $"Ultimate Traffic 2 support failed to deploy for the following reason:\n {whyNot}",
                    Language.MsgSeverity.Error,
                    this
                    );

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "< WizardStatus.DeployUt2: UT2 failed to deploy, {0}", whyNot);

                return false;
            }


            // Double check that we've been deployed.
            bool isDeployed = _ut2Deployer.IsDeployed();
            _deployment.SetState(_ut2StateIcon, _ut2StateLabel, isDeployed);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatus.DeployUt2: Deployment Outcome: {0}", isDeployed);

            return isDeployed;
        }

        protected bool DeployCommonSimContent(ApplicationType stbAppType)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatus.DeployCommonSimContent stbAppType:{0}", stbAppType);

            // A new deployer is built on each call, and the application type decides which content
            // it handles.
            IDeployableObjects deployer = new CommonSimContentDeployer(stbAppType);

            // Make sure we're deployable
            string? whyNot = null;
            // Unlike the camera step, this row is not set to InProgress until the deployable check
            // has passed. A content that cannot be deployed goes straight to Failed.
            if (deployer.IsDeployable(ref whyNot) == false)
            {
                Language.Dialogue(
                    $"The STB Simulator Content "
                    + $"(WeltaTor Invisible Aircraft and STB Simulator Plug-in) "
                    + $"cannot be deployed for the following reason:\n\n{whyNot}",
                    Language.MsgSeverity.Error,
                    this
                    );

                _deployment.SetState(_commonSimContentStateIcon, _commonSimContentStateLabel, Deployment.State.Failed);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "< WizardStatus.DeployCommonSimContent: Cannot be deployed.");

                return false;
            }

            // It's deployable, but is it already deployed and if so we may have to overwrite it.
            _deployment.SetState(_commonSimContentStateIcon, _commonSimContentStateLabel, Deployment.State.InProgress);
            Refresh();

            // An existing deployment is removed first so that Deploy writes a fresh copy.
            if (deployer.IsDeployed())
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "WizardStatus.DeployCommonSimContent: Removing incumbant deployment so a new deployment can be made.");

                deployer.Remove();
            }

            // Finally deploy.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "WizardStatus.DeployCommonSimContent: Deploying.");

            if (deployer.Deploy(ref whyNot) == false)
            {
                Language.Dialogue(
                    $"The Common STB Simulator Content failed to deploy for the following described below. If you are unable to resolve the problem, please contact us at \n\n" + HelpHelper.GetSupportForumUrl() + $"\n\nfor further assistance.\n\n{whyNot}",
                    Language.MsgSeverity.Error,
                    this
                    );

                _deployment.SetState(_commonSimContentStateIcon, _commonSimContentStateLabel, Deployment.State.Failed);

                return false;
            }

            // As with UT2, the final state comes from re-checking IsDeployed after Deploy
            // succeeds.
            bool isDeployed = deployer.IsDeployed();
            _deployment.SetState(_commonSimContentStateIcon, _commonSimContentStateLabel, isDeployed);
            Refresh();

            // The restart notice follows any Deploy that returned true, even if the re-check
            // reports the content as not deployed.
            NotifyUserToRestartSim();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatus.DeploySimPlugin Deployment Outcome: {0}", isDeployed);

            return isDeployed;
        }

        protected bool DeployViewAiCamera()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "> WizardStatusBase.DeployViewAiCamera()" );

            // Here the row is set to InProgress before any check is made. If the camera turns out
            // to be already deployed, the row simply moves to Complete.
            _deployment.SetState(
                _viewAiStateIcon,
                _viewAiStateLabel,
                Deployment.State.InProgress);
            Refresh();

            FsCameraDeployer deployer = new FsCameraDeployer(this);

            // An existing camera counts as success: the method returns true without redeploying
            // and without the restart notice.
            if (deployer.IsDeployed())
            {
                _deployment.SetState(
                    _viewAiStateIcon,
                    _viewAiStateLabel,
                    Deployment.State.Complete);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "< WizardStatusBase.DeployViewAiCamera() Already deployed.");

                return true;
            }

            string? whyNot = null;

            if (deployer.IsDeployable(ref whyNot) == false)
            {
                _deployment.SetState(
                    _viewAiStateIcon,
                    _viewAiStateLabel,
                    Deployment.State.Failed);

                // The reason text fills the FlightSimulatorUserCfg_Incorrect message, instead of
                // being built into an inline string as in the other steps.
                Language.Dialogue(
                    Language.STRING_KEYS.FlightSimulatorUserCfg_Incorrect,
                    new String[] { whyNot },
                    Language.MsgSeverity.Error,
                    this);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "< WizardStatusBase.DeployViewAiCamera() Cannot deploy: {0}", whyNot);

                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "WizardStatusBase.DeployViewAiCamera() Deploying ViewAI camera.");


            bool retVal = deployer.Deploy(ref whyNot);
            if (retVal == false)
            {
                _deployment.SetState(
                    _viewAiStateIcon,
                    _viewAiStateLabel,
                    Deployment.State.Failed);

                Language.Dialogue(
                    $"The View AI Camera Configuration failed to deploy for the following described below. If you are unable to resolve the problem, please contact us at \n\n" + HelpHelper.GetSupportForumUrl() + $"\n\nfor further assistance.\n\n{whyNot}",
                    Language.MsgSeverity.Error,
                    this
                    );

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "< WizardStatusBase.DeployViewAiCamera() Failed to deploy: " + whyNot);

                return false;
            }

            _deployment.SetState(
                _viewAiStateIcon,
                _viewAiStateLabel,
                Deployment.State.Complete);

            // The restart notice is shown only after a fresh camera deployment.
            NotifyUserToRestartSim();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                "< WizardStatusBase.DeployViewAiCamera() Camera deployed.");

            return true;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Setting the minimum and maximum size to the same value fixes the form at 300 by 300,
        /// which gives a client area of 284 by 262.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WizardStatusBase
            // 
            this.ClientSize = new Size(284, 262 );

            this.MaximumSize = new Size(300, 300);
            this.MinimumSize = new Size(300, 300);

            this.Name = "WizardStatusBase";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
