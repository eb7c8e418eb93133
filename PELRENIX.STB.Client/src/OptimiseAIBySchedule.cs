/*
 * Modal dialogue that reads one departure gap for the airport it is built with. OK validates the
 * text box into _gap and sets the committed flag before closing; Cancel, Esc or the close box shut
 * the form with the flag still false, so the caller must check DidClickOk() before trusting
 * GetGap().
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Asks for the smallest gap, in minutes, to keep between departures from the selected
    /// airport. The caller deletes departures closer together than GetGap() when DidClickOk().
    /// </summary>
    public sealed class OptimiseAIBySchedule : Form
    {
        /// <summary>
        /// Set only by an accepted OK, so every other way out of the dialogue reads as cancelled.
        /// </summary>
        private bool _okClicked;
        private uint _gap;
        private Button OKButton;
        private Button MyCancelButton;
        private Label AirportLabel;
        private Label GapLabel;
        private TextBox GapCtrl;
        private Label MinutesLabel;
        private System.ComponentModel.IContainer components = null;

        public OptimiseAIBySchedule(string airport)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it formats the label text the designer set,
            // whose {0} takes the airport.
            AirportLabel.Text = string.Format(AirportLabel.Text, airport);
        }

        public bool DidClickOk()
        {
            return _okClicked;
        }

        /// <summary>
        /// The minimum separation between departures, in minutes.
        /// </summary>
        public uint GetGap()
        {
            return _gap;
        }

        /// <summary>
        /// Enter also arrives here through AcceptButton. Example: "abc" or "-5" fail to parse, "0"
        /// parses but is refused, and "15" is kept; MaxLength 3 caps typed input at 999.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // An empty, non-numeric or zero gap keeps the dialogue open.
            if (!uint.TryParse(GapCtrl.Text, out _gap) || _gap == 0)
            {
                Language.Dialogue("Please enter the minimum gap between departures as a whole number of minutes greater than zero.", Language.MsgSeverity.Warning, this);
                return;
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("OptimiseAIBySchedule.OKButton_Click gap:{0}", _gap);
            _okClicked = true;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e) { Close(); }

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
            this.OKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.AirportLabel = new System.Windows.Forms.Label();
            this.GapLabel = new System.Windows.Forms.Label();
            this.GapCtrl = new System.Windows.Forms.TextBox();
            this.MinutesLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // AirportLabel
            // 
            this.AirportLabel.AutoSize = true;
            this.AirportLabel.Location = new System.Drawing.Point(12, 12);
            this.AirportLabel.Name = "AirportLabel";
            this.AirportLabel.Size = new System.Drawing.Size(160, 13);
            this.AirportLabel.TabIndex = 0;
            this.AirportLabel.Text = "Departures from {0}";
            // 
            // GapLabel
            // 
            this.GapLabel.AutoSize = true;
            this.GapLabel.Location = new System.Drawing.Point(12, 41);
            this.GapLabel.Name = "GapLabel";
            this.GapLabel.Size = new System.Drawing.Size(150, 13);
            this.GapLabel.TabIndex = 1;
            this.GapLabel.Text = "Minimum gap between departures";
            // 
            // GapCtrl
            // 
            this.GapCtrl.Location = new System.Drawing.Point(185, 38);
            this.GapCtrl.MaxLength = 3;
            this.GapCtrl.Name = "GapCtrl";
            this.GapCtrl.Size = new System.Drawing.Size(37, 20);
            this.GapCtrl.TabIndex = 2;
            this.GapCtrl.Text = "5";
            this.GapCtrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MinutesLabel
            // 
            this.MinutesLabel.AutoSize = true;
            this.MinutesLabel.Location = new System.Drawing.Point(228, 41);
            this.MinutesLabel.Name = "MinutesLabel";
            this.MinutesLabel.Size = new System.Drawing.Size(43, 13);
            this.MinutesLabel.TabIndex = 3;
            this.MinutesLabel.Text = "minutes";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(115, 75);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 4;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(196, 75);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
            this.MyCancelButton.TabIndex = 5;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OptimiseAIBySchedule
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(287, 110);
            this.Controls.Add(this.MinutesLabel);
            this.Controls.Add(this.GapCtrl);
            this.Controls.Add(this.GapLabel);
            this.Controls.Add(this.AirportLabel);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptimiseAIBySchedule";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traffic Optimisation by Schedule";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
