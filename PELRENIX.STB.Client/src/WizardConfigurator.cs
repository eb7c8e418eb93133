/*
 * Decides, each time the step is shown, which of three simulator configuration actions the user
 * may tick, and later steps read the ticks through three query methods. SetCtrlsState reads the
 * mode step's choice first. For a remote simulator every action is disabled and a note is shown;
 * otherwise each action asks its deployer or the file helper whether it can run. Each action's
 * reason is kept in a field so that clicking its information icon can show it. Next and Previous
 * record the pressed button in the base class and close the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Wizard;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Client wizard step that offers the configuration actions for a simulator on this computer:
    /// the common simulator content, the View AI camera and the airport database. Each action is a
    /// checkbox paired with an icon, and the icon shows only when the action can't be used. With
    /// a remote simulator these actions belong to the STB-DS wizard on that computer, so none is
    /// offered here.
    /// </summary>
    public class WizardConfigurator : WizardBase
    {
        /// <summary>
        /// The mode step, read on each showing so that a changed local or remote choice takes
        /// effect here.
        /// </summary>
        private readonly WizardModeSelector _modePanel;
        /// <summary>
        /// Reasons shown when an information icon is clicked; SetCtrlsState rewrites them on each
        /// local showing.
        /// </summary>
        private string _simContentUndeployableMsg;
        private string _viewAiUndeployableMsg;
        private string _dbUncompilableMsg;

        private Label Title;
        private GroupBox configBox;
        private CheckBox CommonSimContentWidget;
        private CheckBox ViewAiWidget;
        private CheckBox CompileDatabaseWidget;
        private PictureBox SimContentUndeployableIcon;
        private PictureBox ViewAiUndeployableIcon;
        private PictureBox DbUncompilableIcon;
        private Label RemoteSimMsg;
        private Button NextButton;
        private Button PreviousButton;
        private System.ComponentModel.IContainer components = null;

        public WizardConfigurator(WizardModeSelector modePanel)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.ctor");
            InitializeComponent();
            _modePanel = modePanel;

            // The three icons share the system information image; SetCtrlState decides which of
            // them is visible.
            SimContentUndeployableIcon.Image = SystemIcons.Information.ToBitmap();
            ViewAiUndeployableIcon.Image = SystemIcons.Information.ToBitmap();
            DbUncompilableIcon.Image = SystemIcons.Information.ToBitmap();
            // The designer caption holds a {0} placeholder, filled once here with the simulator
            // name; later showings only toggle its visibility.
            RemoteSimMsg.Text = string.Format(RemoteSimMsg.Text, FlightSimulator.GetSimulatorName());
            CreateToolTips();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.ctor");
        }

        /// <summary>
        /// The mode may have changed since the last showing, so the actions are evaluated each time
        /// the step opens.
        /// </summary>
        public override DialogResult ShowDialog(IWin32Window parent, int invokedFromPanelIndex)
        {
            SetCtrlsState();
            return base.ShowDialog(parent, invokedFromPanelIndex);
        }

        public bool IsCommonSimContentChecked()
        {
            return CommonSimContentWidget.Checked;
        }
        public bool IsAiCameraChecked()
        {
            return ViewAiWidget.Checked;
        }
        public bool IsCompileChecked()
        {
            return CompileDatabaseWidget.Checked;
        }

        private void SetCtrlsState()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.SetCtrlsState");
            bool isLocal = _modePanel.UserSelectedLocalSim();
            RemoteSimMsg.Visible = !isLocal;

            if (!isLocal)
            {
                // SetCtrlState disables and unchecks each action but also shows its icon, so the
                // icons are hidden again below: with a remote simulator there is no local reason
                // to display.
                SetCtrlState(CommonSimContentWidget, SimContentUndeployableIcon, false);
                SetCtrlState(ViewAiWidget, ViewAiUndeployableIcon, false);
                SetCtrlState(CompileDatabaseWidget, DbUncompilableIcon, false);
                SimContentUndeployableIcon.Visible = false;
                ViewAiUndeployableIcon.Visible = false;
                DbUncompilableIcon.Visible = false;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.SetCtrlsState Remote simulator");
                return;
            }

            // IsDeployable fills the reason through ref when the content can't be deployed. The
            // message is built either way, but it can only be reached through the icon, and the
            // icon is visible only when deployable is false.
            string undeployableReason = null;
            CommonSimContentDeployer contentDeployer = new CommonSimContentDeployer(ApplicationType.TrafficBoard);
            bool deployable = contentDeployer.IsDeployable(ref undeployableReason);
            _simContentUndeployableMsg = "The STB Simulator Content (STB Plugin and WeltaTor Invisible Aircraft) cannot be deployed:\n\n" + undeployableReason;
            SetCtrlState(CommonSimContentWidget, SimContentUndeployableIcon, deployable);

            // Reset so the View AI message can't carry over the content deployer's reason if this
            // deployer leaves it unset.
            undeployableReason = null;
            FsCameraDeployer viewAiDeployer = new FsCameraDeployer();
            deployable = viewAiDeployer.IsDeployable(ref undeployableReason);
            _viewAiUndeployableMsg = "The View AI Camera cannot be configured:\n\n" + undeployableReason;
            SetCtrlState(ViewAiWidget, ViewAiUndeployableIcon, deployable);

            // Compiling needs only the simulator installation, so this message is fixed rather
            // than supplied by a deployer.
            bool isSimInstalled = FileHelper.Instance.IsSimInstalled();
            _dbUncompilableMsg = string.Format("The airport database cannot be compiled because the {0} installation could not be found.", FlightSimulator.GetSimulatorName());
            SetCtrlState(CompileDatabaseWidget, DbUncompilableIcon, isSimInstalled);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.SetCtrlsState");
        }

        /// <summary>
        /// An action's icon is visible exactly when its checkbox is disabled. Available actions
        /// start checked and unavailable ones start unchecked.
        /// </summary>
        private void SetCtrlState(CheckBox ctrl, PictureBox icon, bool state)
        {
            ctrl.Enabled = state;
            ctrl.Checked = state;
            icon.Visible = !state;
        }

        private void CreateToolTips()
        {
            // Tips stay up for 10000 ms (10 seconds), and the next tip waits 1000 ms when the
            // pointer moves between controls. Each icon has its own tip, separate from its
            // checkbox's.
            ToolTip toolTipWidget = new ToolTip();
            toolTipWidget.AutoPopDelay = 10000;
            toolTipWidget.ReshowDelay = 1000;
            toolTipWidget.SetToolTip(CommonSimContentWidget, WizardConfiguratorHelper.addOnSimContentTT);
            toolTipWidget.SetToolTip(SimContentUndeployableIcon, WizardConfiguratorHelper.addOnSimContentUnDeployableTT);
            toolTipWidget.SetToolTip(ViewAiWidget, WizardConfiguratorHelper.viewAiTT);
            toolTipWidget.SetToolTip(ViewAiUndeployableIcon, WizardConfiguratorHelper.viewAiUnDeployableTT);
            toolTipWidget.SetToolTip(CompileDatabaseWidget, WizardConfiguratorHelper.compileDbTT);
            toolTipWidget.SetToolTip(DbUncompilableIcon, WizardConfiguratorHelper.DbUncompilableTT);
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            // The base class's _lastClick records which button closed the form; it is set before
            // Close so it is ready when ShowDialog returns.
            _lastClick = ButtonClick.Next;
            Close();
        }

        private void PreviousButton_Click(object sender, EventArgs e)
        {
            _lastClick = ButtonClick.Previous;
            Close();
        }

        private void SimContentUndeployableIcon_Click(object sender, EventArgs e)
        {
            // Shows the reason stored by the last SetCtrlsState; the icon is visible only while
            // that action is disabled.
            Language.Dialogue(_simContentUndeployableMsg, Language.MsgSeverity.Info, this);
        }
        private void ViewAiUndeployableIcon_Click(object sender, EventArgs e)
        {
            // Same pattern for the View AI reason.
            Language.Dialogue(_viewAiUndeployableMsg, Language.MsgSeverity.Info, this);
        }
        private void DbUncompilableIcon_Click(object sender, EventArgs e)
        {
            // Same pattern for the database reason.
            Language.Dialogue(_dbUncompilableMsg, Language.MsgSeverity.Info, this);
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
        /// Each icon sits at x 420 on its checkbox's row, 3 pixels higher (19/22, 47/50, 75/78).
        /// The remote note lies below the group box and starts hidden until SetCtrlsState shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = new System.Windows.Forms.Label();
            this.configBox = new System.Windows.Forms.GroupBox();
            this.CommonSimContentWidget = new System.Windows.Forms.CheckBox();
            this.ViewAiWidget = new System.Windows.Forms.CheckBox();
            this.CompileDatabaseWidget = new System.Windows.Forms.CheckBox();
            this.SimContentUndeployableIcon = new System.Windows.Forms.PictureBox();
            this.ViewAiUndeployableIcon = new System.Windows.Forms.PictureBox();
            this.DbUncompilableIcon = new System.Windows.Forms.PictureBox();
            this.RemoteSimMsg = new System.Windows.Forms.Label();
            this.NextButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SimContentUndeployableIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewAiUndeployableIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DbUncompilableIcon)).BeginInit();
            this.configBox.SuspendLayout();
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
            this.Title.Text = "Choose what to configure:";
            // 
            // configBox
            // 
            this.configBox.Controls.Add(this.CommonSimContentWidget);
            this.configBox.Controls.Add(this.SimContentUndeployableIcon);
            this.configBox.Controls.Add(this.ViewAiWidget);
            this.configBox.Controls.Add(this.ViewAiUndeployableIcon);
            this.configBox.Controls.Add(this.CompileDatabaseWidget);
            this.configBox.Controls.Add(this.DbUncompilableIcon);
            this.configBox.Location = new System.Drawing.Point(16, 50);
            this.configBox.Name = "configBox";
            this.configBox.Size = new System.Drawing.Size(456, 110);
            this.configBox.TabIndex = 1;
            this.configBox.TabStop = false;
            this.configBox.Text = "Configuration";
            // 
            // CommonSimContentWidget
            // 
            this.CommonSimContentWidget.AutoSize = true;
            this.CommonSimContentWidget.Location = new System.Drawing.Point(12, 22);
            this.CommonSimContentWidget.Name = "CommonSimContentWidget";
            this.CommonSimContentWidget.Size = new System.Drawing.Size(300, 17);
            this.CommonSimContentWidget.TabIndex = 0;
            this.CommonSimContentWidget.Text = "Install the STB Simulator Plug-in and Invisible Aircraft";
            this.CommonSimContentWidget.UseVisualStyleBackColor = true;
            // 
            // SimContentUndeployableIcon
            // 
            this.SimContentUndeployableIcon.Location = new System.Drawing.Point(420, 19);
            this.SimContentUndeployableIcon.Name = "SimContentUndeployableIcon";
            this.SimContentUndeployableIcon.Size = new System.Drawing.Size(25, 24);
            this.SimContentUndeployableIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.SimContentUndeployableIcon.TabStop = false;
            this.SimContentUndeployableIcon.Click += new System.EventHandler(this.SimContentUndeployableIcon_Click);
            // 
            // ViewAiWidget
            // 
            this.ViewAiWidget.AutoSize = true;
            this.ViewAiWidget.Location = new System.Drawing.Point(12, 50);
            this.ViewAiWidget.Name = "ViewAiWidget";
            this.ViewAiWidget.Size = new System.Drawing.Size(300, 17);
            this.ViewAiWidget.TabIndex = 1;
            this.ViewAiWidget.Text = "Configure the View AI Camera";
            this.ViewAiWidget.UseVisualStyleBackColor = true;
            // 
            // ViewAiUndeployableIcon
            // 
            this.ViewAiUndeployableIcon.Location = new System.Drawing.Point(420, 47);
            this.ViewAiUndeployableIcon.Name = "ViewAiUndeployableIcon";
            this.ViewAiUndeployableIcon.Size = new System.Drawing.Size(25, 24);
            this.ViewAiUndeployableIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ViewAiUndeployableIcon.TabStop = false;
            this.ViewAiUndeployableIcon.Click += new System.EventHandler(this.ViewAiUndeployableIcon_Click);
            // 
            // CompileDatabaseWidget
            // 
            this.CompileDatabaseWidget.AutoSize = true;
            this.CompileDatabaseWidget.Location = new System.Drawing.Point(12, 78);
            this.CompileDatabaseWidget.Name = "CompileDatabaseWidget";
            this.CompileDatabaseWidget.Size = new System.Drawing.Size(300, 17);
            this.CompileDatabaseWidget.TabIndex = 2;
            this.CompileDatabaseWidget.Text = "Compile the Airport Database";
            this.CompileDatabaseWidget.UseVisualStyleBackColor = true;
            // 
            // DbUncompilableIcon
            // 
            this.DbUncompilableIcon.Location = new System.Drawing.Point(420, 75);
            this.DbUncompilableIcon.Name = "DbUncompilableIcon";
            this.DbUncompilableIcon.Size = new System.Drawing.Size(25, 24);
            this.DbUncompilableIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DbUncompilableIcon.TabStop = false;
            this.DbUncompilableIcon.Click += new System.EventHandler(this.DbUncompilableIcon_Click);
            // 
            // RemoteSimMsg
            // 
            this.RemoteSimMsg.Location = new System.Drawing.Point(16, 168);
            this.RemoteSimMsg.Name = "RemoteSimMsg";
            this.RemoteSimMsg.Size = new System.Drawing.Size(456, 30);
            this.RemoteSimMsg.TabIndex = 2;
            this.RemoteSimMsg.Text = "{0} runs on another computer: run the STB-DS configuration wizard there to configure it.";
            this.RemoteSimMsg.Visible = false;
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousButton.Location = new System.Drawing.Point(293, 207);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(87, 23);
            this.PreviousButton.TabIndex = 3;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(386, 207);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(86, 23);
            this.NextButton.TabIndex = 4;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // WizardConfigurator
            // 
            this.AcceptButton = this.NextButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 242);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.RemoteSimMsg);
            this.Controls.Add(this.configBox);
            this.Controls.Add(this.Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardConfigurator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB Configuration Wizard";
            ((System.ComponentModel.ISupportInitialize)(this.SimContentUndeployableIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ViewAiUndeployableIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DbUncompilableIcon)).EndInit();
            this.configBox.ResumeLayout(false);
            this.configBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
