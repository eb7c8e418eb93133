/*
 * Shared base for dialogues that pick one airport object from a list. Subclasses add the items and
 * raise _isValid. The user confirms with OK, Enter or a double-click, or backs out with Cancel or
 * Escape. The result is left in okPressed and in the list's selection, which the caller reads
 * after the window closes.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Base of the runway and parking dialogues: a caption, a list of airport objects and
    /// OK/Cancel. Subclasses fill ObjectList and set _isValid once the list could be built;
    /// callers show the dialogue only when isValid, then read okPressed and GetSelectedObject.
    /// </summary>
    internal class AirportObjectDialogue : Form
    {
        /// <summary>
        /// Stays false unless a subclass sets it, so a dialogue whose list could not be built
        /// reports itself invalid.
        /// </summary>
        protected bool _isValid = false;
        /// <summary>
        /// Only OK or a double-click with an item selected sets this; Cancel, Escape and closing
        /// the window leave it false.
        /// </summary>
        private bool _okPressed = false;

        protected Label SelectionLabel;
        protected ListBox ObjectList;
        private Button OKButton;
        private Button MyCancelButton;
        private System.ComponentModel.IContainer components = null;

        public bool isValid => _isValid;
        public bool okPressed => _okPressed;

        public AirportObjectDialogue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The item chosen in the list, or null when nothing is selected.
        /// </summary>
        public object GetSelectedObject()
        {
            return ObjectList.SelectedItem;
        }

        /// <summary>
        /// OK carries no DialogResult, so the outcome is read from okPressed.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AirportObjectDialogue.OKButton_Click Selected:{0}", ObjectList.SelectedItem);
            // Without a selection there is nothing to apply, so OK acts as Cancel.
            _okPressed = ObjectList.SelectedItem != null;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ObjectList_DoubleClick(object sender, EventArgs e)
        {
            OKButton_Click(sender, e);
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
            this.SelectionLabel = new System.Windows.Forms.Label();
            this.ObjectList = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SelectionLabel
            // 
            this.SelectionLabel.AutoSize = true;
            this.SelectionLabel.Location = new System.Drawing.Point(12, 9);
            this.SelectionLabel.Name = "SelectionLabel";
            this.SelectionLabel.Size = new System.Drawing.Size(54, 13);
            this.SelectionLabel.TabIndex = 0;
            this.SelectionLabel.Text = "Selection:";
            // 
            // ObjectList
            // 
            this.ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ObjectList.FormattingEnabled = true;
            this.ObjectList.Location = new System.Drawing.Point(12, 30);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.Size = new System.Drawing.Size(330, 238);
            this.ObjectList.TabIndex = 1;
            this.ObjectList.DoubleClick += new System.EventHandler(this.ObjectList_DoubleClick);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(186, 280);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(267, 280);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
            this.MyCancelButton.TabIndex = 3;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // AirportObjectDialogue
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(354, 315);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.ObjectList);
            this.Controls.Add(this.SelectionLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 250);
            this.Name = "AirportObjectDialogue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
