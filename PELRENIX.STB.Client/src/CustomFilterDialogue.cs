/*
 * Shows a fixed-size dialog for editing extra flight filters: a same-ATC checkbox, a
 * flight-category master checkbox, and four category checkboxes that are enabled only while the
 * master is checked. The constructor loads the starting state from CustomFilterProperties, then
 * clears the change flag. Each wired CheckedChanged handler sets that flag again. OK closes and
 * keeps the flag, while Cancel clears it before closing. After the dialog closes, the caller reads
 * HasChanged and the getters.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PELRENIX.STB.Client
{
    public class CustomFilterDialogue : Form
    {
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.RichTextBox Title;
        /// <summary>
        /// Becomes true when any wired checkbox changes after construction; only Cancel sets it
        /// back to false.
        /// </summary>
        private bool _hasChanged;
        public System.Windows.Forms.CheckBox SameATCControl;
        public System.Windows.Forms.CheckBox FlightCategoryControl;
        private System.Windows.Forms.Button MyCancelButton;
        public System.Windows.Forms.CheckBox PassengerFilter;
        public System.Windows.Forms.CheckBox CargoFilter;
        public System.Windows.Forms.CheckBox MilitaryFilter;
        public System.Windows.Forms.CheckBox GAFilter;
        private System.ComponentModel.IContainer components = null;

        public CustomFilterDialogue(CustomFilterProperties properties)
        {
            // InitializeComponent has to run first because it creates the controls that
            // LoadNlsText and CreateToolTips use; _toolTips already exists because field
            // initializers run before the constructor body.
            InitializeComponent();
            LoadNlsText();
            CreateToolTips();

            SameATCControl.Checked = properties.GetSameATCEnabled();
            FlightCategoryControl.Checked = properties.GetFlightTypeEnabled();
            CustomFilterProperties.FlightTypeStates states = properties.GetFlightTypes();
            // Only true values are assigned, and a false value leaves the box at its unchecked
            // designer default. Each assignment fires CheckedChanged, which sets _hasChanged.
            if (states.isPaxEnabled)
                PassengerFilter.Checked = true;
            if (states.isCargoEnabled)
                CargoFilter.Checked = true;
            if (states.isMilitaryEnabled)
                MilitaryFilter.Checked = true;
            if (states.isGaEnabled)
                GAFilter.Checked = true;

            // This call is needed when the stored value is false, because assigning false to an
            // unchecked box raises no CheckedChanged, so the handler would never disable the four
            // category boxes.
            SetFlightTypeChoiceEnabled(FlightCategoryControl.Checked);
            // Undoes the flag that the assignments above set through their CheckedChanged
            // handlers, so loaded values do not count as user edits.
            _hasChanged = false;
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Closes without touching _hasChanged, so any edits the user made are reported as
            // changes.
            this.Close();
        }

        public bool HasChanged()
        {
            return _hasChanged;
        }

        private void SameATCControl_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        public bool GetSameATCFilter()
        {
            return SameATCControl.Checked;
        }

        public bool GetFlightTypeFilter()
        {
            return FlightCategoryControl.Checked;
        }

        /// <summary>
        /// Disabling a box does not clear its Checked value, so these four values keep their last
        /// setting even while the master box is off.
        /// </summary>
        public void GetFlightTypeChoices(ref CustomFilterProperties.FlightTypeStates states)
        {
            states.isPaxEnabled = PassengerFilter.Checked;
            states.isCargoEnabled = CargoFilter.Checked;
            states.isMilitaryEnabled = MilitaryFilter.Checked;
            states.isGaEnabled = GAFilter.Checked;
        }

        private void SetFlightTypeChoiceEnabled(bool enabledState)
        {
            PassengerFilter.Enabled = enabledState;
            CargoFilter.Enabled = enabledState;
            MilitaryFilter.Enabled = enabledState;
            GAFilter.Enabled = enabledState;
        }

        /// <summary>
        /// Keeps the four category boxes enabled only while the master box is checked. For example,
        /// unchecking the master greys them out but leaves their ticks as they were.
        /// </summary>
        private void FlightCategoryControl_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
            SetFlightTypeChoiceEnabled(FlightCategoryControl.Checked);
        }

        private void PassengerFlightButton_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void CargoFlightsButton_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void MilitaryFlightsButton_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void GAFlightsButton_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void VIPFlightsControl_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            // Only the flag is reset; the controls keep the user's edits, so the getters still
            // return the edited values after Cancel.
            _hasChanged = false;
            this.Close();
        }
        private void LoadNlsText()
        {
            // These look-ups replace the English texts that InitializeComponent set.
            this.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.SELECT_ADDITIONAL_FILTERS);
            Title.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.FILTER_INSTRUCIONS);
            SameATCControl.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.SAME_ATC_AS_USER_ACFT_OR_SELECTED_AI);
            FlightCategoryControl.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.FLIGHT_CATEGORIES);
            PassengerFilter.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.CATEGORIES_PASSENGER);
            CargoFilter.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.CATEGORIES_CARGO);
            MilitaryFilter.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.CATEGORIES_MILITARY);
            GAFilter.Text = Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.CATEGORIES_GA);
        }

        private void CreateToolTips()
        {
            _toolTips.SetToolTip(SameATCControl, Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.MENU_SAME_ATC_TOOLTIP));
            _toolTips.SetToolTip(FlightCategoryControl, Messages.Language.GetNLSText(Messages.Language.STRING_KEYS.MENU_CATEGORIES_TOOLTIP));
            // In WinForms, setting AutomaticDelay to 750 makes InitialDelay 750 ms, AutoPopDelay
            // 7500 ms and ReshowDelay 150 ms.
            _toolTips.AutomaticDelay = 750;
        }

        private void Passenger_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void CargoFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void MilitaryFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            _hasChanged = true;
        }

        private void GAFilter_CheckedChanged(object sender, System.EventArgs e)
        {

            _hasChanged = true;
        }

        private ToolTip _toolTips = new ToolTip();

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Setting MinimumSize and MaximumSize to the same 501x359 fixes the window size, and the
        /// CheckedChanged handlers are wired to their controls here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFilterDialogue));
            this.SameATCControl = new System.Windows.Forms.CheckBox();
            this.FlightCategoryControl = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.Title = new System.Windows.Forms.RichTextBox();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.PassengerFilter = new System.Windows.Forms.CheckBox();
            this.CargoFilter = new System.Windows.Forms.CheckBox();
            this.MilitaryFilter = new System.Windows.Forms.CheckBox();
            this.GAFilter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // SameATCControl
            // 
            this.SameATCControl.AutoSize = true;
            this.SameATCControl.Location = new System.Drawing.Point(16, 81);
            this.SameATCControl.Margin = new System.Windows.Forms.Padding(4);
            this.SameATCControl.Name = "SameATCControl";
            this.SameATCControl.Size = new System.Drawing.Size(390, 21);
            this.SameATCControl.TabIndex = 0;
            this.SameATCControl.Text = "Same Air Traffic Controller as User Aircraft or Selected AI";
            this.SameATCControl.UseVisualStyleBackColor = true;
            this.SameATCControl.CheckedChanged += new System.EventHandler(this.SameATCControl_CheckedChanged);
            // 
            // FlightCategoryControl
            // 
            this.FlightCategoryControl.AutoSize = true;
            this.FlightCategoryControl.Location = new System.Drawing.Point(16, 110);
            this.FlightCategoryControl.Margin = new System.Windows.Forms.Padding(4);
            this.FlightCategoryControl.Name = "FlightCategoryControl";
            this.FlightCategoryControl.Size = new System.Drawing.Size(125, 21);
            this.FlightCategoryControl.TabIndex = 1;
            this.FlightCategoryControl.Text = "Flight Category";
            this.FlightCategoryControl.UseVisualStyleBackColor = true;
            this.FlightCategoryControl.CheckedChanged += new System.EventHandler(this.FlightCategoryControl_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(262, 273);
            this.okButton.Margin = new System.Windows.Forms.Padding(4);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 28);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // Title
            // 
            this.Title.Location = new System.Drawing.Point(16, 15);
            this.Title.Margin = new System.Windows.Forms.Padding(4);
            this.Title.Name = "Title";
            this.Title.ReadOnly = true;
            this.Title.Size = new System.Drawing.Size(452, 42);
            this.Title.TabIndex = 7;
            this.Title.Text = "Select filters in addition to your choice of airport and arrivals, departures or " +
    "all flights.";
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Location = new System.Drawing.Point(370, 273);
            this.MyCancelButton.Margin = new System.Windows.Forms.Padding(4);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(100, 28);
            this.MyCancelButton.TabIndex = 9;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // PassengerFilter
            // 
            this.PassengerFilter.AutoSize = true;
            this.PassengerFilter.Location = new System.Drawing.Point(49, 138);
            this.PassengerFilter.Margin = new System.Windows.Forms.Padding(4);
            this.PassengerFilter.Name = "PassengerFilter";
            this.PassengerFilter.Size = new System.Drawing.Size(143, 21);
            this.PassengerFilter.TabIndex = 10;
            this.PassengerFilter.Text = "Passenger Flights";
            this.PassengerFilter.UseVisualStyleBackColor = true;
            this.PassengerFilter.CheckedChanged += new System.EventHandler(this.Passenger_CheckedChanged);
            // 
            // CargoFilter
            // 
            this.CargoFilter.AutoSize = true;
            this.CargoFilter.Location = new System.Drawing.Point(49, 166);
            this.CargoFilter.Margin = new System.Windows.Forms.Padding(4);
            this.CargoFilter.Name = "CargoFilter";
            this.CargoFilter.Size = new System.Drawing.Size(68, 21);
            this.CargoFilter.TabIndex = 11;
            this.CargoFilter.Text = "Cargo";
            this.CargoFilter.UseVisualStyleBackColor = true;
            this.CargoFilter.CheckedChanged += new System.EventHandler(this.CargoFilter_CheckedChanged);
            // 
            // MilitaryFilter
            // 
            this.MilitaryFilter.AutoSize = true;
            this.MilitaryFilter.Location = new System.Drawing.Point(49, 194);
            this.MilitaryFilter.Margin = new System.Windows.Forms.Padding(4);
            this.MilitaryFilter.Name = "MilitaryFilter";
            this.MilitaryFilter.Size = new System.Drawing.Size(74, 21);
            this.MilitaryFilter.TabIndex = 12;
            this.MilitaryFilter.Text = "Military";
            this.MilitaryFilter.UseVisualStyleBackColor = true;
            this.MilitaryFilter.CheckedChanged += new System.EventHandler(this.MilitaryFilter_CheckedChanged);
            // 
            // GAFilter
            // 
            this.GAFilter.AutoSize = true;
            this.GAFilter.Location = new System.Drawing.Point(49, 222);
            this.GAFilter.Margin = new System.Windows.Forms.Padding(4);
            this.GAFilter.Name = "GAFilter";
            this.GAFilter.Size = new System.Drawing.Size(135, 21);
            this.GAFilter.TabIndex = 13;
            this.GAFilter.Text = "General Aviation";
            this.GAFilter.UseVisualStyleBackColor = true;
            this.GAFilter.CheckedChanged += new System.EventHandler(this.GAFilter_CheckedChanged);
            // 
            // CustomFilterDialogue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 314);
            this.Controls.Add(this.GAFilter);
            this.Controls.Add(this.MilitaryFilter);
            this.Controls.Add(this.CargoFilter);
            this.Controls.Add(this.PassengerFilter);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.FlightCategoryControl);
            this.Controls.Add(this.SameATCControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(501, 359);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(501, 359);
            this.Name = "CustomFilterDialogue";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Select Additonal Filters";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
