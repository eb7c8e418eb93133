/*
 * Shows the installed product name and version, with a button that opens the support forum through
 * HelpHelper. The forum button leaves the window open; OK, Enter or Escape closes it.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Help > Updater: shows the installed version and opens the support forum, where updates
    /// are published.
    /// </summary>
    public sealed class AboutUpdates : Form
    {
        private Label VersionLabel;
        private Label UpdatesLabel;
        private Button ForumButton;
        private Button OKButton;
        private System.ComponentModel.IContainer components = null;

        public AboutUpdates()
        {
            InitializeComponent();
            // Fills the designer template "Installed: {0} version {1}" with the product name and
            // then the version, so it must follow InitializeComponent.
            VersionLabel.Text = string.Format(VersionLabel.Text, Application.ProductName, Application.ProductVersion);
        }

        private void ForumButton_Click(object sender, EventArgs e)
        {
            // The window stays open after the forum is launched.
            HelpHelper.LaunchSupportForum();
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
            this.VersionLabel = new System.Windows.Forms.Label();
            this.UpdatesLabel = new System.Windows.Forms.Label();
            this.ForumButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(12, 12);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(120, 13);
            this.VersionLabel.TabIndex = 0;
            this.VersionLabel.Text = "Installed: {0} version {1}";
            // 
            // UpdatesLabel
            // 
            this.UpdatesLabel.Location = new System.Drawing.Point(12, 35);
            this.UpdatesLabel.Name = "UpdatesLabel";
            this.UpdatesLabel.Size = new System.Drawing.Size(330, 30);
            this.UpdatesLabel.TabIndex = 1;
            this.UpdatesLabel.Text = "Updates are announced on the support forum.";
            // 
            // ForumButton
            // 
            this.ForumButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ForumButton.Location = new System.Drawing.Point(12, 75);
            this.ForumButton.Name = "ForumButton";
            this.ForumButton.Size = new System.Drawing.Size(120, 23);
            this.ForumButton.TabIndex = 2;
            this.ForumButton.Text = "Support Forum";
            this.ForumButton.UseVisualStyleBackColor = true;
            this.ForumButton.Click += new System.EventHandler(this.ForumButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(267, 75);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // AboutUpdates
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(354, 110);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ForumButton);
            this.Controls.Add(this.UpdatesLabel);
            this.Controls.Add(this.VersionLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutUpdates";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Updates";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
