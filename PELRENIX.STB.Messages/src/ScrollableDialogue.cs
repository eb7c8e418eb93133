using System;
using System.Drawing;
using System.Windows.Forms;

namespace PELRENIX.STB.Messages
{
    /// <summary>
    /// A message box for long messages: the severity's icon beside a read-only, scrollable text
    /// and an OK button.
    /// </summary>
    public class ScrollableDialogue : Form
    {
        private PictureBox _icon;
        private TextBox _message;
        private Button _ok;

        public ScrollableDialogue(Language.MsgSeverity msgSeverity, string message)
        {
            _icon = new PictureBox();
            _message = new TextBox();
            _ok = new Button();
            SuspendLayout();

            // Only Error and Warning have icons of their own. Every other severity shows the
            // information icon.
            switch (msgSeverity)
            {
                case Language.MsgSeverity.Error:
                    _icon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case Language.MsgSeverity.Warning:
                    _icon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                default:
                    _icon.Image = SystemIcons.Information.ToBitmap();
                    break;
            }
            _icon.Dock = DockStyle.Left;
            _icon.Width = 56;
            _icon.SizeMode = PictureBoxSizeMode.CenterImage;

            // Windows line breaks, so "\n" texts show as separate lines in the text box.
            _message.Text = message == null ? string.Empty : message.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            _message.Multiline = true;
            _message.ReadOnly = true;
            _message.ScrollBars = ScrollBars.Vertical;
            _message.Dock = DockStyle.Fill;

            _ok.Text = "OK";
            _ok.DialogResult = DialogResult.OK;
            _ok.Dock = DockStyle.Bottom;

            // The message is added first because WinForms docks the last-added controls first. The
            // icon and button take their edges before the text box fills the rest.
            Controls.Add(_message);
            Controls.Add(_icon);
            Controls.Add(_ok);
            AcceptButton = _ok;
            // Enter and Escape both press OK, so the dialogue always returns OK.
            CancelButton = _ok;
            ClientSize = new Size(560, 360);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
