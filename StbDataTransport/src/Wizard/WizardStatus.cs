/*
 * Reads the ticked choices from the WizardConfigurator passed in and, on the form's first Shown
 * event, runs each ticked step in turn, marking its status row as in progress and then with its
 * outcome. The outcomes of the steps run here are combined into the base class's
 * _isDeployedSuccessfully, which the airport database compile can still clear later. The
 * constructor copies the UT2, common content, View AI camera and airport database row controls
 * into base-class fields so the base class's helpers can update those rows. The base class calls
 * back through the three overrides to set the buttons, give the restart notice and word the UT2
 * conflict question. Previous and Finish record which button closed the form in _lastClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Wizard;

namespace Wizard
{
    /// <summary>
    /// Step 2 of the STB-DS setup wizard. When first shown it carries out the actions chosen on
    /// the configuration panel and shows the outcome of each. The airport database compile runs
    /// last and in the background; the buttons stay disabled until it ends.
    /// </summary>
    public class WizardStatus : WizardStatusBase
    {
        #region Attributes
        /// <summary>
        /// Passed to PresentClosingMsg when Finish is pressed; this class uses it nowhere else.
        /// </summary>
        private const string APP_SHORT_NAME = "STB-DS";

        /// <summary>
        /// Source of the ticked choices and the STB computer name. It is read only when Deploy
        /// runs, not at construction.
        /// </summary>
        private WizardConfigurator _configPanel;
        private bool _hasActivatedOnce = false;
        /// <summary>
        /// Kept per form instance, so a new WizardStatus can show the restart notice again.
        /// </summary>
        private bool _restartNotified = false;

        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.Button FinishButton;
        private System.Windows.Forms.GroupBox statusBox;
        private System.Windows.Forms.Label SimConnectLabel;
        private System.Windows.Forms.PictureBox SimConnectStateIcon;
        private System.Windows.Forms.Label SimConnectStateLabel;
        private System.Windows.Forms.Label Ut2Label;
        private System.Windows.Forms.PictureBox Ut2StateIcon;
        private System.Windows.Forms.Label Ut2StateLabel;
        private System.Windows.Forms.Label CommonSimContentLabel;
        private System.Windows.Forms.PictureBox CommonSimContentStateIcon;
        private System.Windows.Forms.Label CommonSimContentStateLabel;
        private System.Windows.Forms.Label AutoStartLabel;
        private System.Windows.Forms.PictureBox AutoStartStateIcon;
        private System.Windows.Forms.Label AutoStartStateLabel;
        private System.Windows.Forms.Label ViewAiLabel;
        private System.Windows.Forms.PictureBox ViewAiStateIcon;
        private System.Windows.Forms.Label ViewAiStateLabel;
        private System.Windows.Forms.Label AirportDatabaseLabel;
        private System.Windows.Forms.PictureBox AirportDatabaseStateIcon;
        private System.Windows.Forms.Label AirportDatabaseStateLabel;
        #endregion

        #region Parameter Getters
        /// <summary>
        /// True once the panel has been shown and the chosen actions have been run.
        /// </summary>
        public bool hasActivatedOnce
        {
            get { return _hasActivatedOnce; }
        }
        #endregion

        #region Construction
        public WizardStatus(WizardConfigurator configPanel)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardStatus.ctor");

            _configPanel = configPanel;
            // Must run before the assignments below: they copy controls that InitializeComponent
            // creates, and those fields are null until it has run.
            InitializeComponent();

            // The base class sets these through the deployment helpers.
            _ut2StateIcon = Ut2StateIcon;
            _ut2StateLabel = Ut2StateLabel;
            _commonSimContentStateIcon = CommonSimContentStateIcon;
            _commonSimContentStateLabel = CommonSimContentStateLabel;
            _viewAiStateIcon = ViewAiStateIcon;
            _viewAiStateLabel = ViewAiStateLabel;
            _airportDatabaseStateIcon = AirportDatabaseStateIcon;
            _airportDatabaseStateLabel = AirportDatabaseStateLabel;

            // As on the configuration panel, UT2 is shown only where it is supported.
            Ut2Label.Visible = StbDataTransport.StbDsConfigFile.Instance.isUt2Supported;
            // Fills the {0} placeholder written in InitializeComponent with the simulator's name.
            // It can be done only once, because the formatted text has no placeholder left.
            SimConnectLabel.Text = string.Format(SimConnectLabel.Text, FlightSimulator.GetSimulatorName());
            AutoStartLabel.Text = string.Format(AutoStartLabel.Text, FlightSimulator.GetSimulatorName());

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardStatus.ctor");
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Previous and Finish are the form's only buttons, so disabling both keeps the user on
        /// this step while actions run. Deploy calls this, and the base class calls it through this
        /// override.
        /// </summary>
        protected override void SetButtonState(bool enabled)
        {
            PreviousButton.Enabled = enabled;
            FinishButton.Enabled = enabled;
        }

        protected override void NotifyUserToRestartSim()
        {
            // Several actions may ask for a restart; the user is told once.
            if (_restartNotified)
                return;
            _restartNotified = true;

            Language.Dialogue(
                string.Format("Please restart {0} if it is running, so the changes made by this wizard take effect.", FlightSimulator.GetSimulatorName()),
                Language.MsgSeverity.Info,
                this);
        }

        /// <summary>
        /// The base class asks this when UT2 already sends to another STB computer: {0} receives
        /// the computer currently set and {1} the one it would change to.
        /// </summary>
        protected override string GetUt2StbNameConflictMsg(string incumbantStbPc, string updatedStbPc)
        {
            return string.Format(
                "Ultimate Traffic 2 is already configured to send flight data to the STB computer '{0}'.\n\nDo you want it to send flight data to '{1}' instead?",
                incumbantStbPc, updatedStbPc);
        }
        #endregion

        #region Events
        /// <summary>
        /// The actions run the first time the panel is shown. Going back and forward again shows
        /// the earlier outcome without repeating them.
        /// </summary>
        private void WizardStatus_Shown(object sender, EventArgs e)
        {
            if (_hasActivatedOnce)
                return;
            _hasActivatedOnce = true;

            Deploy();
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            // _lastClick is a base-class field that tells the form's caller which button closed
            // it. Previous leaves without the closing message that Finish shows.
            _lastClick = ButtonClick.Previous;
            Close();
        }

        private void FinishButton_Click(object sender, EventArgs e)
        {
            PresentClosingMsg(APP_SHORT_NAME);
            _lastClick = ButtonClick.Finished;
            Close();
        }
        #endregion

        #region Deployment
        private void Deploy()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardStatus.Deploy");

            // The steps run synchronously on the UI thread. Refresh repaints now, so the disabled
            // buttons show before the first step blocks the form.
            SetButtonState(false);
            Refresh();

            // Every ticked step runs even after an earlier one fails, because &= on bool does not
            // short-circuit. The result is false if any ticked step failed, and stays true when
            // none is ticked.
            bool success = true;

            if (_configPanel.IsSimConnectChecked())
                success &= DeploySimConnectServer();

            if (_configPanel.IsUt2Checked())
                success &= DeployUt2(_configPanel.GetStbPc());

            if (_configPanel.IsCommonSimContentChecked())
                success &= DeployCommonSimContent(ApplicationType.StbDataServer);

            if (_configPanel.IsAutostartChecked())
                success &= DeployAutoStart();

            if (_configPanel.IsAiCameraChecked())
                success &= DeployViewAiCamera();

            // The compile may still clear this when it ends.
            _isDeployedSuccessfully = success;

            // The buttons are enabled again by the compile's end handlers.
            if (_configPanel.IsCompileChecked())
            {
                // A false return from MakeRunways clears the result. The steps above are neither
                // repeated nor undone.
                if (!MakeRunways())
                    _isDeployedSuccessfully = false;
            }
            else
                SetButtonState(true);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardStatus.Deploy success:{0}", _isDeployedSuccessfully);
        }

        /// <summary>
        /// An existing global SimConnect server entry is left as it is and counts as success.
        /// </summary>
        private bool DeploySimConnectServer()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardStatus.DeploySimConnectServer");

            _deployment.SetState(SimConnectStateIcon, SimConnectStateLabel, Deployment.State.InProgress);
            Refresh();

            SimConnectServerDeployer deployer = new SimConnectServerDeployer();
            bool isDeployed = deployer.IsDeployed();
            if (!isDeployed)
            {
                string whyNot = null;
                if (deployer.Deploy(ref whyNot))
                {
                    // Checked again after Deploy so the row shows what is actually in place. The
                    // restart notice is given whenever Deploy reports success, even if this check
                    // then fails.
                    isDeployed = deployer.IsDeployed();
                    NotifyUserToRestartSim();
                }
                else
                    Language.Dialogue(
                        string.Format("The SimConnect server configuration could not be deployed for the following reason:\n\n{0}", whyNot),
                        Language.MsgSeverity.Error,
                        this);
            }

            _deployment.SetState(SimConnectStateIcon, SimConnectStateLabel, isDeployed);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardStatus.DeploySimConnectServer: {0}", isDeployed);
            return isDeployed;
        }

        /// <summary>
        /// Deploys the add-on descriptor that makes the simulator start STB-DS.
        /// </summary>
        private bool DeployAutoStart()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardStatus.DeployAutoStart");

            _deployment.SetState(AutoStartStateIcon, AutoStartStateLabel, Deployment.State.InProgress);
            Refresh();

            IDeployableObjects deployer = new StbDsSimContentDeployer(ApplicationType.StbDataServer);
            string whyNot = null;
            // An existing descriptor is removed first, so Deploy writes it anew instead of keeping
            // the old copy.
            if (deployer.IsDeployed())
                deployer.Remove();

            // IsDeployed is called only when Deploy returns true, because && short-circuits. A
            // failure of either shows the dialog with whyNot.
            bool isDeployed = deployer.Deploy(ref whyNot) && deployer.IsDeployed();
            if (!isDeployed)
                Language.Dialogue(
                    string.Format("{0} could not be set to start STB-DS for the following reason:\n\n{1}", FlightSimulator.GetSimulatorName(), whyNot),
                    Language.MsgSeverity.Error,
                    this);

            _deployment.SetState(AutoStartStateIcon, AutoStartStateLabel, isDeployed);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardStatus.DeployAutoStart: {0}", isDeployed);
            return isDeployed;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Rows are 35 pixels apart (y = 30, 65, 100, 135, 170, 205), and the three controls of
        /// each row share its y.
        /// </summary>
        private System.Windows.Forms.Label MakeLabel(string name, string text, int y)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.AutoSize = true;
            label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            label.Location = new System.Drawing.Point(15, y);
            label.Name = name;
            label.Text = text;
            return label;
        }

        private System.Windows.Forms.PictureBox MakeStateIcon(string name, int y)
        {
            System.Windows.Forms.PictureBox icon = new System.Windows.Forms.PictureBox();
            // Raised 3 pixels so the 25-pixel icon lines up with the 11-point text that starts at
            // y. It spans x 400 to 425, which leaves a 10-pixel gap before the state label at x
            // 435.
            icon.Location = new System.Drawing.Point(400, y - 3);
            icon.Name = name;
            icon.Size = new System.Drawing.Size(25, 25);
            icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            icon.TabStop = false;
            icon.Visible = false;
            return icon;
        }

        private System.Windows.Forms.Label MakeStateLabel(string name, int y)
        {
            System.Windows.Forms.Label label = MakeLabel(name, "", y);
            label.Location = new System.Drawing.Point(435, y);
            label.Visible = false;
            return label;
        }

        /// <summary>
        /// statusBox (536 by 250) holds all six rows, with the two buttons anchored bottom-right
        /// below it. MinimumSize equals MaximumSize, so the form cannot be resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.PreviousButton = new System.Windows.Forms.Button();
            this.FinishButton = new System.Windows.Forms.Button();
            this.statusBox = new System.Windows.Forms.GroupBox();
            this.SimConnectLabel = MakeLabel("SimConnectLabel", "{0} SimConnect Server", 30);
            this.SimConnectStateIcon = MakeStateIcon("SimConnectStateIcon", 30);
            this.SimConnectStateLabel = MakeStateLabel("SimConnectStateLabel", 30);
            this.Ut2Label = MakeLabel("Ut2Label", "Ultimate Traffic 2", 65);
            this.Ut2StateIcon = MakeStateIcon("Ut2StateIcon", 65);
            this.Ut2StateLabel = MakeStateLabel("Ut2StateLabel", 65);
            this.CommonSimContentLabel = MakeLabel("CommonSimContentLabel", "Simulator Plug-in and WeltaTor Invisible Aircraft", 100);
            this.CommonSimContentStateIcon = MakeStateIcon("CommonSimContentStateIcon", 100);
            this.CommonSimContentStateLabel = MakeStateLabel("CommonSimContentStateLabel", 100);
            this.AutoStartLabel = MakeLabel("AutoStartLabel", "Start STB-DS with {0}", 135);
            this.AutoStartStateIcon = MakeStateIcon("AutoStartStateIcon", 135);
            this.AutoStartStateLabel = MakeStateLabel("AutoStartStateLabel", 135);
            this.ViewAiLabel = MakeLabel("ViewAiLabel", "View AI Camera", 170);
            this.ViewAiStateIcon = MakeStateIcon("ViewAiStateIcon", 170);
            this.ViewAiStateLabel = MakeStateLabel("ViewAiStateLabel", 170);
            this.AirportDatabaseLabel = MakeLabel("AirportDatabaseLabel", "Airport Database", 205);
            this.AirportDatabaseStateIcon = MakeStateIcon("AirportDatabaseStateIcon", 205);
            this.AirportDatabaseStateLabel = MakeStateLabel("AirportDatabaseStateLabel", 205);
            this.statusBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.PreviousButton.Location = new System.Drawing.Point(364, 475);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(90, 26);
            this.PreviousButton.TabIndex = 1;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // FinishButton
            // 
            this.FinishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.FinishButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.FinishButton.Location = new System.Drawing.Point(460, 475);
            this.FinishButton.Name = "FinishButton";
            this.FinishButton.Size = new System.Drawing.Size(90, 26);
            this.FinishButton.TabIndex = 2;
            this.FinishButton.Text = "Finish";
            this.FinishButton.Click += new System.EventHandler(this.FinishButton_Click);
            // 
            // statusBox
            // 
            this.statusBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.SimConnectLabel, this.SimConnectStateIcon, this.SimConnectStateLabel,
                this.Ut2Label, this.Ut2StateIcon, this.Ut2StateLabel,
                this.CommonSimContentLabel, this.CommonSimContentStateIcon, this.CommonSimContentStateLabel,
                this.AutoStartLabel, this.AutoStartStateIcon, this.AutoStartStateLabel,
                this.ViewAiLabel, this.ViewAiStateIcon, this.ViewAiStateLabel,
                this.AirportDatabaseLabel, this.AirportDatabaseStateIcon, this.AirportDatabaseStateLabel});
            this.statusBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.statusBox.Location = new System.Drawing.Point(14, 14);
            this.statusBox.Name = "statusBox";
            this.statusBox.Size = new System.Drawing.Size(536, 250);
            this.statusBox.TabIndex = 0;
            this.statusBox.TabStop = false;
            this.statusBox.Text = "Configuration Status";
            // 
            // WizardStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 512);
            this.Controls.Add(this.statusBox);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.FinishButton);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(578, 551);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(578, 551);
            this.Name = "WizardStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB-DS Configuration Wizard, Step 2 of 2";
            this.Shown += new System.EventHandler(this.WizardStatus_Shown);
            this.statusBox.ResumeLayout(false);
            this.statusBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
