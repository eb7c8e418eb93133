using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PELRENIX.STB.Messages
{
    /// <summary>
    /// Shows the content errors recorded in this run (the content error file) at close-down.
    /// With a countdown the window closes itself after COUNTDOWN_SECONDS, so an unattended
    /// close-down is not held up.
    /// </summary>
    public class ContentErrorSummary : Form
    {
        /// <summary>
        /// Thirty ticks of the 1000 ms timer, so the window closes about 30 seconds after it is
        /// first shown.
        /// </summary>
        private const int COUNTDOWN_SECONDS = 30;

        private TextBox _errors;
        private Label _info;
        private Button _close;
        private Timer _timer;
        private int _secondsLeft = COUNTDOWN_SECONDS;
        private readonly bool _countdownToClose;
        private readonly string _filePath;

        public ContentErrorSummary(bool countdownToClose, string filePath)
        {
            _countdownToClose = countdownToClose;
            _filePath = filePath;

            _errors = new TextBox();
            _info = new Label();
            _close = new Button();
            _timer = new Timer();
            SuspendLayout();

            _errors.Multiline = true;
            _errors.ReadOnly = true;
            _errors.ScrollBars = ScrollBars.Both;
            _errors.WordWrap = false;
            _errors.Dock = DockStyle.Fill;
            // Line endings become Windows breaks so a file with bare "\n" shows one error per
            // line. A missing file leaves the box empty rather than failing.
            _errors.Text = File.Exists(filePath) ? File.ReadAllText(filePath).Replace("\r\n", "\n").Replace("\n", Environment.NewLine) : string.Empty;

            _info.Dock = DockStyle.Top;
            _info.Height = 36;
            _info.Padding = new Padding(6);

            _close.Text = "Close";
            _close.DialogResult = DialogResult.OK;
            _close.Dock = DockStyle.Bottom;

            // The Fill control is added first because WinForms docks the last-added controls
            // first. The label and button take their edges and the text box gets what is left.
            Controls.Add(_errors);
            Controls.Add(_info);
            Controls.Add(_close);
            AcceptButton = _close;
            // Enter and Escape both press Close, so the dialogue returns OK either way.
            CancelButton = _close;
            ClientSize = new Size(640, 420);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Content Errors";

            _timer.Interval = 1000;
            _timer.Tick += new EventHandler(Timer_Tick);
            // Set before the first tick so the label shows the full 30 seconds while the window
            // opens.
            UpdateInfo();
            Shown += new EventHandler(ContentErrorSummary_Shown);
            FormClosed += new FormClosedEventHandler(ContentErrorSummary_FormClosed);
            ResumeLayout(false);
        }

        private void UpdateInfo()
        {
            _info.Text = _countdownToClose
                ? string.Format("Content errors were recorded in '{0}'. This window closes in {1} seconds.", _filePath, _secondsLeft)
                : string.Format("Content errors were recorded in '{0}'.", _filePath);
        }

        private void ContentErrorSummary_Shown(object sender, EventArgs e)
        {
            // The countdown starts on Shown, not in the constructor, so none of it runs down
            // before the window is visible.
            if (_countdownToClose)
                _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // With 30 seconds the label shows 29, 28 … 0, and the window closes on the tick that
            // reaches 0.
            _secondsLeft--;
            UpdateInfo();
            if (_secondsLeft <= 0)
            {
                _timer.Stop();
                Close();
            }
        }

        private void ContentErrorSummary_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs for any close, by button, key or countdown, so the timer never ticks on a
            // closed form.
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
