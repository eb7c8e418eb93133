/*
 * Modal dialogue with a 0 to 100 slider whose live value is echoed in a label beside it. Only OK
 * copies the slider into _trafficVolume and raises changesCommitted; Cancel, Esc or the close box
 * leave both untouched, so the caller checks changesCommitted before reading trafficVolume.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Asks what share of the simulator's AI traffic to keep. The caller deletes
    /// (100 - trafficVolume) percent of the active AI when changesCommitted is true.
    /// </summary>
    public sealed class OptimiseAIByVolume : Form
    {
        private bool _changesCommitted;
        /// <summary>
        /// Starts at 100, matching the slider's initial value, so an uncommitted dialogue reports
        /// keeping all traffic.
        /// </summary>
        private int _trafficVolume = 100;
        private Button OKButton;
        private Button MyCancelButton;
        private Label VolumeLabel;
        private TrackBar VolumeCtrl;
        private Label VolumeValueLabel;
        private System.ComponentModel.IContainer components = null;

        public bool changesCommitted => _changesCommitted;
        /// <summary>
        /// Percentage of the current AI traffic to keep, 0 to 100.
        /// </summary>
        public int trafficVolume => _trafficVolume;

        public OptimiseAIByVolume()
        {
            InitializeComponent();
            // Syncs the label with the slider after setup; later moves update it through
            // ValueChanged.
            ShowVolume();
        }

        private void ShowVolume()
        {
            VolumeValueLabel.Text = string.Format("{0}%", VolumeCtrl.Value);
        }

        private void VolumeCtrl_ValueChanged(object sender, EventArgs e)
        {
            ShowVolume();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Example: slider moved to 70 then OK gives trafficVolume 70; the slider's range keeps
            // it within 0 to 100.
            _trafficVolume = VolumeCtrl.Value;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("OptimiseAIByVolume.OKButton_Click trafficVolume:{0}", _trafficVolume);
            _changesCommitted = true;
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
            this.OKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.VolumeLabel = new System.Windows.Forms.Label();
            this.VolumeCtrl = new System.Windows.Forms.TrackBar();
            this.VolumeValueLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.VolumeCtrl)).BeginInit();
            this.SuspendLayout();
            // 
            // VolumeLabel
            // 
            this.VolumeLabel.AutoSize = true;
            this.VolumeLabel.Location = new System.Drawing.Point(12, 12);
            this.VolumeLabel.Name = "VolumeLabel";
            this.VolumeLabel.Size = new System.Drawing.Size(220, 13);
            this.VolumeLabel.TabIndex = 0;
            this.VolumeLabel.Text = "Percentage of the active AI traffic to keep:";
            // 
            // VolumeCtrl
            // 
            this.VolumeCtrl.LargeChange = 10;
            this.VolumeCtrl.Location = new System.Drawing.Point(12, 32);
            this.VolumeCtrl.Maximum = 100;
            this.VolumeCtrl.Name = "VolumeCtrl";
            this.VolumeCtrl.Size = new System.Drawing.Size(220, 45);
            this.VolumeCtrl.SmallChange = 5;
            this.VolumeCtrl.TabIndex = 1;
            this.VolumeCtrl.TickFrequency = 10;
            this.VolumeCtrl.Value = 100;
            this.VolumeCtrl.ValueChanged += new System.EventHandler(this.VolumeCtrl_ValueChanged);
            // 
            // VolumeValueLabel
            // 
            this.VolumeValueLabel.AutoSize = true;
            this.VolumeValueLabel.Location = new System.Drawing.Point(238, 36);
            this.VolumeValueLabel.Name = "VolumeValueLabel";
            this.VolumeValueLabel.Size = new System.Drawing.Size(33, 13);
            this.VolumeValueLabel.TabIndex = 2;
            this.VolumeValueLabel.Text = "100%";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(115, 90);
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
            this.MyCancelButton.Location = new System.Drawing.Point(196, 90);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
            this.MyCancelButton.TabIndex = 4;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OptimiseAIByVolume
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(287, 125);
            this.Controls.Add(this.VolumeValueLabel);
            this.Controls.Add(this.VolumeCtrl);
            this.Controls.Add(this.VolumeLabel);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptimiseAIByVolume";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traffic Optimisation by Volume";
            ((System.ComponentModel.ISupportInitialize)(this.VolumeCtrl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
