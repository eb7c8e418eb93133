/*
 * Asks whether the simulator runs on this computer or on another one. Remote is pre-selected when
 * FileHelper.FindSimConnect returns something, and local otherwise. Other steps read the answer
 * through UserSelectedLocalSim. Next records the click in the base class and closes the form.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Wizard;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// First step of the client's configuration wizard: is the simulator on this computer or on
    /// another one? The wizard skips the connection step when the simulator is local.
    /// </summary>
    public class WizardModeSelector : WizardBase
    {
        private Label Title;
        private RadioButton LocalSimCtrl;
        private RadioButton RemoteSimCtrl;
        private Button NextButton;
        private System.ComponentModel.IContainer components = null;

        public WizardModeSelector()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardModeSelector.ctor()");

            InitializeComponent();

            // The designer captions hold a {0} placeholder for the simulator name.
            Title.Text = string.Format(Title.Text, FlightSimulator.GetSimulatorName());
            LocalSimCtrl.Text = string.Format(LocalSimCtrl.Text, FlightSimulator.GetSimulatorName());
            RemoteSimCtrl.Text = string.Format(RemoteSimCtrl.Text, FlightSimulator.GetSimulatorName());

            // A SimConnect.cfg found for the client means the simulator is remote, so that mode is
            // offered first.
            bool isRemote = FileHelper.FindSimConnect() != null;
            // Both radio buttons are set explicitly, so exactly one starts checked; the designer
            // checks neither.
            RemoteSimCtrl.Checked = isRemote;
            LocalSimCtrl.Checked = !isRemote;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardModeSelector.ctor() isRemote:{0}", isRemote);
        }

        /// <summary>
        /// Read live from the radio button, so the configurator and status steps see the user's
        /// latest change whenever they ask.
        /// </summary>
        public bool UserSelectedLocalSim()
        {
            return LocalSimCtrl.Checked;
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            // Recorded before Close so it is known once ShowDialog returns.
            _lastClick = ButtonClick.Next;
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
        private void InitializeComponent()
        {
            this.Title = new System.Windows.Forms.Label();
            this.LocalSimCtrl = new System.Windows.Forms.RadioButton();
            this.RemoteSimCtrl = new System.Windows.Forms.RadioButton();
            this.NextButton = new System.Windows.Forms.Button();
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
            this.Title.Text = "Where does {0} run?";
            // 
            // LocalSimCtrl
            // 
            this.LocalSimCtrl.AutoSize = true;
            this.LocalSimCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.LocalSimCtrl.Location = new System.Drawing.Point(30, 60);
            this.LocalSimCtrl.Name = "LocalSimCtrl";
            this.LocalSimCtrl.Size = new System.Drawing.Size(250, 20);
            this.LocalSimCtrl.TabIndex = 1;
            this.LocalSimCtrl.TabStop = true;
            this.LocalSimCtrl.Text = "{0} runs on this computer";
            this.LocalSimCtrl.UseVisualStyleBackColor = true;
            // 
            // RemoteSimCtrl
            // 
            this.RemoteSimCtrl.AutoSize = true;
            this.RemoteSimCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.RemoteSimCtrl.Location = new System.Drawing.Point(30, 90);
            this.RemoteSimCtrl.Name = "RemoteSimCtrl";
            this.RemoteSimCtrl.Size = new System.Drawing.Size(250, 20);
            this.RemoteSimCtrl.TabIndex = 2;
            this.RemoteSimCtrl.Text = "{0} runs on another computer";
            this.RemoteSimCtrl.UseVisualStyleBackColor = true;
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NextButton.Location = new System.Drawing.Point(386, 147);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(86, 23);
            this.NextButton.TabIndex = 3;
            this.NextButton.Text = "Next";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // WizardModeSelector
            // 
            this.AcceptButton = this.NextButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 182);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.RemoteSimCtrl);
            this.Controls.Add(this.LocalSimCtrl);
            this.Controls.Add(this.Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardModeSelector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "STB Configuration Wizard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
