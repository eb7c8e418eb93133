using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Debug > Statistics: a modeless window with the board's run-time counters. The board keeps
    /// one instance for its whole life and counts the simulator's active AI aircraft in aiCounter;
    /// closing the window only hides it, so it can be shown again.
    /// </summary>
    public sealed class Statistics : Form
    {
        /// <summary>
        /// A simple count the board raises and lowers as AI aircraft appear and leave.
        /// </summary>
        public sealed class Counter
        {
            private int _value;

            public void Reset() { _value = 0; }
            public void Increment() { _value++; }
            public void Decrement() { _value--; }
            public int GetValue() { return _value; }
            public bool IsZero() { return _value == 0; }

            /// <summary>
            /// Shows the count in a control, for example a box on the settings notebook.
            /// </summary>
            public void ApplyValueTo(Control ctrl)
            {
                ctrl.Text = _value.ToString();
            }
        }

        public readonly Counter aiCounter = new Counter();

        private Label AiCountLabel;
        private TextBox AiCountCtrl;
        private Button CloseButton;
        private Timer RefreshTimer;
        private System.ComponentModel.IContainer components = null;

        public Statistics()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Like the other debug items of the board, the window opens by itself only when verbose
        /// tracing is on.
        /// </summary>
        public bool ShowAtStartUp()
        {
            return TraceLogEx.traceSwitch.TraceVerbose;
        }

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            aiCounter.ApplyValueTo(AiCountCtrl);
        }

        private void Statistics_VisibleChanged(object sender, EventArgs e)
        {
            RefreshTimer.Enabled = Visible;
            if (Visible) aiCounter.ApplyValueTo(AiCountCtrl);
        }

        private void Statistics_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The board holds this instance, so a user close hides it instead of disposing it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void CloseButton_Click(object sender, EventArgs e) { Hide(); }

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
            this.components = new System.ComponentModel.Container();
            this.AiCountLabel = new System.Windows.Forms.Label();
            this.AiCountCtrl = new System.Windows.Forms.TextBox();
            this.CloseButton = new System.Windows.Forms.Button();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // AiCountLabel
            // 
            this.AiCountLabel.AutoSize = true;
            this.AiCountLabel.Location = new System.Drawing.Point(12, 15);
            this.AiCountLabel.Name = "AiCountLabel";
            this.AiCountLabel.Size = new System.Drawing.Size(120, 13);
            this.AiCountLabel.TabIndex = 0;
            this.AiCountLabel.Text = "Active AI aircraft";
            // 
            // AiCountCtrl
            // 
            this.AiCountCtrl.Location = new System.Drawing.Point(140, 12);
            this.AiCountCtrl.Name = "AiCountCtrl";
            this.AiCountCtrl.ReadOnly = true;
            this.AiCountCtrl.Size = new System.Drawing.Size(70, 20);
            this.AiCountCtrl.TabIndex = 1;
            this.AiCountCtrl.Text = "0";
            this.AiCountCtrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(135, 45);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 2;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Interval = 1000;
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // 
            // Statistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(222, 80);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.AiCountCtrl);
            this.Controls.Add(this.AiCountLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Statistics";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Statistics";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Statistics_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.Statistics_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
