/*
 * Lets the user choose how many nautical miles before the arrival airport an Approach Now aircraft
 * appears, then prepares the flight planner with that distance. The constructor builds a
 * FlightPlanner for the departure-arrival pair and shows its rounded total distance. OK validates
 * the typed distance, stores it in the planner and calls the planner's glide-slope and
 * user-distance setters. It then sets the planner's position as a fraction of the leg. Only a
 * valid OK sets okClicked, and FlightPlanner carries the chosen distance only after that.
 */
using System;
using System.Windows.Forms;

using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Asks how far from the arrival airport an Approach Now aircraft is created, and builds the
    /// flight planner for it: the distance to arrival, a glide-slope altitude and the position
    /// along the departure-to-arrival leg. The caller reads okClicked and FlightPlanner.
    /// </summary>
    public sealed class ApproachNowDialogue : Form
    {
        /// <summary>
        /// The caller's message asks for at least 20 nm from the arrival airport.
        /// </summary>
        private const uint MINIMUM_DISTANCE_NM = 20;

        private readonly Airport _departureAirport;
        private readonly Airport _arrivalAirport;
        /// <summary>
        /// Not readonly because OK passes it by ref to SetUserDistance, which may change the stored
        /// copy.
        /// </summary>
        private Aircraft.SIMPLE_VECTOR _userVector;
        private FlightPlanner _flightPlanner;
        private bool _okClicked;

        private Label RouteLabel;
        private Label DistanceLabel;
        private TextBox DistanceCtrl;
        private Label NmLabel;
        private Button OKButton;
        private Button MyCancelButton;
        private System.ComponentModel.IContainer components = null;

        public bool okClicked => _okClicked;
        public FlightPlanner FlightPlanner => _flightPlanner;

        public ApproachNowDialogue(Airport departureAirport, Airport arrivalAirport, Aircraft.SIMPLE_VECTOR userVector)
        {
            InitializeComponent();
            _departureAirport = departureAirport;
            _arrivalAirport = arrivalAirport;
            _userVector = userVector;
            _flightPlanner = new FlightPlanner(departureAirport, arrivalAirport);

            RouteLabel.Text = string.Format(RouteLabel.Text,
                departureAirport.icaoCode, arrivalAirport.icaoCode, Math.Round(_flightPlanner.totalDistance));
            // Starts the box at 30, ten miles past the minimum.
            DistanceCtrl.Text = (MINIMUM_DISTANCE_NM + 10).ToString();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            uint distance;
            // TryParse into uint turns away empty text, letters and negative numbers, and a parsed
            // 15 still fails the 20 nm floor. The window stays open so the user can correct the
            // value.
            if (!uint.TryParse(DistanceCtrl.Text, out distance) || distance < MINIMUM_DISTANCE_NM)
            {
                Language.Dialogue(string.Format("Please enter the distance from {0} as a whole number of nautical miles, at least {1}.",
                    _arrivalAirport.icaoCode, MINIMUM_DISTANCE_NM), Language.MsgSeverity.Warning, this);
                return;
            }

            _flightPlanner.distanceToArrival = distance;
            _flightPlanner.SetGlideScopeAltitude();
            _flightPlanner.SetUserDistance(ref _userVector);
            // The plan holds only the departure and arrival waypoints, so the position is the
            // share of that one leg already flown.
            if (_flightPlanner.totalDistance > 0 && distance < _flightPlanner.totalDistance)
                ((FlightPlannerBase)_flightPlanner).position = (_flightPlanner.totalDistance - distance) / _flightPlanner.totalDistance;
            else
                ((FlightPlannerBase)_flightPlanner).position = 0;

            // Worked example for the position set above: a 200 nm leg with a distance of 30 gives
            // (200 - 30) / 200 = 0.85. A distance of 200 or more, or a zero-length leg, gives 0,
            // which also keeps the code from dividing by zero.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ApproachNowDialogue.OKButton_Click distanceToArrival:{0}, position:{1}, altitude:{2}",
                _flightPlanner.distanceToArrival, ((FlightPlannerBase)_flightPlanner).position, _flightPlanner.cruiseAltitude);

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
            this.RouteLabel = new System.Windows.Forms.Label();
            this.DistanceLabel = new System.Windows.Forms.Label();
            this.DistanceCtrl = new System.Windows.Forms.TextBox();
            this.NmLabel = new System.Windows.Forms.Label();
            this.OKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // RouteLabel
            // 
            this.RouteLabel.AutoSize = true;
            this.RouteLabel.Location = new System.Drawing.Point(12, 12);
            this.RouteLabel.Name = "RouteLabel";
            this.RouteLabel.Size = new System.Drawing.Size(180, 13);
            this.RouteLabel.TabIndex = 0;
            this.RouteLabel.Text = "Flight {0} to {1}, {2} nm";
            // 
            // DistanceLabel
            // 
            this.DistanceLabel.AutoSize = true;
            this.DistanceLabel.Location = new System.Drawing.Point(12, 41);
            this.DistanceLabel.Name = "DistanceLabel";
            this.DistanceLabel.Size = new System.Drawing.Size(160, 13);
            this.DistanceLabel.TabIndex = 1;
            this.DistanceLabel.Text = "Create the aircraft on approach at";
            // 
            // DistanceCtrl
            // 
            this.DistanceCtrl.Location = new System.Drawing.Point(185, 38);
            this.DistanceCtrl.MaxLength = 4;
            this.DistanceCtrl.Name = "DistanceCtrl";
            this.DistanceCtrl.Size = new System.Drawing.Size(45, 20);
            this.DistanceCtrl.TabIndex = 2;
            this.DistanceCtrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // NmLabel
            // 
            this.NmLabel.AutoSize = true;
            this.NmLabel.Location = new System.Drawing.Point(236, 41);
            this.NmLabel.Name = "NmLabel";
            this.NmLabel.Size = new System.Drawing.Size(120, 13);
            this.NmLabel.TabIndex = 3;
            this.NmLabel.Text = "nm from the arrival airport";
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(215, 75);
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
            this.MyCancelButton.Location = new System.Drawing.Point(296, 75);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
            this.MyCancelButton.TabIndex = 5;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ApproachNowDialogue
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(384, 110);
            this.Controls.Add(this.NmLabel);
            this.Controls.Add(this.DistanceCtrl);
            this.Controls.Add(this.DistanceLabel);
            this.Controls.Add(this.RouteLabel);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApproachNowDialogue";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Approach Now";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
