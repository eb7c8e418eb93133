using System.Drawing;
using System.Windows.Forms;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Small window shown while the client loads its settings and tables.
    /// </summary>
    public class AppLoading : Form
    {
        private Label MessageLabel;

        public AppLoading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text shown in the window, e.g. the product name and version.
        /// </summary>
        public void setMessage(string message)
        {
            MessageLabel.Text = message;
        }

        private void InitializeComponent()
        {
            this.MessageLabel = new Label();
            this.SuspendLayout();
            this.MessageLabel.Dock = DockStyle.Fill;
            this.MessageLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.MessageLabel.Name = "MessageLabel";
            this.ClientSize = new Size(360, 90);
            this.Controls.Add(this.MessageLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "AppLoading";
            this.Text = Application.ProductName;
            this.ResumeLayout(false);
        }
    }
}
