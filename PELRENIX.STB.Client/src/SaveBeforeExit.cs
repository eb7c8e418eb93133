/*
 * Asks whether unsaved settings should be saved before closing and records the answer for the
 * caller. Each button handler stores an OUTCOME and then closes the form. Save first writes the
 * settings through the SettingsNotebook passed to the constructor. The caller reads GetOutcome
 * once the form has closed. Escape runs the Cancel button, and the close box leaves the initial
 * value, so both give CANCEL.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Asked on closing when the settings have unsaved values: Save writes them through the
    /// settings notebook built on the live settings, Don't Save closes without them, Cancel keeps
    /// the board open.
    /// </summary>
    public sealed class SaveBeforeExit : Form
    {
        public enum OUTCOME { SAVE, DISCARD, CANCEL }

        private readonly SettingsNotebook _settingsNotebook;
        // Closing with the close box counts as Cancel.
        private OUTCOME _outcome = OUTCOME.CANCEL;

        private Label MessageLabel;
        private Button SaveButton;
        private Button DiscardButton;
        private Button MyCancelButton;
        private System.ComponentModel.IContainer components = null;

        public SaveBeforeExit(SettingsNotebook settingsNotebook)
        {
            InitializeComponent();
            _settingsNotebook = settingsNotebook;
        }

        /// <summary>
        /// Before any button is pressed this reports CANCEL.
        /// </summary>
        public OUTCOME GetOutcome()
        {
            return _outcome;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SaveBeforeExit: saving settings.");
            // The outcome is recorded only after SaveSettings returns, so if it throws, the form
            // stays open with CANCEL still recorded.
            _settingsNotebook.SaveSettings();
            _outcome = OUTCOME.SAVE;
            Close();
        }

        private void DiscardButton_Click(object sender, EventArgs e)
        {
            _outcome = OUTCOME.DISCARD;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            _outcome = OUTCOME.CANCEL;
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
            this.MessageLabel = new System.Windows.Forms.Label();
            this.SaveButton = new System.Windows.Forms.Button();
            this.DiscardButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.Location = new System.Drawing.Point(12, 12);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(330, 40);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.Text = "Your settings have changes that have not been saved. Save them before closing?";
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.Location = new System.Drawing.Point(105, 62);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 1;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // DiscardButton
            // 
            this.DiscardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DiscardButton.Location = new System.Drawing.Point(186, 62);
            this.DiscardButton.Name = "DiscardButton";
            this.DiscardButton.Size = new System.Drawing.Size(75, 23);
            this.DiscardButton.TabIndex = 2;
            this.DiscardButton.Text = "Don't Save";
            this.DiscardButton.UseVisualStyleBackColor = true;
            this.DiscardButton.Click += new System.EventHandler(this.DiscardButton_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(267, 62);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
            this.MyCancelButton.TabIndex = 3;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SaveBeforeExit
            // 
            this.AcceptButton = this.SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(354, 97);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.DiscardButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.MessageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveBeforeExit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Unsaved Settings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
