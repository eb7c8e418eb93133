/*
 * Sets the level of the shared trace switch and keeps the choice for later runs. The constructor
 * lists every TraceLevel name and preselects the switch's current level. OK changes the running
 * switch before it touches the process's configuration file, so a failed save only brings a
 * warning. Cancel or Escape closes with nothing changed.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Debug > Trace settings: picks the TraceStbFamily level. OK applies it to the running trace
    /// switch and writes it to the program's .config file through TraceConfigFile, so it also
    /// holds at the next start.
    /// </summary>
    public sealed class TraceLogUI : Form
    {
        private Label LevelLabel;
        private ComboBox LevelCtrl;
        private Label TraceFileLabel;
        private Button OKButton;
        private Button MyCancelButton;
        private System.ComponentModel.IContainer components = null;

        public TraceLogUI()
        {
            InitializeComponent();
            LevelCtrl.Items.AddRange(Enum.GetNames(typeof(TraceLevel)));
            // The items are the enum names, so ToString matches one of them; for example, Info
            // preselects "Info".
            LevelCtrl.SelectedItem = TraceLogEx.traceSwitch.Level.ToString();
            // The designer text "Trace file: {0}" is a format pattern, so it must keep its {0}
            // placeholder.
            TraceFileLabel.Text = string.Format(TraceFileLabel.Text, TraceLogEx.GetTraceFilePath());
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            string level = (string)LevelCtrl.SelectedItem;
            // With nothing selected, OK just closes and changes nothing.
            if (level == null)
            {
                Close();
                return;
            }

            // Parse cannot fail, because the items came from Enum.GetNames.
            TraceLogEx.traceSwitch.Level = (TraceLevel)Enum.Parse(typeof(TraceLevel), level);

            string configPath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            try
            {
                TraceConfigFile configFile = new TraceConfigFile(configPath);
                // A nonzero return code means the level was not saved; it is shown in the warning.
                int rc = configFile.UpdateTraceLevel(level, true);
                if (rc != 0)
                    Language.Dialogue(string.Format("The trace level is applied now, but it could not be saved to {0} (return code {1}).", configPath, rc), Language.MsgSeverity.Warning, this);
            }
            catch (Exception ex)
            {
                // A missing or unexpected configuration file still leaves the new level in force
                // for this run.
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("TraceLogUI.OKButton_Click: {0}", ex);
                Language.Dialogue(string.Format("The trace level is applied now, but it could not be saved to {0}:\n\n{1}", configPath, ex.Message), Language.MsgSeverity.Warning, this);
            }
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e) { Close(); }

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
            this.LevelLabel = new System.Windows.Forms.Label();
            this.LevelCtrl = new System.Windows.Forms.ComboBox();
            this.TraceFileLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LevelLabel
            // 
            this.LevelLabel.AutoSize = true;
            this.LevelLabel.Location = new System.Drawing.Point(12, 15);
            this.LevelLabel.Name = "LevelLabel";
            this.LevelLabel.Size = new System.Drawing.Size(60, 13);
            this.LevelLabel.TabIndex = 0;
            this.LevelLabel.Text = "Trace level";
            // 
            // LevelCtrl
            // 
            this.LevelCtrl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LevelCtrl.FormattingEnabled = true;
            this.LevelCtrl.Location = new System.Drawing.Point(90, 12);
            this.LevelCtrl.Name = "LevelCtrl";
            this.LevelCtrl.Size = new System.Drawing.Size(121, 21);
            this.LevelCtrl.TabIndex = 1;
            // 
            // TraceFileLabel
            // 
            this.TraceFileLabel.Location = new System.Drawing.Point(12, 42);
            this.TraceFileLabel.Name = "TraceFileLabel";
            this.TraceFileLabel.Size = new System.Drawing.Size(360, 30);
            this.TraceFileLabel.TabIndex = 2;
            this.TraceFileLabel.Text = "Trace file: {0}";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(216, 80);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(297, 80);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
            this.MyCancelButton.TabIndex = 4;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // TraceLogUI
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(384, 115);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.TraceFileLabel);
            this.Controls.Add(this.LevelCtrl);
            this.Controls.Add(this.LevelLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TraceLogUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trace Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
