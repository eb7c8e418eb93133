/*
 * Presents the first STB-DS configuration wizard step, where each configuration action is a
 * checkbox paired with a warning icon. The constructor builds the controls, then asks a deployer,
 * or for the database the installation check, whether each action is possible. SetCtrlState then
 * either enables and checks the action or disables it and shows its icon. Each failure reason is
 * kept in a field that the icon's click handler later displays. The UT2 checkbox drives
 * UpdateUt2CtrlState, which shows or hides the client host row and shifts every control beneath it
 * by a relative offset. Next records the click and closes the form, after which callers read the
 * choices through the Is...Checked methods and GetStbPc.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using PELRENIX.STB.Deployer;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Wizard;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;
using StbDataTransport;

namespace Wizard {
	/// <summary>
	/// Setup wizard step that shows this computer's name and offers the configuration actions. Each
	/// action is a checkbox paired with an icon, and the icon shows only when the action can't be
	/// used.
	/// </summary>
	public class WizardConfigurator : WizardBase {
		/// <summary>
		/// This field and the next three are set only in the failing branch of their Set...State
		/// method. Each is read only by the click handler of the matching icon, so it stays null
		/// while its action is available.
		/// </summary>
		private string _simConnectServerUndeployableMsg;
		private string _simContentUndeployableMsg;
		private string _autoStartUndeployableMsg;
		private string _viewAiUndeployableMsg;
		private string _enhViewAiUndeployableMsg;
		private System.Windows.Forms.Button NextButton;
		private System.Windows.Forms.PictureBox SimInstalledIcon;
		private System.Windows.Forms.Label SimInstalledMsg;
		private System.Windows.Forms.CheckBox SimConnectWidget;
		private System.Windows.Forms.CheckBox UT2Widget;
		private System.Windows.Forms.CheckBox CommonSimContentWidget;
		private System.Windows.Forms.CheckBox ViewAiWidget;
		private System.Windows.Forms.CheckBox CompileDatabaseWidget;
		private System.Windows.Forms.CheckBox AutoStartWidget;
		private System.Windows.Forms.Label SimComputerNameWidget;
		private System.Windows.Forms.Label SimComputerNameLabel;
		private System.Windows.Forms.GroupBox configBox;
		/// <summary>
		/// Holds the STB client host. SetInitialUt2CtrlState may prefill it, and GetStbPc hands
		/// back whatever it contains.
		/// </summary>
		private System.Windows.Forms.TextBox stbPcCtrl;
		/// <summary>
		/// Besides labelling the host box, this label's Enabled value is the flag that
		/// UpdateUt2CtrlState compares with UT2Widget.Checked. Toggling it anywhere else would
		/// desynchronise the relative layout moves.
		/// </summary>
		private System.Windows.Forms.Label stbPcLabel;
		private System.Windows.Forms.PictureBox STBComputerNameHelp;
		private System.Windows.Forms.PictureBox ViewAiUndeployableIcon;
		private System.Windows.Forms.PictureBox DbUncompilableIcon;
		private System.Windows.Forms.PictureBox AutoStartUndeployableIcon;
		private System.Windows.Forms.PictureBox SimContentUndeployableIcon;
		private System.Windows.Forms.PictureBox SimConnectServerUndeployableIcon;
		/// <summary>
		/// Read-only text box inside configBox that sits between the compile and View AI rows and
		/// moves with them.
		/// </summary>
		private System.Windows.Forms.TextBox CoreSimConfigWarning;
		private System.Windows.Forms.PictureBox Ut2UndeployableIcon;
		/// <summary>
		/// Released by Dispose when it has been set.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public WizardConfigurator() {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.ctor");
			// Must run first: every later step reads or writes the designer controls. It also
			// wires UT2Widget's CheckedChanged handler, which the state pass relies on.
			InitializeComponent();
			// Control states are set before the texts below are formatted. This pass only touches
			// Checked, Enabled, Visible and Location, never Text.
			SetCtrlsState();
			// The tooltip texts are built from the simulator name directly, so they don't depend
			// on the control texts formatted below.
			CreateToolTips();

			// Tweak the assets in the wizard...
			SimInstalledIcon.Image = SystemIcons.Warning.ToBitmap();
			// The designer texts carry a {0} placeholder for the simulator name. Formatting is
			// done once here, after which no placeholder remains.
			SimConnectWidget.Text = string.Format(SimConnectWidget.Text, FlightSimulator.GetSimulatorName());
			AutoStartWidget.Text = string.Format(AutoStartWidget.Text, FlightSimulator.GetSimulatorName());
			SimInstalledMsg.Text = string.Format(SimInstalledMsg.Text, FlightSimulator.GetSimulatorName());
			SimComputerNameLabel.Text = string.Format(SimComputerNameLabel.Text, FlightSimulator.GetSimulatorName());
			// This replaces the designer's "Unknown" with the real machine name.
			SimComputerNameWidget.Text = System.Windows.Forms.SystemInformation.ComputerName;
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.ctor SimComputerName:" + SimComputerNameWidget.Text);
		}
		/// <summary>
		/// The reason message is only assigned in the undeployable branch. Its icon is only visible
		/// in that branch too, so the click handler only ever shows a message that has been set.
		/// </summary>
		private void SetSimContentWidgetsState() {
			CommonSimContentDeployer contentDeployer = new CommonSimContentDeployer(ApplicationType.StbDataServer);
			string undeployableReason = null;
			// The reason comes back through the ref argument and is used only when the call
			// returns false.
			if (contentDeployer.IsDeployable(ref undeployableReason)) {
				SetCtrlState(CommonSimContentWidget, SimContentUndeployableIcon, true);
			} else {
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardConfigurator.SetSimContentWidgetsState() STB-DS Simulator Content Undeployable: {0}", undeployableReason);
				// The reason is appended after a blank line. A null reason yields just the header
				// text, since C# string concatenation treats null as empty.
				_simContentUndeployableMsg = "The STB-DS Simulator Content (STB Plugin and WeltaTor Invisiblle Aircraft) cannot be deployed:\n\n" + undeployableReason;
				SetCtrlState(CommonSimContentWidget, SimContentUndeployableIcon, false);
			}
		}
		private void SetViewAiWidgetsState() {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.SetViewAiWidgetsState()");
			FsCameraDeployer viewAiDeployer = new FsCameraDeployer();
			string undeployableReason = null;
			if (viewAiDeployer.IsDeployable(ref undeployableReason)) {
				SetCtrlState(ViewAiWidget, ViewAiUndeployableIcon, true);
			} else {
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardConfigurator.SetViewAiWidgetsState() View AI Camera Undeployable: {0}", undeployableReason);
				_viewAiUndeployableMsg = "The View AI Camera cannot be configured:\n\n" + undeployableReason;
				SetCtrlState(ViewAiWidget, ViewAiUndeployableIcon, false);
			}
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.SetViewAiWidgetsState()");
		}
		private void SetAutoStartWidgetState() {
			// Autostart is judged by the STB-DS content deployer, a different class from the one
			// behind the common content row.
			StbDsSimContentDeployer contentDeployer = new StbDsSimContentDeployer(ApplicationType.StbDataServer);
			string undeployableReason = null;
			if (contentDeployer.IsDeployable(ref undeployableReason)) {
				SetCtrlState(AutoStartWidget, AutoStartUndeployableIcon, true);
			} else {
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardConfigurator.SetAutoStartWidgetsState() STB-DS Simulator Content (Autostart) Undeployable: {0}", undeployableReason);
				// The argument order is reversed: {0} is the reason and {1} is the simulator name.
				_autoStartUndeployableMsg = string.Format("The STB-DS cannot be autostarted by {1} because the Add-on configuration file cannot be deployed:\n\n{0}", undeployableReason, FlightSimulator.GetSimulatorName());
				SetCtrlState(AutoStartWidget, AutoStartUndeployableIcon, false);
			}
		}
		private void SetSimConnectServerWidgetState() {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.SetSimConnectServerWidgetState()");
			SimConnectServerDeployer simConnectDeployer = new SimConnectServerDeployer();
			string undeployableReason = null;
			if (simConnectDeployer.IsDeployable(ref undeployableReason)) {
				SetCtrlState(SimConnectWidget, SimConnectServerUndeployableIcon, true);
			} else {
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardConfigurator.SetSimConnectServerWidgetState() SimConnect Server Configuration Undeployable: {0}", undeployableReason);
				_simConnectServerUndeployableMsg = "The SimConnect server configuration cannot be deployed:\n\n" + undeployableReason;
				SetCtrlState(SimConnectWidget, SimConnectServerUndeployableIcon, false);
			}
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.SetSimConnectServerWidgetState()");
		}
		/// <summary>
		/// Each action is checked on if it can be deployed and off with its icon showing if not.
		/// Database compilation only needs the simulator installation to be found.
		/// </summary>
		private void SetCtrlsState() {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.SetCtrlsState");
			// The calls after the UT2 step set only Enabled, Checked and Visible. They don't touch
			// Location, so they can't disturb a collapse the UT2 step may already have applied.
			SetSimConnectServerWidgetState();
			SetInitialUt2CtrlState();
			SetSimContentWidgetsState();
			SetViewAiWidgetsState();
			SetAutoStartWidgetState();

			// For example, with no installation found, the compile box is disabled and unchecked,
			// its icon shows and the bottom warning appears. The other rows keep whatever their
			// own deployers decided.
			bool isSimInstalled = FileHelper.Instance.IsSimInstalled();
			SetCtrlState(CompileDatabaseWidget, DbUncompilableIcon, isSimInstalled);
			// The bottom warning icon and message appear only when the simulator is missing.
			SimInstalledIcon.Visible = !isSimInstalled;
			SimInstalledMsg.Visible = !isSimInstalled;
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.SetCtrlsState");
		}
		private void SetInitialUt2CtrlState() {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.SetInitialUt2CtrlState()");
			// The singleton config decides whether the UT2 row exists at all. Only when it is
			// supported is a Ut2Deployer consulted.
			StbDsConfigFile stbConfig = StbDsConfigFile.Instance;
			// When UT2 isn't supported, the checkbox is hidden and left unchecked.
			// UpdateUt2CtrlState then collapses the host controls, and because the checkbox is
			// hidden the offset is -70.
			if (!stbConfig.isUt2Supported) {
				Ut2UndeployableIcon.Visible = false;
				UT2Widget.Visible = false;
				UpdateUt2CtrlState();
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.SetInitialUt2CtrlState() Ut2 is not supported");
				return;
			}

			Ut2Deployer ut2Deployer = new Ut2Deployer(false);
			string undeployableReason = null;
			// This holds what IsDeployable returned. When it is true the checkbox is enabled and
			// checked, and the stored host is shown.
			bool isUt2Undeployable = ut2Deployer.IsDeployable(ref undeployableReason);
			// For example, when IsDeployable returns false the box stays unchecked and disabled,
			// so no CheckedChanged fires. The next call then collapses the host row by 42, moving
			// ViewAiWidget from 299 to 257.
			SetCtrlState(UT2Widget, Ut2UndeployableIcon, isUt2Undeployable);
			// Checking the box in SetCtrlState already raises CheckedChanged. This call covers the
			// case where Checked didn't change and no event fired. The guard in UpdateUt2CtrlState
			// keeps the two calls from moving controls twice.
			UpdateUt2CtrlState();
			if (isUt2Undeployable) {
				// The stored host is read only after a successful check, so an undeployable UT2
				// leaves the host box as the designer left it.
				string stbHost = ut2Deployer.GetStbHost();
				// Only a specific host is copied into the box. "anymachine" leaves it empty for
				// the user to fill in.
				if (stbHost != "anymachine") { // IE STB_HOST: anymachine
					stbPcCtrl.Text = stbHost;
				}
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardConfigurator.SetInitialUt2CtrlState stbPC:" + stbHost);
			}

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.SetInitialUt2CtrlState");
		}
		private void UpdateUt2CtrlState() {
			// stbPcLabel.Enabled records which layout is currently applied. The designer draws the
			// expanded layout with the label enabled. Repositioning only happens when Checked
			// differs from it, because the moves are relative and a repeated call would shift the
			// controls again.
			if (stbPcLabel.Enabled != UT2Widget.Checked) {
				// All the host controls follow Checked together, so the row is either fully shown
				// and editable or fully hidden.
				stbPcLabel.Enabled = UT2Widget.Checked;
				stbPcLabel.Visible = UT2Widget.Checked;
				stbPcCtrl.Enabled = UT2Widget.Checked;
				stbPcCtrl.Visible = UT2Widget.Checked;
				STBComputerNameHelp.Visible = UT2Widget.Checked;
				// The sign of the shift comes from UT2Widget.Checked, read again inside, which is
				// the same value just copied to the label.
				RepositionCtrlsBelowUt2();
			}
		}
		/// <summary>
		/// Shifts every control below the UT2 block and resizes the group box by the same amount.
		/// It must run exactly once per state change. For example, when unchecked the offset is -42
		/// and the box goes from 331 to 289; checking it again gives +42 and back to 331. When UT2
		/// is hidden the offset is -70 and the box becomes 261.
		/// </summary>
		private void RepositionCtrlsBelowUt2() {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardConfigurator.RepositionCtrlsBelowUt2");
			int offset;
			// Worked example: CommonSimContentWidget at 129 moves to 87 when unchecked and back to
			// 129 when rechecked. The SimConnect row at 25 and the UT2 row at 58 stay put.
			if (UT2Widget.Checked)
				offset = 42;    // The extra Y space required by the UT2 config label and text box
			else
				offset = -42;

			// A hidden checkbox is never checked here, so the base is -42. The extra -28 also
			// removes the UT2 row's space: CommonSimContentWidget goes from 129 to 59.
			if (!UT2Widget.Visible)
				offset -= 28;   // If not visible, we want it to look like there is no space for UT2 config label and text box

			// The SimConnect and UT2 rows sit above the host controls and never move.
			CommonSimContentWidget.Location = new System.Drawing.Point(CommonSimContentWidget.Location.X, CommonSimContentWidget.Location.Y + offset);
			// Each icon moves with its checkbox, so it stays on the same row, three pixels above
			// the checkbox's Y.
			SimContentUndeployableIcon.Location = new System.Drawing.Point(SimContentUndeployableIcon.Location.X, SimContentUndeployableIcon.Location.Y + offset);

			ViewAiWidget.Location = new System.Drawing.Point(ViewAiWidget.Location.X, ViewAiWidget.Location.Y + offset);
			ViewAiUndeployableIcon.Location = new System.Drawing.Point(ViewAiUndeployableIcon.Location.X, ViewAiUndeployableIcon.Location.Y + offset);

			CompileDatabaseWidget.Location = new System.Drawing.Point(CompileDatabaseWidget.Location.X, CompileDatabaseWidget.Location.Y + offset);
			DbUncompilableIcon.Location = new System.Drawing.Point(DbUncompilableIcon.Location.X, DbUncompilableIcon.Location.Y + offset);

			AutoStartWidget.Location = new System.Drawing.Point(AutoStartWidget.Location.X, AutoStartWidget.Location.Y + offset);
			AutoStartUndeployableIcon.Location = new System.Drawing.Point(AutoStartUndeployableIcon.Location.X, AutoStartUndeployableIcon.Location.Y + offset);

			CoreSimConfigWarning.Location = new System.Drawing.Point(CoreSimConfigWarning.Location.X, CoreSimConfigWarning.Location.Y + offset);

			// Changing the height by the same offset keeps the space under the last row constant.
			// For example, 331 minus 299 leaves 32 pixels below ViewAiWidget's top, and after
			// collapsing, 289 minus 257 is still 32.
			configBox.Height += offset;
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardConfigurator.RepositionCtrlsBelowUt2 offset:" + offset.ToString());
		}
		/// <summary>
		/// This keeps the rule that an action's icon is visible exactly when its checkbox is
		/// disabled. Available actions start checked and unavailable ones start unchecked.
		/// </summary>
		private void SetCtrlState(System.Windows.Forms.CheckBox ctrl, System.Windows.Forms.PictureBox icon, bool state) {
			// Enabled is set before Checked, so a CheckedChanged handler already sees the new
			// Enabled value. For UT2Widget that handler is UpdateUt2CtrlState.
			ctrl.Enabled = state;
			ctrl.Checked = state;
			icon.Visible = !state;
		}
		/// <summary>
		/// Records that Next closed the form, as opposed to the window being closed.
		/// </summary>
		private void NextButton_Click(object sender, EventArgs e) {
			// Assigned before Close, so the value is already in place when the form finishes
			// closing.
			_lastClick = ButtonClick.Next;
			Close();
		}
		/// <summary>
		/// These getters read the checkboxes directly. Their values reflect the constructor's
		/// defaults plus any change the user made.
		/// </summary>
		public bool IsSimConnectChecked() {
			return SimConnectWidget.Checked;
		}
		public bool IsCommonSimContentChecked() {
			return CommonSimContentWidget.Checked;
		}
		/// <summary>
		/// True only when UT2 is supported and deployable and the user left it checked. An
		/// unsupported UT2 leaves the hidden box unchecked.
		/// </summary>
		public bool IsUt2Checked() {
			return UT2Widget.Checked;
		}
		/// <summary>
		/// Reads the same checkbox as IsCommonSimContentChecked, so both methods always return the
		/// same value.
		/// </summary>
		public bool IsSimPluginChecked() {
			return CommonSimContentWidget.Checked;
		}
		public bool IsAiCameraChecked() {
			return ViewAiWidget.Checked;
		}
		public bool IsCompileChecked() {
			return CompileDatabaseWidget.Checked;
		}
		public bool IsAutostartChecked() {
			return AutoStartWidget.Checked;
		}
		/// <summary>
		/// Returns the text as typed, which may be empty. Nothing here validates it.
		/// </summary>
		public string GetStbPc() {
			return stbPcCtrl.Text;
		}
		/// <summary>
		/// Fires for user clicks and for the programmatic check in SetCtrlState. The layout guard
		/// makes a repeated call with an unchanged state do nothing.
		/// </summary>
		private void Ut2Ctrl_CheckedChanged(object sender, EventArgs e) {
			UpdateUt2CtrlState();
		}
		/// <summary>
		/// One ToolTip instance carries all texts below. The UT2, content, View AI and database
		/// texts come from WizardConfiguratorHelper; the rest are built here, some with the
		/// simulator name.
		/// </summary>
		private void CreateToolTips() {
			// Create the ToolTip and associate with the Form container.
			ToolTip ToolTipWidget = new ToolTip();

			// Set up the delays for the ToolTip.
			ToolTipWidget.AutoPopDelay = 10000;	// =10 secs =time to read at least twice when reading at 222 wpm
			// Waits 1 second before showing the next tooltip when the pointer moves between
			// controls.
			ToolTipWidget.ReshowDelay = 1000;

			ToolTipWidget.SetToolTip(STBComputerNameHelp, "Click for help with the STB Computer Name");
			ToolTipWidget.SetToolTip(CommonSimContentWidget, WizardConfiguratorHelper.addOnSimContentTT);
			ToolTipWidget.SetToolTip(SimContentUndeployableIcon, "Click the icon for more information about why the plugin and invisible aircraft are unavailable.");
			ToolTipWidget.SetToolTip(UT2Widget, WizardConfiguratorHelper.ut2TT);
			ToolTipWidget.SetToolTip(ViewAiWidget, WizardConfiguratorHelper.viewAiTT);
			ToolTipWidget.SetToolTip(ViewAiUndeployableIcon, "Click the icon for more information about why the View AI Camera is unavailable.");
			ToolTipWidget.SetToolTip(CompileDatabaseWidget, WizardConfiguratorHelper.compileDbTT);
			ToolTipWidget.SetToolTip(DbUncompilableIcon, "Click the icon for more information about why the Compile Database option is unavailable.");
			ToolTipWidget.SetToolTip(SimConnectWidget, string.Format("Configures the Simconnect Server so {0} can talk to applications on other computers such as the STB Client. If the configuration already exists, it is not changed.", FlightSimulator.GetSimulatorName()));
			ToolTipWidget.SetToolTip(SimConnectServerUndeployableIcon, "Click the icon for more information about why SimConnect Server cannot be configured.");

			// The same text is attached to both the host box and its label, so hovering over
			// either shows it.
			string stbPcTT = "Enter the TCP/IP IP address or the Windows computer name of the client computer that is running STB.  If a value is already present, then it was provided to this wizard on a previous occasion.  Click the information button for further help.";

			ToolTipWidget.SetToolTip(stbPcCtrl, stbPcTT);
			ToolTipWidget.SetToolTip(stbPcLabel, stbPcTT);
			ToolTipWidget.SetToolTip(AutoStartWidget, string.Format("Automatically starts STB-DS when {0} is started, so you can connect from STB on the client computer as soon as the simulator has finished loading.  Note that by default, STB-DS minimizes itself to the windows taskbar after starting.",FlightSimulator.GetSimulatorName()));

			// As with the host row, the label and the name it introduces share one tooltip.
			string simComputerNameTT = string.Format("This is the name of the {0} computer, i.e. the one you are using now!  The STB configuration wizard on the client computer will require this information.",FlightSimulator.GetSimulatorName());

			ToolTipWidget.SetToolTip(SimComputerNameLabel, simComputerNameTT);
			ToolTipWidget.SetToolTip(SimComputerNameWidget, simComputerNameTT);
		}
		private void STBComputerNameHelp_Click(object sender, EventArgs e) {
			// The relative path is resolved against the current working directory and opened with
			// the application associated with PDF files.
			Process.Start(@"Documentation\STB Computer Name.pdf");
		}
		private void DbUncompilableIcon_Click(object sender, EventArgs e) {
			// Database compilation is only unavailable when the installation isn't found, so a
			// fixed message is enough here.
			Language.Dialogue("The airport database cannot be compiled because the Prepar3D installation could not be found.", Language.MsgSeverity.Info, this);
		}
		/// <summary>
		/// The icon is visible only after a failed check, which also sets the message, so a click
		/// always shows a reason that has been filled in.
		/// </summary>
		private void SimConnectServerUndeployableIcon_Click(object sender, EventArgs e) {
			Language.Dialogue(_simConnectServerUndeployableMsg, Language.MsgSeverity.Info, this);
		}
		/// <summary>
		/// Same pattern as the SimConnect icon: the message was set in the failing branch of
		/// SetSimContentWidgetsState.
		/// </summary>
		private void SimContentUndeployableIcon_Click(object sender, EventArgs e) {
			Language.Dialogue(_simContentUndeployableMsg, Language.MsgSeverity.Info, this);
		}
		/// <summary>
		/// The message here was built with string.Format, so it also includes the simulator name.
		/// </summary>
		private void AutoStartUndeployableIcon_Click(object sender, EventArgs e) {
			Language.Dialogue(_autoStartUndeployableMsg, Language.MsgSeverity.Info, this);
		}
		private void ViewAiUndeployableIcon_Click(object sender, EventArgs e) {
			Language.Dialogue(_viewAiUndeployableMsg, Language.MsgSeverity.Info, this);
		}
		private void EnhViewAiUndeployableIcon_Click(object sender, EventArgs e) {
			Language.Dialogue(_enhViewAiUndeployableMsg, Language.MsgSeverity.Info, this);
		}
		private void Ut2UndeployableIcon_Click(object sender, EventArgs e) {
			Language.Dialogue("GHe", Language.MsgSeverity.Info, this);
		}
		/// <summary>
		/// Disposes the designer components only when called with disposing true, then lets the
		/// base form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is used by the visual studio designer 
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardConfigurator));
			this.NextButton = new System.Windows.Forms.Button();
			this.SimInstalledIcon = new System.Windows.Forms.PictureBox();
			this.SimInstalledMsg = new System.Windows.Forms.Label();
			this.SimConnectWidget = new System.Windows.Forms.CheckBox();
			this.UT2Widget = new System.Windows.Forms.CheckBox();
			this.CommonSimContentWidget = new System.Windows.Forms.CheckBox();
			this.ViewAiWidget = new System.Windows.Forms.CheckBox();
			this.CompileDatabaseWidget = new System.Windows.Forms.CheckBox();
			this.AutoStartWidget = new System.Windows.Forms.CheckBox();
			this.SimComputerNameWidget = new System.Windows.Forms.Label();
			this.SimComputerNameLabel = new System.Windows.Forms.Label();
			this.configBox = new System.Windows.Forms.GroupBox();
			this.ViewAiUndeployableIcon = new System.Windows.Forms.PictureBox();
			this.DbUncompilableIcon = new System.Windows.Forms.PictureBox();
			this.AutoStartUndeployableIcon = new System.Windows.Forms.PictureBox();
			this.SimContentUndeployableIcon = new System.Windows.Forms.PictureBox();
			this.SimConnectServerUndeployableIcon = new System.Windows.Forms.PictureBox();
			this.CoreSimConfigWarning = new System.Windows.Forms.TextBox();
			this.STBComputerNameHelp = new System.Windows.Forms.PictureBox();
			this.stbPcCtrl = new System.Windows.Forms.TextBox();
			this.stbPcLabel = new System.Windows.Forms.Label();
			this.Ut2UndeployableIcon = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.SimInstalledIcon)).BeginInit();
			this.configBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ViewAiUndeployableIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DbUncompilableIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AutoStartUndeployableIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SimContentUndeployableIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SimConnectServerUndeployableIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.STBComputerNameHelp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Ut2UndeployableIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// NextButton
			// 
			this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.NextButton.Location = new System.Drawing.Point(460, 475);
			this.NextButton.Name = "NextButton";
			this.NextButton.Size = new System.Drawing.Size(90, 26);
			this.NextButton.TabIndex = 53;
			this.NextButton.Text = "Next";
			this.NextButton.UseVisualStyleBackColor = false;
			this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
			// 
			// SimInstalledIcon
			// 
			this.SimInstalledIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SimInstalledIcon.Location = new System.Drawing.Point(12, 467);
			this.SimInstalledIcon.Name = "SimInstalledIcon";
			this.SimInstalledIcon.Size = new System.Drawing.Size(39, 34);
			this.SimInstalledIcon.TabIndex = 51;
			this.SimInstalledIcon.TabStop = false;
			this.SimInstalledIcon.Visible = false;
			// 
			// SimInstalledMsg
			// 
			this.SimInstalledMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SimInstalledMsg.AutoSize = true;
			this.SimInstalledMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.SimInstalledMsg.Location = new System.Drawing.Point(52, 473);
			this.SimInstalledMsg.Name = "SimInstalledMsg";
			this.SimInstalledMsg.Size = new System.Drawing.Size(207, 18);
			this.SimInstalledMsg.TabIndex = 50;
			this.SimInstalledMsg.Text = "{0} not found on this computer";
			this.SimInstalledMsg.Visible = false;
			// 
			// SimConnectWidget
			// 
			this.SimConnectWidget.AutoSize = true;
			this.SimConnectWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.SimConnectWidget.Location = new System.Drawing.Point(15, 25);
			this.SimConnectWidget.Name = "SimConnectWidget";
			this.SimConnectWidget.Size = new System.Drawing.Size(270, 22);
			this.SimConnectWidget.TabIndex = 54;
			this.SimConnectWidget.Text = "Configure the {0} SimConnect Server";
			this.SimConnectWidget.UseVisualStyleBackColor = true;
			// 
			// UT2Widget
			// 
			this.UT2Widget.AutoSize = true;
			this.UT2Widget.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.UT2Widget.Location = new System.Drawing.Point(15, 58);
			this.UT2Widget.Name = "UT2Widget";
			this.UT2Widget.Size = new System.Drawing.Size(323, 22);
			this.UT2Widget.TabIndex = 55;
			this.UT2Widget.Text = "Configure Ultimate Traffic 2 for use  with STB";
			this.UT2Widget.UseVisualStyleBackColor = true;
			this.UT2Widget.CheckedChanged += new System.EventHandler(this.Ut2Ctrl_CheckedChanged);
			// 
			// CommonSimContentWidget
			// 
			this.CommonSimContentWidget.AutoSize = true;
			this.CommonSimContentWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.CommonSimContentWidget.Location = new System.Drawing.Point(15, 129);
			this.CommonSimContentWidget.Name = "CommonSimContentWidget";
			this.CommonSimContentWidget.Size = new System.Drawing.Size(408, 22);
			this.CommonSimContentWidget.TabIndex = 56;
			this.CommonSimContentWidget.Text = "Deploy the Simulator Plug-in and WeltaTor Invisible Aircraft";
			this.CommonSimContentWidget.UseVisualStyleBackColor = true;
			// 
			// ViewAiWidget
			// 
			this.ViewAiWidget.AutoSize = true;
			this.ViewAiWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.ViewAiWidget.Location = new System.Drawing.Point(15, 299);
			this.ViewAiWidget.Name = "ViewAiWidget";
			this.ViewAiWidget.Size = new System.Drawing.Size(223, 22);
			this.ViewAiWidget.TabIndex = 57;
			this.ViewAiWidget.Text = "Configure the View AI Camera";
			this.ViewAiWidget.UseVisualStyleBackColor = true;
			// 
			// CompileDatabaseWidget
			// 
			this.CompileDatabaseWidget.AutoSize = true;
			this.CompileDatabaseWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.CompileDatabaseWidget.Location = new System.Drawing.Point(15, 195);
			this.CompileDatabaseWidget.Name = "CompileDatabaseWidget";
			this.CompileDatabaseWidget.Size = new System.Drawing.Size(220, 22);
			this.CompileDatabaseWidget.TabIndex = 58;
			this.CompileDatabaseWidget.Text = "Compile the Airport Database";
			this.CompileDatabaseWidget.UseVisualStyleBackColor = true;
			// 
			// AutoStartWidget
			// 
			this.AutoStartWidget.AutoSize = true;
			this.AutoStartWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.AutoStartWidget.Location = new System.Drawing.Point(15, 162);
			this.AutoStartWidget.Name = "AutoStartWidget";
			this.AutoStartWidget.Size = new System.Drawing.Size(258, 22);
			this.AutoStartWidget.TabIndex = 59;
			this.AutoStartWidget.Text = "Automatically start STB-DS with {0}";
			this.AutoStartWidget.UseVisualStyleBackColor = true;
			// 
			// SimComputerNameWidget
			// 
			this.SimComputerNameWidget.AutoSize = true;
			this.SimComputerNameWidget.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
			this.SimComputerNameWidget.Location = new System.Drawing.Point(10, 39);
			this.SimComputerNameWidget.Name = "SimComputerNameWidget";
			this.SimComputerNameWidget.Size = new System.Drawing.Size(78, 18);
			this.SimComputerNameWidget.TabIndex = 61;
			this.SimComputerNameWidget.Text = "Unknown";
			// 
			// SimComputerNameLabel
			// 
			this.SimComputerNameLabel.AutoSize = true;
			this.SimComputerNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.SimComputerNameLabel.Location = new System.Drawing.Point(12, 9);
			this.SimComputerNameLabel.Name = "SimComputerNameLabel";
			this.SimComputerNameLabel.Size = new System.Drawing.Size(477, 18);
			this.SimComputerNameLabel.TabIndex = 60;
			this.SimComputerNameLabel.Text = "{0} Computer Name (Required by the STB Client Configuration Wizard):";
			// 
			// configBox
			// 
			this.configBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.configBox.Controls.Add(this.ViewAiUndeployableIcon);
			this.configBox.Controls.Add(this.DbUncompilableIcon);
			this.configBox.Controls.Add(this.AutoStartUndeployableIcon);
			this.configBox.Controls.Add(this.SimContentUndeployableIcon);
			this.configBox.Controls.Add(this.SimConnectServerUndeployableIcon);
			this.configBox.Controls.Add(this.CoreSimConfigWarning);
			this.configBox.Controls.Add(this.STBComputerNameHelp);
			this.configBox.Controls.Add(this.stbPcCtrl);
			this.configBox.Controls.Add(this.stbPcLabel);
			this.configBox.Controls.Add(this.SimConnectWidget);
			this.configBox.Controls.Add(this.UT2Widget);
			this.configBox.Controls.Add(this.CommonSimContentWidget);
			this.configBox.Controls.Add(this.AutoStartWidget);
			this.configBox.Controls.Add(this.ViewAiWidget);
			this.configBox.Controls.Add(this.CompileDatabaseWidget);
			this.configBox.Controls.Add(this.Ut2UndeployableIcon);
			this.configBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.configBox.Location = new System.Drawing.Point(14, 91);
			this.configBox.Name = "configBox";
			this.configBox.Size = new System.Drawing.Size(536, 331);
			this.configBox.TabIndex = 62;
			this.configBox.TabStop = false;
			this.configBox.Text = "Configuration Actions";
			// 
			// ViewAiUndeployableIcon
			// 
			this.ViewAiUndeployableIcon.Image = ((System.Drawing.Image)(resources.GetObject("ViewAiUndeployableIcon.Image")));
			this.ViewAiUndeployableIcon.Location = new System.Drawing.Point(505, 296);
			this.ViewAiUndeployableIcon.Name = "ViewAiUndeployableIcon";
			this.ViewAiUndeployableIcon.Size = new System.Drawing.Size(25, 25);
			this.ViewAiUndeployableIcon.TabIndex = 73;
			this.ViewAiUndeployableIcon.TabStop = false;
			this.ViewAiUndeployableIcon.Click += new System.EventHandler(this.ViewAiUndeployableIcon_Click);
			// 
			// DbUncompilableIcon
			// 
			this.DbUncompilableIcon.Image = ((System.Drawing.Image)(resources.GetObject("DbUncompilableIcon.Image")));
			this.DbUncompilableIcon.Location = new System.Drawing.Point(505, 192);
			this.DbUncompilableIcon.Name = "DbUncompilableIcon";
			this.DbUncompilableIcon.Size = new System.Drawing.Size(25, 25);
			this.DbUncompilableIcon.TabIndex = 72;
			this.DbUncompilableIcon.TabStop = false;
			this.DbUncompilableIcon.Click += new System.EventHandler(this.DbUncompilableIcon_Click);
			// 
			// AutoStartUndeployableIcon
			// 
			this.AutoStartUndeployableIcon.Image = ((System.Drawing.Image)(resources.GetObject("AutoStartUndeployableIcon.Image")));
			this.AutoStartUndeployableIcon.Location = new System.Drawing.Point(505, 159);
			this.AutoStartUndeployableIcon.Name = "AutoStartUndeployableIcon";
			this.AutoStartUndeployableIcon.Size = new System.Drawing.Size(25, 25);
			this.AutoStartUndeployableIcon.TabIndex = 71;
			this.AutoStartUndeployableIcon.TabStop = false;
			this.AutoStartUndeployableIcon.Click += new System.EventHandler(this.AutoStartUndeployableIcon_Click);
			// 
			// SimContentUndeployableIcon
			// 
			this.SimContentUndeployableIcon.Image = ((System.Drawing.Image)(resources.GetObject("SimContentUndeployableIcon.Image")));
			this.SimContentUndeployableIcon.Location = new System.Drawing.Point(505, 126);
			this.SimContentUndeployableIcon.Name = "SimContentUndeployableIcon";
			this.SimContentUndeployableIcon.Size = new System.Drawing.Size(25, 25);
			this.SimContentUndeployableIcon.TabIndex = 70;
			this.SimContentUndeployableIcon.TabStop = false;
			this.SimContentUndeployableIcon.Click += new System.EventHandler(this.SimContentUndeployableIcon_Click);
			// 
			// SimConnectServerUndeployableIcon
			// 
			this.SimConnectServerUndeployableIcon.Image = ((System.Drawing.Image)(resources.GetObject("SimConnectServerUndeployableIcon.Image")));
			this.SimConnectServerUndeployableIcon.Location = new System.Drawing.Point(505, 22);
			this.SimConnectServerUndeployableIcon.Name = "SimConnectServerUndeployableIcon";
			this.SimConnectServerUndeployableIcon.Size = new System.Drawing.Size(25, 25);
			this.SimConnectServerUndeployableIcon.TabIndex = 69;
			this.SimConnectServerUndeployableIcon.TabStop = false;
			this.SimConnectServerUndeployableIcon.Click += new System.EventHandler(this.SimConnectServerUndeployableIcon_Click);
			// 
			// CoreSimConfigWarning
			// 
			this.CoreSimConfigWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CoreSimConfigWarning.Location = new System.Drawing.Point(15, 233);
			this.CoreSimConfigWarning.Multiline = true;
			this.CoreSimConfigWarning.Name = "CoreSimConfigWarning";
			this.CoreSimConfigWarning.ReadOnly = true;
			this.CoreSimConfigWarning.Size = new System.Drawing.Size(433, 57);
			this.CoreSimConfigWarning.TabIndex = 67;
			this.CoreSimConfigWarning.Text = resources.GetString("CoreSimConfigWarning.Text");
			this.CoreSimConfigWarning.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// STBComputerNameHelp
			// 
			this.STBComputerNameHelp.Image = ((System.Drawing.Image)(resources.GetObject("STBComputerNameHelp.Image")));
			this.STBComputerNameHelp.Location = new System.Drawing.Point(505, 87);
			this.STBComputerNameHelp.Name = "STBComputerNameHelp";
			this.STBComputerNameHelp.Size = new System.Drawing.Size(25, 25);
			this.STBComputerNameHelp.TabIndex = 65;
			this.STBComputerNameHelp.TabStop = false;
			this.STBComputerNameHelp.Click += new System.EventHandler(this.STBComputerNameHelp_Click);
			// 
			// stbPcCtrl
			// 
			this.stbPcCtrl.Location = new System.Drawing.Point(252, 88);
			this.stbPcCtrl.Name = "stbPcCtrl";
			this.stbPcCtrl.Size = new System.Drawing.Size(225, 24);
			this.stbPcCtrl.TabIndex = 64;
			// 
			// stbPcLabel
			// 
			this.stbPcLabel.AutoSize = true;
			this.stbPcLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.stbPcLabel.Location = new System.Drawing.Point(11, 88);
			this.stbPcLabel.Name = "stbPcLabel";
			this.stbPcLabel.Size = new System.Drawing.Size(196, 18);
			this.stbPcLabel.TabIndex = 63;
			this.stbPcLabel.Text = "STB Client Computer Name:";
			// 
			// Ut2UndeployableIcon
			// 
			this.Ut2UndeployableIcon.Image = ((System.Drawing.Image)(resources.GetObject("Ut2UndeployableIcon.Image")));
			this.Ut2UndeployableIcon.Location = new System.Drawing.Point(505, 55);
			this.Ut2UndeployableIcon.Name = "Ut2UndeployableIcon";
			this.Ut2UndeployableIcon.Size = new System.Drawing.Size(25, 25);
			this.Ut2UndeployableIcon.TabIndex = 75;
			this.Ut2UndeployableIcon.TabStop = false;
			this.Ut2UndeployableIcon.Click += new System.EventHandler(this.Ut2UndeployableIcon_Click);
			// 
			// WizardConfigurator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(562, 512);
			this.Controls.Add(this.configBox);
			this.Controls.Add(this.SimComputerNameWidget);
			this.Controls.Add(this.SimComputerNameLabel);
			this.Controls.Add(this.NextButton);
			this.Controls.Add(this.SimInstalledIcon);
			this.Controls.Add(this.SimInstalledMsg);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(578, 551);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(578, 551);
			this.Name = "WizardConfigurator";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "STB-DS Configuration Wizard, Step 1 of 2";
			((System.ComponentModel.ISupportInitialize)(this.SimInstalledIcon)).EndInit();
			this.configBox.ResumeLayout(false);
			this.configBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ViewAiUndeployableIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DbUncompilableIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AutoStartUndeployableIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SimContentUndeployableIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SimConnectServerUndeployableIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.STBComputerNameHelp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Ut2UndeployableIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
