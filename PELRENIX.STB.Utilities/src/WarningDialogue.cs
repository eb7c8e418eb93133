using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// A modal warning with a message, a "do not show this again" check box, OK and Cancel, and a
    /// link (hidden until a derived dialogue fills it in). A derived dialogue keeps the check
    /// box's state in its own settings: IsSupressed reads it, SaveSettings writes it when the
    /// dialogue closes.
    /// </summary>
    public abstract class WarningDialogue : Form
    {
        protected Label Message;
        protected LinkLabel linkLabel1;
        protected CheckBox DoNotShowAgain;
        protected Button OkButton;
        protected Button CancelButtonControl;

        private bool _okClicked = false;

        /// <summary>
        /// True when the dialogue was closed with OK.
        /// </summary>
        public bool OkClicked { get { return _okClicked; } }

        public WarningDialogue(string message)
        {
            InitializeComponent();
            Message.Text = message;
        }

        /// <summary>
        /// True when the user has asked not to see this warning again.
        /// </summary>
        public abstract bool IsSupressed();

        /// <summary>
        /// Keeps the state of the "do not show this again" check box.
        /// </summary>
        protected abstract void SaveSettings(bool warningControlState);

        private void InitializeComponent()
        {
            Message = new Label();
            linkLabel1 = new LinkLabel();
            DoNotShowAgain = new CheckBox();
            OkButton = new Button();
            CancelButtonControl = new Button();
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            SuspendLayout();

            Message.Dock = DockStyle.Fill;
            Message.Padding = new Padding(12);

            linkLabel1.Dock = DockStyle.Bottom;
            linkLabel1.Padding = new Padding(12, 0, 12, 0);
            linkLabel1.Visible = false;
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);

            DoNotShowAgain.Text = "Do not show this warning again";
            DoNotShowAgain.AutoSize = true;
            DoNotShowAgain.Margin = new Padding(12, 8, 24, 8);

            OkButton.Text = "OK";
            OkButton.DialogResult = DialogResult.OK;
            OkButton.Click += new EventHandler(OkButton_Click);
            CancelButtonControl.Text = "Cancel";
            CancelButtonControl.DialogResult = DialogResult.Cancel;

            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            buttons.Controls.Add(DoNotShowAgain);
            buttons.Controls.Add(OkButton);
            buttons.Controls.Add(CancelButtonControl);

            Controls.Add(Message);
            Controls.Add(linkLabel1);
            Controls.Add(buttons);

            AcceptButton = OkButton;
            CancelButton = CancelButtonControl;
            ClientSize = new Size(480, 220);
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Application.ProductName;
            FormClosed += new FormClosedEventHandler(WarningDialogue_FormClosed);
            ResumeLayout(false);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            _okClicked = true;
        }

        private void WarningDialogue_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings(DoNotShowAgain.Checked);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string target = e.Link.LinkData as string;
            if (string.IsNullOrEmpty(target))
                return;
            try
            {
                Process.Start(target);
            }
            catch (Exception ex)
            {
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("WarningDialogue: Could not open {0}: {1}", target, ex);
            }
        }
    }
}
