/*
 * Collects the name or IP address of the simulator computer for a configuration wizard page, using
 * any existing SimConnect client configuration to prefill the entry. The constructor loads that
 * configuration into the text box, and every edit recomputes whether a save is needed. Next runs
 * validation, which can reconcile the entry with the name already in the file before the page
 * closes. The host then reads the closing button, the save flag, the save result and a deployer,
 * all taken from whatever text validation left in the box.
 */
namespace PELRENIX.STB.Client
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using PELRENIX.STB.Messages;
    using PELRENIX.STB.Deployer;
    using PELRENIX.STB.Wizard;
    using PELRENIX.STB.Simulator.Names;
    using PELRENIX.Simulator.Objects;

    public class WizardRemoteConnection : WizardBase
    {
        #region Attributes
        /// <summary>
        /// Save flag read through SimConnectRequiresSave; set by the constructor, then recomputed
        /// on each text change.
        /// </summary>
        bool _requiresSave;
        string _originalSimPcName;
        /// <summary>
        /// Shared configuration object: loaded in the constructor, compared in validation and
        /// written by SaveSimConnectCfg.
        /// </summary>
        SimConnectClientConfig _simConnectCfg = new SimConnectClientConfig();
        ToolTip _toolTips = new ToolTip();

        #endregion


        #region Standard Code
        private Button NextButton;
        private Button PreviousButton;
        private Label Title;
        private System.ComponentModel.IContainer components = null;
        private TextBox SimComputerNameCtrl;
        private Label ComputerNameLabel;
        private Label Prerequisite;
        private LinkLabel linkLabel1;
        private PictureBox ComputerNameHelpIcon;

        public WizardRemoteConnection()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardRemoteConnection.ctor()");

            // Must run before the caption lines below, because the designer texts hold a {0}
            // placeholder that is filled with the simulator name.
            InitializeComponent();

            // Plug-in the Simulator Name to the captions.
            Title.Text = string.Format(Title.Text, FlightSimulator.GetSimulatorName());
            ComputerNameLabel.Text = string.Format(ComputerNameLabel.Text, FlightSimulator.GetSimulatorName());
            Prerequisite.Text = string.Format(Prerequisite.Text, FlightSimulator.GetSimulatorName());
            // Tool tip for main help
            _toolTips.SetToolTip(ComputerNameHelpIcon, "Click for help with the STB-DS Computer Name.");
            // Tool Tip for Text Box.
            string simComputerName_ToolTip = string.Format("Enter the Computer Name (recommended) or the IP Address of the {0} computer.  Press the information button for further assistance.", FlightSimulator.GetSimulatorName()); ;
            _toolTips.SetToolTip(ComputerNameLabel, simComputerName_ToolTip);
            _toolTips.SetToolTip(SimComputerNameCtrl, simComputerName_ToolTip);

            // Get Simulator Connect Configuration
            bool simConnectCfgIsValid = _simConnectCfg.Load();

            // Initialise the SimComputerWidget
            _simConnectCfg.InitialiseSimComputerWidget(SimComputerNameCtrl);

            // Save ths original otherwise monitor if alter for change.
            _originalSimPcName = SimComputerNameCtrl.Text;
            // Until the first edit, the flag mirrors whether Load reported a valid configuration
            // rather than whether the text differs.
            _requiresSave = simConnectCfgIsValid;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.ctor()");
        }
        private void SimComputerNameCtrl_TextChanged(object sender, EventArgs e)
        {
            // This comparison is case-sensitive, while validation ignores case. For example, a
            // file name "SIMPC" and typed "simpc" mark a save as needed, yet validation sees them
            // as matching and shows no prompt.
            if (_simConnectCfg.simComputerName != SimComputerNameCtrl.Text)
                _requiresSave = true;
            else
                _requiresSave = false;
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardRemoteConnection.NextButton()");

            // On failure the form stays open and _lastClick is left unchanged.
            bool ok = ValidateStbPc();
            if (!ok)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.NextButton() Returning to Dialogue.");
                return;
            }

            // Recorded before Close so the wizard host can tell which button dismissed the page.
            _lastClick = ButtonClick.Next;
            this.Close();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.NextButton()");
        }

        private void PreviousButton_Click(object sender, EventArgs e)
            {
            _lastClick = ButtonClick.Previous;
            this.Close();
        }

        public override void SetTitle(int index, int totalPanels)
        {
            // Replaces the designer's partial caption; for example, index 2 of 5 gives "STB
            // Configuration Wizard, Step 2 of 5".
            this.Text = string.Format("{0}, Step {1} of {2}", "STB Configuration Wizard", index, totalPanels);
        }

        public bool SimConnectRequiresSave()
        {
            return _requiresSave;
        }

        public bool SaveSimConnectCfg()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardRemoteConnection.SaveSimConnectCfg() RequiresSave:" + _requiresSave.ToString());

            // Copies the current text box value into the configuration before saving, so a name
            // restored by the No choice in validation is the one written. The result is whatever
            // Save returns.
            _simConnectCfg.SetSimComputerName(SimComputerNameCtrl);
            bool ok = _simConnectCfg.Save();
            
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardRemoteConnection.SaveSimConnectCfg() SimComputer:{0}, Saved:{1}.", SimComputerNameCtrl.Text, ok);
            return ok;

        }

        public StbExeConfigDeployer GetStbExeConfigDeployer()
        {
            // Built from the live text box, so it reflects any value validation put there.
            StbExeConfigDeployer deploy = new StbExeConfigDeployer(SimComputerNameCtrl.Text);
            return deploy;
        }
        #endregion


        #region Overrides

     
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Relative path, resolved against the process working directory and opened with the
            // shell's default handler.
            System.Diagnostics.Process.Start(@"Documentation\CS Guide.pdf");
        }

        /// <summary>
        /// Rules in order: an empty entry warns and fails; an entry with any space warns and fails;
        /// a missing configuration file passes. Otherwise, a name that differs from the file's
        /// name, ignoring case, prompts the user to keep the new name, take the file's name, or
        /// stay on the page.
        /// </summary>
        private bool ValidateStbPc()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardRemoteConnection.Validate()");

            #region Validate and ensure simulator name does not contain spaces

            if (string.IsNullOrEmpty(SimComputerNameCtrl.Text))
            {
                string m = string.Format("You must specify a value for the {0} computer name before you can continue.", FlightSimulator.GetSimulatorName()); 
                Language.Dialogue(m, Language.MsgSeverity.Warning, this);
                return false;
            }
            else if (SimComputerNameCtrl.Text.Contains(" "))
            {
                string m = string.Format("The {0} computer name cannot contain spaces.", FlightSimulator.GetSimulatorName()); 
                Language.Dialogue(m, Language.MsgSeverity.Warning, this);
                return false;
            }
            #endregion

            #region Simulator SimConnect Configuration FileDoes not exist
            // With no existing file there is nothing to reconcile, so any non-empty name without
            // spaces is accepted.
            if (!_simConnectCfg.Exists())
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.Validate() true, No Simconnect.cfg");
                return true;
            }
                #endregion
            // else
            #region Validate and check whether the entered simulator name different to file from previous install.

            string cfg_simComputerName = _simConnectCfg.simComputerName;
            string new_simComputerName = SimComputerNameCtrl.Text;


            // Case-insensitive, so "SimPC" against "SIMPC" counts as a match and skips the prompt.
            if (cfg_simComputerName.ToUpper() != new_simComputerName.ToUpper())
            {
                string m = string.Format("The SimConnect client configuration file already has a {0} computer name value that is different to the one you just provided in the Configuration Wizard." +
                    "\r\n\r\nExisting {0} computer name in the file: {1} " +
                    "\r\nNew computer name you entered in the Wizard: {2} " +
                    "\r\n\r\nDo you wish the use your new value , the existing value from the client configuration file, or return to the previous dialog?" +
                    "\r\n\r\nClick Yes use the computer name name you provided ({2})." +
                    "\r\nClick No to use the existing value from the configuration file ({1})." +
                    "\r\nClick Cancel to return to the previous dialog.",
                    FlightSimulator.GetShortSimulatorName(),
                    cfg_simComputerName,
                    new_simComputerName);

                // Prompt the user
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardRemoteConnection.Validate() User choose ");
                var buttons = MessageBoxButtons.YesNoCancel;
                var result = MessageBox.Show(this, m, "SuperTrafficBoard", buttons, MessageBoxIcon.Question);
                switch (result)
                {
                    case DialogResult.Yes:
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.Validate() Yes, true");
                        // Keeps the typed name; the save flag stays true from the earlier text
                        // change.
                        return true;    // Perform Save

                    case DialogResult.No:
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.Validate() No, true");
                        // Setting Text raises TextChanged, which now finds the values equal and
                        // clears the save flag; execution then falls through to return true.
                        SimComputerNameCtrl.Text = _simConnectCfg.simComputerName;  // Replace with value
                        break;

                    case DialogResult.Cancel:
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.Validate() Cancel, false");
                        // Returning false keeps the page open so the user can edit the name.
                        return false;    // Too bad, I'll have to change it.
                }
            }
           #endregion
            // else
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardRemoteConnection.Validate() true, values match");
            return true;
        }
        #endregion

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Opened the same way as the link label's document, relative to the working directory.
            System.Diagnostics.Process.Start(@"Documentation\STB-DS Computer Name.pdf");
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the title, label and prerequisite texts keep a {0} placeholder that the
        /// constructor fills, and the window caption is completed by SetTitle.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardRemoteConnection));
            this.NextButton = new System.Windows.Forms.Button();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.Title = new System.Windows.Forms.Label();
            this.SimComputerNameCtrl = new System.Windows.Forms.TextBox();
            this.ComputerNameLabel = new System.Windows.Forms.Label();
            this.Prerequisite = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.ComputerNameHelpIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ComputerNameHelpIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(586, 187);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(86, 23);
            this.NextButton.TabIndex = 5;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // PreviousButton
            // 
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviousButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PreviousButton.Location = new System.Drawing.Point(493, 187);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(87, 23);
            this.PreviousButton.TabIndex = 7;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.Location = new System.Drawing.Point(12, 19);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(484, 20);
            this.Title.TabIndex = 8;
            this.Title.Text = "Configuring STB for connection to {0} running on another computer:";
            // 
            // SimComputerNameCtrl
            // 
            this.SimComputerNameCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SimComputerNameCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SimComputerNameCtrl.Location = new System.Drawing.Point(351, 134);
            this.SimComputerNameCtrl.Name = "SimComputerNameCtrl";
            this.SimComputerNameCtrl.Size = new System.Drawing.Size(287, 26);
            this.SimComputerNameCtrl.TabIndex = 9;
            this.SimComputerNameCtrl.TextChanged += new System.EventHandler(this.SimComputerNameCtrl_TextChanged);
            // 
            // ComputerNameLabel
            // 
            this.ComputerNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ComputerNameLabel.AutoSize = true;
            this.ComputerNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComputerNameLabel.Location = new System.Drawing.Point(12, 137);
            this.ComputerNameLabel.Name = "ComputerNameLabel";
            this.ComputerNameLabel.Size = new System.Drawing.Size(248, 20);
            this.ComputerNameLabel.TabIndex = 10;
            this.ComputerNameLabel.Text = "{0} Computer Name or IP Address";
            // 
            // Prerequisite
            // 
            this.Prerequisite.AutoSize = true;
            this.Prerequisite.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Prerequisite.Location = new System.Drawing.Point(12, 49);
            this.Prerequisite.Name = "Prerequisite";
            this.Prerequisite.Size = new System.Drawing.Size(584, 20);
            this.Prerequisite.TabIndex = 12;
            this.Prerequisite.Text = "Before continuing, please ensure you have installed STB-DS on the {0} Computer.";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel1.Location = new System.Drawing.Point(12, 78);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(228, 20);
            this.linkLabel1.TabIndex = 13;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Click here for more information,";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // ComputerNameHelpIcon
            // 
            this.ComputerNameHelpIcon.Image = ((System.Drawing.Image)(resources.GetObject("ComputerNameHelpIcon.Image")));
            this.ComputerNameHelpIcon.Location = new System.Drawing.Point(645, 134);
            this.ComputerNameHelpIcon.Name = "ComputerNameHelpIcon";
            this.ComputerNameHelpIcon.Size = new System.Drawing.Size(27, 25);
            this.ComputerNameHelpIcon.TabIndex = 14;
            this.ComputerNameHelpIcon.TabStop = false;
            this.ComputerNameHelpIcon.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // WizardRemoteConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 221);
            this.Controls.Add(this.ComputerNameHelpIcon);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.Prerequisite);
            this.Controls.Add(this.ComputerNameLabel);
            this.Controls.Add(this.SimComputerNameCtrl);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.NextButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(700, 260);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 260);
            this.Name = "WizardRemoteConnection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB Configuration Wizard, Step 2 of ";
            ((System.ComponentModel.ISupportInitialize)(this.ComputerNameHelpIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }

    
}
