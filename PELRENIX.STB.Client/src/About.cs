/*
 * Shows the Help > About dialogue. The designer builds four labels and an OK button, and the
 * constructor then fills them from the application's product name, version and company and from
 * the simulator name. OK, Enter or Escape closes the window.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Help > About: the product, its version and the simulator it is built for.
    /// </summary>
    public sealed class About : Form
    {
        private Label ProductLabel;
        private Label VersionLabel;
        private Label SimulatorLabel;
        private Label CompanyLabel;
        private Button OKButton;
        private System.ComponentModel.IContainer components = null;

        public About()
        {
            InitializeComponent();
            ProductLabel.Text = Application.ProductName;
            // The designer text "Version {0}" is the format template, so this has to run after
            // InitializeComponent; a product version of 2.1 gives "Version 2.1".
            VersionLabel.Text = string.Format(VersionLabel.Text, Application.ProductVersion);
            // "For {0}" receives whatever name FlightSimulator.GetSimulatorName returns.
            SimulatorLabel.Text = string.Format(SimulatorLabel.Text, FlightSimulator.GetSimulatorName());
            CompanyLabel.Text = Application.CompanyName;
        }

        private void OKButton_Click(object sender, EventArgs e) { Close(); }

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
            this.ProductLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.SimulatorLabel = new System.Windows.Forms.Label();
            this.CompanyLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProductLabel
            // 
            this.ProductLabel.AutoSize = true;
            this.ProductLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.ProductLabel.Location = new System.Drawing.Point(12, 12);
            this.ProductLabel.Name = "ProductLabel";
            this.ProductLabel.Size = new System.Drawing.Size(90, 20);
            this.ProductLabel.TabIndex = 0;
            this.ProductLabel.Text = "STB Client";
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(12, 42);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(60, 13);
            this.VersionLabel.TabIndex = 1;
            this.VersionLabel.Text = "Version {0}";
            // 
            // SimulatorLabel
            // 
            this.SimulatorLabel.AutoSize = true;
            this.SimulatorLabel.Location = new System.Drawing.Point(12, 62);
            this.SimulatorLabel.Name = "SimulatorLabel";
            this.SimulatorLabel.Size = new System.Drawing.Size(60, 13);
            this.SimulatorLabel.TabIndex = 2;
            this.SimulatorLabel.Text = "For {0}";
            // 
            // CompanyLabel
            // 
            this.CompanyLabel.AutoSize = true;
            this.CompanyLabel.Location = new System.Drawing.Point(12, 82);
            this.CompanyLabel.Name = "CompanyLabel";
            this.CompanyLabel.Size = new System.Drawing.Size(60, 13);
            this.CompanyLabel.TabIndex = 3;
            this.CompanyLabel.Text = "";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(217, 110);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // About
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(304, 145);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CompanyLabel);
            this.Controls.Add(this.SimulatorLabel);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.ProductLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
