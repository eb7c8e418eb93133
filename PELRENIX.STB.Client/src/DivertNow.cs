/*
 * A fixed notice that diverting is unavailable; its only button carries DialogResult.OK, which
 * ends the window when it is shown with ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Divert Now window opened for the selected flight: tells the user the flight cannot be
    /// rerouted from the board, and closes on OK.
    /// </summary>
    public class DivertNow : Form
    {
        private Label MessageLabel;
        private Button OKButton;

        public DivertNow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.MessageLabel = new Label();
            this.OKButton = new Button();
            this.SuspendLayout();
            this.MessageLabel.Location = new Point(12, 12);
            this.MessageLabel.Size = new Size(300, 40);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Text = "Diverting a flight to a new destination is not available.";
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(237, 60);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.Text = "OK";
            this.AcceptButton = this.OKButton;
            this.ClientSize = new Size(324, 95);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "DivertNow";
            this.Text = "Divert Now";
            this.ResumeLayout(false);
        }
    }
}
