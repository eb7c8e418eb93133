/*
 * Carries out the wizard's choices when Deploy is pressed, reading them from the mode,
 * configurator and connection steps passed to the constructor. ShowDialog shows only the captions
 * of the rows that will run. The deploy helpers inherited from the base class update each local
 * row's icon and state label through the fields assigned in the constructor. In local mode each
 * ticked action runs in turn, and a failure doesn't stop the next one; database compilation keeps
 * the buttons disabled until it ends. In remote mode DeployRemoteConnection writes SimConnect.cfg,
 * then the STB-DS endpoints, and flags that a restart is needed.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Wizard;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Last step of the client's configuration wizard. Deploy carries out what the earlier steps
    /// chose: for a local simulator the actions ticked on the configurator, for a remote one the
    /// SimConnect.cfg and the program's STB-DS connection settings. Each row shows its state.
    /// </summary>
    public class WizardStatus : WizardStatusBase
    {
        /// <summary>
        /// Earlier steps, read both at show time and when Deploy is pressed, so each read sees the
        /// user's latest choices.
        /// </summary>
        private readonly WizardConfigurator _configPanel;
        private readonly WizardModeSelector _modePanel;
        private readonly WizardRemoteConnection _remoteConPanel;
        private bool _restartRequired = false;
        private bool _hasActivatedOnce = false;

        private Label Title;
        private Label CommonSimContentLabel;
        private Label ViewAiLabel;
        private Label AirportDatabaseLabel;
        private Label RemoteConnectionLabel;
        private PictureBox CommonSimContentIcon;
        private PictureBox ViewAiIcon;
        private PictureBox AirportDatabaseIcon;
        private PictureBox RemoteConnectionIcon;
        private Label CommonSimContentState;
        private Label ViewAiState;
        private Label AirportDatabaseState;
        private Label RemoteConnectionState;
        private Button DeployButton;
        private Button PreviousButton;
        private Button FinishButton;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True once a remote configuration was written: the program reads SimConnect.cfg and its
        /// .config file only when it starts.
        /// </summary>
        public bool restartRequired => _restartRequired;
        /// <summary>
        /// True once Deploy was pressed.
        /// </summary>
        public bool hasActivatedOnce => _hasActivatedOnce;

        public WizardStatus(WizardConfigurator configPanel, WizardModeSelector modePanel, WizardRemoteConnection remoteConPanel)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardStatus.ctor()");
            InitializeComponent();
            _configPanel = configPanel;
            _modePanel = modePanel;
            _remoteConPanel = remoteConPanel;

            // The base class drives these rows while it deploys.
            _commonSimContentStateIcon = CommonSimContentIcon;
            _commonSimContentStateLabel = CommonSimContentState;
            _viewAiStateIcon = ViewAiIcon;
            _viewAiStateLabel = ViewAiState;
            _airportDatabaseStateIcon = AirportDatabaseIcon;
            _airportDatabaseStateLabel = AirportDatabaseState;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardStatus.ctor()");
        }

        /// <summary>
        /// Shows only the rows that the chosen mode and actions will deploy.
        /// </summary>
        public override DialogResult ShowDialog(IWin32Window parent, int invokedFromPanelIndex)
        {
            // For example, local mode with only View AI ticked shows just the View AI caption;
            // remote mode shows just the connection caption.
            bool isLocal = _modePanel.UserSelectedLocalSim();
            SetRowVisible(CommonSimContentLabel, CommonSimContentIcon, CommonSimContentState, isLocal && _configPanel.IsCommonSimContentChecked());
            SetRowVisible(ViewAiLabel, ViewAiIcon, ViewAiState, isLocal && _configPanel.IsAiCameraChecked());
            SetRowVisible(AirportDatabaseLabel, AirportDatabaseIcon, AirportDatabaseState, isLocal && _configPanel.IsCompileChecked());
            SetRowVisible(RemoteConnectionLabel, RemoteConnectionIcon, RemoteConnectionState, !isLocal);
            return base.ShowDialog(parent, invokedFromPanelIndex);
        }

        /// <summary>
        /// Icon and state label are hidden whatever the flag, so a repeat showing doesn't keep an
        /// earlier attempt's icon or state text.
        /// </summary>
        private static void SetRowVisible(Label caption, PictureBox icon, Label state, bool visible)
        {
            caption.Visible = visible;
            icon.Visible = false;
            state.Visible = false;
        }

        private void DeployButton_Click(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardStatus.DeployButton_Click()");
            _hasActivatedOnce = true;
            // The base class only ever clears this flag, so each attempt starts from success.
            _isDeployedSuccessfully = true;
            // All buttons are disabled during deployment so the user can't leave the step or start
            // a second run.
            SetButtonState(false);

            bool compileStarted = false;
            if (_modePanel.UserSelectedLocalSim())
            {
                // Each check short-circuits, so an unticked action isn't deployed; a failed action
                // only clears the flag, and the next action still runs.
                if (_configPanel.IsCommonSimContentChecked() && !DeployCommonSimContent(ApplicationType.TrafficBoard))
                    _isDeployedSuccessfully = false;
                if (_configPanel.IsAiCameraChecked() && !DeployViewAiCamera())
                    _isDeployedSuccessfully = false;
                // MakeRunways runs on; its end handler compiles the database and enables the
                // buttons again.
                if (_configPanel.IsCompileChecked())
                {
                    compileStarted = MakeRunways();
                    if (!compileStarted) _isDeployedSuccessfully = false;
                }
            }
            else
            {
                // Remote mode ignores the configurator ticks, which that step already cleared and
                // disabled for a remote simulator.
                if (!DeployRemoteConnection())
                    _isDeployedSuccessfully = false;
            }

            // When compilation was started, its end handler re-enables the buttons; in every other
            // case they are re-enabled here at once.
            if (!compileStarted)
                SetButtonState(true);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardStatus.DeployButton_Click() isDeployedSuccessfully:{0}", _isDeployedSuccessfully);
        }

        /// <summary>
        /// Writes SimConnect.cfg for the simulator computer named on the connection step, then the
        /// STB-DS endpoints in the program's .config file.
        /// </summary>
        private bool DeployRemoteConnection()
        {
            _deployment.SetState(RemoteConnectionIcon, RemoteConnectionState, Deployment.State.InProgress);
            // Refresh repaints now, because the saves below run in this click handler on the UI
            // thread and would otherwise keep the in-progress state from appearing.
            Refresh();

            // On failure the method stops before touching the .config file and leaves
            // _restartRequired unchanged.
            if (!_remoteConPanel.SaveSimConnectCfg())
            {
                _deployment.SetState(RemoteConnectionIcon, RemoteConnectionState, Deployment.State.Failed);
                Language.Dialogue("SimConnect.cfg could not be saved.", Language.MsgSeverity.Error, this);
                return false;
            }
            // Set as soon as SimConnect.cfg is written, so it stays true even if the .config step
            // below fails.
            _restartRequired = true;

            string whyNot = null;
            StbExeConfigDeployer deployer = _remoteConPanel.GetStbExeConfigDeployer();
            // The || short-circuits: Deploy runs only when IsDeployable passes, and whyNot then
            // holds the reason from whichever call failed.
            if (!deployer.IsDeployable(ref whyNot) || !deployer.Deploy(ref whyNot))
            {
                _deployment.SetState(RemoteConnectionIcon, RemoteConnectionState, Deployment.State.Failed);
                Language.Dialogue("The connection to STB-DS could not be configured for the following reason:\n\n" + whyNot, Language.MsgSeverity.Error, this);
                return false;
            }

            _deployment.SetState(RemoteConnectionIcon, RemoteConnectionState, Deployment.State.Complete);
            return true;
        }

        /// <summary>
        /// The three buttons always change together, so no button can be used while another is
        /// locked.
        /// </summary>
        protected override void SetButtonState(bool enabled)
        {
            DeployButton.Enabled = enabled;
            PreviousButton.Enabled = enabled;
            FinishButton.Enabled = enabled;
        }

        protected override void ConfigureProxies()
        {
            // The client reaches STB-DS through the endpoints that DeployRemoteConnection writes.
        }

        protected override void NotifyUserToRestartSim()
        {
            Language.Dialogue(string.Format("Please restart {0} so it loads the new configuration.", FlightSimulator.GetSimulatorName()), Language.MsgSeverity.Info, this);
        }

        /// <summary>
        /// The first argument is the PC currently configured and the second is the one just chosen,
        /// in that order in the question.
        /// </summary>
        protected override string GetUt2StbNameConflictMsg(string incumbantStbPc, string updatedStbPc)
        {
            return string.Format("Ultimate Traffic 2 is configured to talk to STB on {0}. Do you want it to talk to {1} instead?", incumbantStbPc, updatedStbPc);
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            // As in the other steps, the click is recorded before Close so it is known once
            // ShowDialog returns.
            _lastClick = ButtonClick.Previous;
            Close();
        }

        private void FinishButton_Click(object sender, EventArgs e)
        {
            _lastClick = ButtonClick.Finished;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out one status row: icon at x 16, caption at x 50 and state at x 380. The text is 4
        /// pixels lower than the top of the 24-pixel icon so it sits near its middle. With y values
        /// 55, 85, 115 and 145 the rows are 30 pixels apart. Icon and state start hidden.
        /// </summary>
        private void AddRow(Label caption, PictureBox icon, Label state, string text, int y)
        {
            caption.AutoSize = true;
            caption.Location = new System.Drawing.Point(50, y + 4);
            caption.Text = text;
            icon.Location = new System.Drawing.Point(16, y);
            icon.Size = new System.Drawing.Size(24, 24);
            icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            icon.Visible = false;
            state.AutoSize = true;
            state.Location = new System.Drawing.Point(380, y + 4);
            state.Visible = false;
            this.Controls.Add(caption);
            this.Controls.Add(icon);
            this.Controls.Add(state);
        }

        /// <summary>
        /// Minimum and maximum size are both 500 by 271, so the window can't be resized. The title
        /// and rows are added to Controls as they are built, and the buttons at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = new System.Windows.Forms.Label();
            this.CommonSimContentLabel = new System.Windows.Forms.Label();
            this.ViewAiLabel = new System.Windows.Forms.Label();
            this.AirportDatabaseLabel = new System.Windows.Forms.Label();
            this.RemoteConnectionLabel = new System.Windows.Forms.Label();
            this.CommonSimContentIcon = new System.Windows.Forms.PictureBox();
            this.ViewAiIcon = new System.Windows.Forms.PictureBox();
            this.AirportDatabaseIcon = new System.Windows.Forms.PictureBox();
            this.RemoteConnectionIcon = new System.Windows.Forms.PictureBox();
            this.CommonSimContentState = new System.Windows.Forms.Label();
            this.ViewAiState = new System.Windows.Forms.Label();
            this.AirportDatabaseState = new System.Windows.Forms.Label();
            this.RemoteConnectionState = new System.Windows.Forms.Label();
            this.DeployButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.FinishButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.Location = new System.Drawing.Point(12, 19);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(300, 20);
            this.Title.TabIndex = 0;
            this.Title.Text = "Press Deploy to apply the configuration:";
            this.Controls.Add(this.Title);
            // 
            // Rows
            // 
            AddRow(this.CommonSimContentLabel, this.CommonSimContentIcon, this.CommonSimContentState, "STB Simulator Plug-in and Invisible Aircraft", 55);
            AddRow(this.ViewAiLabel, this.ViewAiIcon, this.ViewAiState, "View AI Camera", 85);
            AddRow(this.AirportDatabaseLabel, this.AirportDatabaseIcon, this.AirportDatabaseState, "Airport Database", 115);
            AddRow(this.RemoteConnectionLabel, this.RemoteConnectionIcon, this.RemoteConnectionState, "Connection to the simulator computer", 145);
            // 
            // DeployButton
            // 
            this.DeployButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeployButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeployButton.Location = new System.Drawing.Point(16, 197);
            this.DeployButton.Name = "DeployButton";
            this.DeployButton.Size = new System.Drawing.Size(86, 23);
            this.DeployButton.TabIndex = 1;
            this.DeployButton.Text = "Deploy";
            this.DeployButton.UseVisualStyleBackColor = true;
            this.DeployButton.Click += new System.EventHandler(this.DeployButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousButton.Location = new System.Drawing.Point(293, 197);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(87, 23);
            this.PreviousButton.TabIndex = 2;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // FinishButton
            // 
            this.FinishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.FinishButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FinishButton.Location = new System.Drawing.Point(386, 197);
            this.FinishButton.Name = "FinishButton";
            this.FinishButton.Size = new System.Drawing.Size(86, 23);
            this.FinishButton.TabIndex = 3;
            this.FinishButton.Text = "Finish";
            this.FinishButton.UseVisualStyleBackColor = true;
            this.FinishButton.Click += new System.EventHandler(this.FinishButton_Click);
            // 
            // WizardStatus
            // 
            this.AcceptButton = this.DeployButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 232);
            this.Controls.Add(this.FinishButton);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.DeployButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 271);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 271);
            this.Name = "WizardStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB Configuration Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
