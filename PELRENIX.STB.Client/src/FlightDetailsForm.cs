/*
 * Displays one flight in five stacked group boxes: the aircraft, the current, next and previous
 * legs, and the schedule. Most value labels are public and written directly by the caller. The
 * departure and arrival rows are private and set only through the six Configure methods, which
 * share one formatter. Layout is built in code through AddRow, which stacks caption and value
 * pairs inside each group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Shows one flight: the aircraft, the current leg and, for simulator schedules, the next and
    /// previous legs worked out from the compiled flight plans. STBClient.ViewFlightDetails fills
    /// the public labels and calls the Configure methods, then shows the form.
    /// </summary>
    public sealed class FlightDetailsForm : Form
    {
        // Aircraft
        public Label AircraftData;
        public Label AircraftTitleData;
        public Label AirlineData;
        /// <summary>
        /// Sits to the right of the aircraft rows in Zoom mode, so an image keeps its aspect ratio
        /// within 130 by 50 pixels.
        /// </summary>
        public PictureBox airlineLogo;
        /// <summary>
        /// Hidden by the designer; only a caller setting Visible shows the notice.
        /// </summary>
        public Label StbOpFlight;
        // Current flight
        public Label FlightData;
        private Label CurrentDepartureTime;
        private Label CurrentDepartureAirport;
        private Label CurrentArrivalTime;
        private Label CurrentArrivalAirport;
        // Next flight
        public Label NextFlightData;
        private Label NextDepartureTime;
        private Label NextDepartureAirport;
        private Label NextArrivalTime;
        private Label NextArrivalAirport;
        // Previous flight
        public Label PreviousFlightData;
        private Label PreviousDepartureTime;
        private Label PreviousDepartureAirport;
        private Label PreviousArrivalTime;
        private Label PreviousArrivalAirport;
        // Schedule
        public Label ScheduleFileCtrl;
        public Label RepeatPeriod;
        public Label SliderData;
        public Label TimeZone;

        private GroupBox AircraftGroup;
        private GroupBox CurrentFlightGroup;
        private GroupBox NextFlightGroup;
        private GroupBox PreviousFlightGroup;
        private GroupBox ScheduleGroup;
        private Button CloseButton;
        private System.ComponentModel.IContainer components = null;

        public FlightDetailsForm()
        {
            InitializeComponent();
            // The next and previous legs are shown only once the caller has worked them out.
            SetNextFlightGroupEnabledState(false);
            SetPreviousFlightGroupEnabledState(false);
        }

        /// <summary>
        /// Each Configure method pairs one leg's time label with its airport label and hands both
        /// to the shared formatter.
        /// </summary>
        public void ConfigureCurrentDeparture(StbDateTimeAdapter timeZ, StbDateTimeAdapter timeL, string airport)
        {
            Configure(CurrentDepartureTime, CurrentDepartureAirport, timeZ, timeL, airport);
        }

        public void ConfigureCurrentArrival(StbDateTimeAdapter timeZ, StbDateTimeAdapter timeL, string airport)
        {
            Configure(CurrentArrivalTime, CurrentArrivalAirport, timeZ, timeL, airport);
        }

        public void ConfigureNextDeparture(StbDateTimeAdapter timeZ, StbDateTimeAdapter timeL, string airport)
        {
            Configure(NextDepartureTime, NextDepartureAirport, timeZ, timeL, airport);
        }

        public void ConfigureNextArrival(StbDateTimeAdapter timeZ, StbDateTimeAdapter timeL, string airport)
        {
            Configure(NextArrivalTime, NextArrivalAirport, timeZ, timeL, airport);
        }

        public void ConfigurePreviousDeparture(StbDateTimeAdapter timeZ, StbDateTimeAdapter timeL, string airport)
        {
            Configure(PreviousDepartureTime, PreviousDepartureAirport, timeZ, timeL, airport);
        }

        public void ConfigurePreviousArrival(StbDateTimeAdapter timeZ, StbDateTimeAdapter timeL, string airport)
        {
            Configure(PreviousArrivalTime, PreviousArrivalAirport, timeZ, timeL, airport);
        }

        public void SetNextFlightGroupEnabledState(bool enabled)
        {
            NextFlightGroup.Enabled = enabled;
        }

        public void SetPreviousFlightGroupEnabledState(bool enabled)
        {
            PreviousFlightGroup.Enabled = enabled;
        }

        /// <summary>
        /// Callers pass null times when the event time is not known.
        /// </summary>
        private static void Configure(Label timeCtrl, Label airportCtrl, StbDateTimeAdapter timeZ, StbDateTimeAdapter timeL, string airport)
        {
            // A single null adapter is enough for Unknown. Otherwise the text is the local date,
            // the local hours and minutes, and the timeZ hours and minutes followed by Z in
            // brackets, each rounded to the nearest minute.
            if (timeZ == null || timeL == null)
                timeCtrl.Text = "Unknown";
            else
                timeCtrl.Text = string.Format("{0} {1} local ({2}Z)",
                    timeL.FormatDate(RoundingMethod.NearestMinute),
                    timeL.FormatHoursAndMinutes(RoundingMethod.NearestMinute),
                    timeZ.FormatHoursAndMinutes(RoundingMethod.NearestMinute));
            // The airport is written even when the time is Unknown.
            airportCtrl.Text = airport;
        }

        private void CloseButton_Click(object sender, EventArgs e) { Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Adds a caption label and a value label on one row of a group box.
        /// </summary>
        private static Label AddRow(GroupBox group, string caption, int row)
        {
            // Rows are 20 pixels apart from y = 20, so row 4 lands at y = 100 inside the 120-pixel
            // leg groups, and the schedule group's last row, 3, sits at y = 80. Values start at x
            // = 110 to clear the captions.
            Label captionLabel = new Label();
            captionLabel.AutoSize = true;
            captionLabel.Location = new Point(8, 20 + row * 20);
            captionLabel.Text = caption;
            group.Controls.Add(captionLabel);

            Label value = new Label();
            value.AutoSize = true;
            value.Location = new Point(110, 20 + row * 20);
            value.Text = "";
            group.Controls.Add(value);
            // Only the value label is returned and kept in a field; the caption label lives on
            // only as a child of the group.
            return value;
        }

        /// <summary>
        /// Groups start 6 pixels below the end of the one above, for example 118 = 12 + 100 + 6,
        /// and the Close button at y = 605 sits below the schedule group, which ends at 596. Close
        /// is both accept and cancel button, so Enter and Escape dismiss the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.AircraftGroup = new System.Windows.Forms.GroupBox();
            this.CurrentFlightGroup = new System.Windows.Forms.GroupBox();
            this.NextFlightGroup = new System.Windows.Forms.GroupBox();
            this.PreviousFlightGroup = new System.Windows.Forms.GroupBox();
            this.ScheduleGroup = new System.Windows.Forms.GroupBox();
            this.airlineLogo = new System.Windows.Forms.PictureBox();
            this.StbOpFlight = new System.Windows.Forms.Label();
            this.CloseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.airlineLogo)).BeginInit();
            this.AircraftGroup.SuspendLayout();
            this.CurrentFlightGroup.SuspendLayout();
            this.NextFlightGroup.SuspendLayout();
            this.PreviousFlightGroup.SuspendLayout();
            this.ScheduleGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // AircraftGroup
            // 
            this.AircraftGroup.Location = new System.Drawing.Point(12, 12);
            this.AircraftGroup.Name = "AircraftGroup";
            this.AircraftGroup.Size = new System.Drawing.Size(560, 100);
            this.AircraftGroup.TabIndex = 0;
            this.AircraftGroup.TabStop = false;
            this.AircraftGroup.Text = "Aircraft";
            this.AircraftData = AddRow(this.AircraftGroup, "Aircraft:", 0);
            this.AircraftTitleData = AddRow(this.AircraftGroup, "Model:", 1);
            this.AirlineData = AddRow(this.AircraftGroup, "Airline:", 2);
            // 
            // airlineLogo
            // 
            this.airlineLogo.Location = new System.Drawing.Point(420, 16);
            this.airlineLogo.Name = "airlineLogo";
            this.airlineLogo.Size = new System.Drawing.Size(130, 50);
            this.airlineLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.airlineLogo.TabIndex = 1;
            this.airlineLogo.TabStop = false;
            this.AircraftGroup.Controls.Add(this.airlineLogo);
            // 
            // StbOpFlight
            // 
            this.StbOpFlight.AutoSize = true;
            this.StbOpFlight.ForeColor = System.Drawing.Color.DarkRed;
            this.StbOpFlight.Location = new System.Drawing.Point(420, 75);
            this.StbOpFlight.Name = "StbOpFlight";
            this.StbOpFlight.Size = new System.Drawing.Size(110, 13);
            this.StbOpFlight.TabIndex = 2;
            this.StbOpFlight.Text = "STB operated flight";
            this.StbOpFlight.Visible = false;
            this.AircraftGroup.Controls.Add(this.StbOpFlight);
            // 
            // CurrentFlightGroup
            // 
            this.CurrentFlightGroup.Location = new System.Drawing.Point(12, 118);
            this.CurrentFlightGroup.Name = "CurrentFlightGroup";
            this.CurrentFlightGroup.Size = new System.Drawing.Size(560, 120);
            this.CurrentFlightGroup.TabIndex = 1;
            this.CurrentFlightGroup.TabStop = false;
            this.CurrentFlightGroup.Text = "Current Flight";
            this.FlightData = AddRow(this.CurrentFlightGroup, "Flight:", 0);
            this.CurrentDepartureAirport = AddRow(this.CurrentFlightGroup, "Departs from:", 1);
            this.CurrentDepartureTime = AddRow(this.CurrentFlightGroup, "Departure time:", 2);
            this.CurrentArrivalAirport = AddRow(this.CurrentFlightGroup, "Arrives at:", 3);
            this.CurrentArrivalTime = AddRow(this.CurrentFlightGroup, "Arrival time:", 4);
            // 
            // NextFlightGroup
            // 
            this.NextFlightGroup.Location = new System.Drawing.Point(12, 244);
            this.NextFlightGroup.Name = "NextFlightGroup";
            this.NextFlightGroup.Size = new System.Drawing.Size(560, 120);
            this.NextFlightGroup.TabIndex = 2;
            this.NextFlightGroup.TabStop = false;
            this.NextFlightGroup.Text = "Next Flight";
            this.NextFlightData = AddRow(this.NextFlightGroup, "Flight:", 0);
            this.NextDepartureAirport = AddRow(this.NextFlightGroup, "Departs from:", 1);
            this.NextDepartureTime = AddRow(this.NextFlightGroup, "Departure time:", 2);
            this.NextArrivalAirport = AddRow(this.NextFlightGroup, "Arrives at:", 3);
            this.NextArrivalTime = AddRow(this.NextFlightGroup, "Arrival time:", 4);
            // 
            // PreviousFlightGroup
            // 
            this.PreviousFlightGroup.Location = new System.Drawing.Point(12, 370);
            this.PreviousFlightGroup.Name = "PreviousFlightGroup";
            this.PreviousFlightGroup.Size = new System.Drawing.Size(560, 120);
            this.PreviousFlightGroup.TabIndex = 3;
            this.PreviousFlightGroup.TabStop = false;
            this.PreviousFlightGroup.Text = "Previous Flight";
            this.PreviousFlightData = AddRow(this.PreviousFlightGroup, "Flight:", 0);
            this.PreviousDepartureAirport = AddRow(this.PreviousFlightGroup, "Departed from:", 1);
            this.PreviousDepartureTime = AddRow(this.PreviousFlightGroup, "Departure time:", 2);
            this.PreviousArrivalAirport = AddRow(this.PreviousFlightGroup, "Arrived at:", 3);
            this.PreviousArrivalTime = AddRow(this.PreviousFlightGroup, "Arrival time:", 4);
            // 
            // ScheduleGroup
            // 
            this.ScheduleGroup.Location = new System.Drawing.Point(12, 496);
            this.ScheduleGroup.Name = "ScheduleGroup";
            this.ScheduleGroup.Size = new System.Drawing.Size(560, 100);
            this.ScheduleGroup.TabIndex = 4;
            this.ScheduleGroup.TabStop = false;
            this.ScheduleGroup.Text = "Schedule";
            this.ScheduleFileCtrl = AddRow(this.ScheduleGroup, "Schedule file:", 0);
            this.RepeatPeriod = AddRow(this.ScheduleGroup, "Repeats:", 1);
            this.SliderData = AddRow(this.ScheduleGroup, "Traffic slider:", 2);
            this.TimeZone = AddRow(this.ScheduleGroup, "Time zone:", 3);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(497, 605);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 5;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // FlightDetailsForm
            // 
            this.AcceptButton = this.CloseButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(584, 640);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ScheduleGroup);
            this.Controls.Add(this.PreviousFlightGroup);
            this.Controls.Add(this.NextFlightGroup);
            this.Controls.Add(this.CurrentFlightGroup);
            this.Controls.Add(this.AircraftGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FlightDetailsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flight Details";
            ((System.ComponentModel.ISupportInitialize)(this.airlineLogo)).EndInit();
            this.AircraftGroup.ResumeLayout(false);
            this.AircraftGroup.PerformLayout();
            this.CurrentFlightGroup.ResumeLayout(false);
            this.CurrentFlightGroup.PerformLayout();
            this.NextFlightGroup.ResumeLayout(false);
            this.NextFlightGroup.PerformLayout();
            this.PreviousFlightGroup.ResumeLayout(false);
            this.PreviousFlightGroup.PerformLayout();
            this.ScheduleGroup.ResumeLayout(false);
            this.ScheduleGroup.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
