/*
 * A Windows Forms dialog that shows the user aircraft's current conditions as disabled checkboxes,
 * next to its state and its departure and arrival remarks. It also lets the operator pick a
 * replacement state from a combo box. Picking an entry raises OverrideState, which previews the
 * state on a clone of the flight's InternalData with commit false, fills the remark boxes, and
 * recolours the condition boxes through UpdateColours. OK reads the selection again and applies it
 * to the row's own InternalData with commit true. Cancel closes without applying anything. The
 * client, flight row and aircraft are stored at construction, and every handler reads them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using static PELRENIX.Simulator.Objects.Flights;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Shows the aircraft's current conditions and remarks. It lets the operator preview another
    /// state's remarks and required conditions, then apply that state on OK.
    /// </summary>
    public class UserStateValuesDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Client that interprets a chosen state for the flight and translates normalised states
        /// into remark text.
        /// </summary>
        private STBClient _tb;
        /// <summary>
        /// May be null. When it is, OverrideState does nothing and OK only closes the dialog.
        /// </summary>
        private DataRow _userFlight;
        private UserAircraft _userAircraft;
        /// <summary>
        /// Taken from the row's internal flight details column. OK passes this object to the client
        /// so its changes land in the row, while previews only ever work on clones of it.
        /// </summary>
        private InternalData _intData = null; 

        /// <summary>
        /// Always the first combo entry. HasStateChanged maps it to null, which means "no
        /// override".
        /// </summary>
        private const string DEFAULT_VALUE = "Do Not Override";
        private System.Windows.Forms.Button ok_button;
        private System.Windows.Forms.CheckBox landingLights;
        private System.Windows.Forms.CheckBox pushingBack;
        private System.Windows.Forms.CheckBox mainExitOpen;
        private System.Windows.Forms.CheckBox parkingBrakeOn;
        private System.Windows.Forms.CheckBox enginesRunning;
        private System.Windows.Forms.CheckBox onGround;
        private System.Windows.Forms.CheckBox avionicsOn;
        private System.Windows.Forms.CheckBox nearestToDeparture;
        private System.Windows.Forms.CheckBox nearestToArrival;
        private System.Windows.Forms.GroupBox fsStateGroup;
        private System.Windows.Forms.TextBox fsState;
        private System.Windows.Forms.GroupBox departureGroup;
        private System.Windows.Forms.TextBox departureRemark;
        private System.Windows.Forms.GroupBox arrivalGroup;
        private System.Windows.Forms.TextBox arrivalRemark;
        private System.Windows.Forms.CheckBox FastenSeatBelts;
        private System.Windows.Forms.ComboBox stateOverride;
        private System.Windows.Forms.Label overrideLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox UserStateGroup;
        /// <summary>
        /// Created as a field initialiser, so it already exists when the constructor calls
        /// CreateToolTips.
        /// </summary>
        private System.Windows.Forms.ToolTip _tips = new System.Windows.Forms.ToolTip();
        private System.Windows.Forms.RichTextBox richTextBox1;
        /// <summary>
        /// A single box stands for either gear or flaps. Its label is rewritten by the gear and
        /// flaps setters and by UpdateColours.
        /// </summary>
        private System.Windows.Forms.CheckBox FlapsGearComposite;
        private System.ComponentModel.IContainer components = null;

        public UserStateValuesDlg(STBClient tb, DataRow userFlight, UserAircraft userAircraft)
      {
         // Controls must exist before CreateToolTips attaches tips to them.
         InitializeComponent();
         CreateToolTips();

         _tb = tb;
         _userFlight = userFlight;
         _userAircraft = userAircraft;
         // Only the next statement is guarded. The culture lookup below runs whether or not a row
         // was given.
         if (_userFlight != null)
            _intData = (InternalData)_userFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // Title-casing follows the current thread's culture.
            System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.TextInfo ti = ci.TextInfo;


         stateOverride.Items.Add(DEFAULT_VALUE);
         // The default must be added before it is selected. Selecting it fires
         // SelectedIndexChanged, so OverrideState runs during construction and greys every
         // condition.
         stateOverride.SelectedItem = DEFAULT_VALUE;

         // Names are title-cased here and lower-cased again in HasStateChanged. For example, "push
         // back 1" is shown as "Push Back 1" and passed on as "push back 1". Keep the lower-case
         // spelling matching the state names that GetStateConfig and InterpretChangedAircraftState
         // accept.
         stateOverride.Items.Add(ti.ToTitleCase("departure sleep"));
         stateOverride.Items.Add(ti.ToTitleCase("preflight support"));
         stateOverride.Items.Add(ti.ToTitleCase("startup"));
         stateOverride.Items.Add(ti.ToTitleCase("push back 1"));
         stateOverride.Items.Add(ti.ToTitleCase("push back 2"));
         stateOverride.Items.Add(ti.ToTitleCase("pre taxi out"));
         stateOverride.Items.Add(ti.ToTitleCase("taxi out"));
         stateOverride.Items.Add(ti.ToTitleCase("takeoff 1"));
         stateOverride.Items.Add(ti.ToTitleCase("takeoff 2"));
         stateOverride.Items.Add(ti.ToTitleCase("enroute"));
         stateOverride.Items.Add(ti.ToTitleCase("landing"));
         stateOverride.Items.Add(ti.ToTitleCase("rollout"));
         stateOverride.Items.Add(ti.ToTitleCase("taxi in"));
         stateOverride.Items.Add(ti.ToTitleCase("shutdown"));
         stateOverride.Items.Add(ti.ToTitleCase("postflight support"));
         stateOverride.Items.Add(ti.ToTitleCase("arrival sleep"));
      }

      /// <summary>
      /// Each of these setters only ticks its box, and none of them clears one. The condition
      /// colours are not recomputed here; they change only when the override selection changes.
      /// </summary>
      public void SetFastenSeatBeltsOn()
      {
         FastenSeatBelts.Checked = true;
      }

      public void SetAvionicsOn()
      {
         avionicsOn.Checked = true;
      }

      public void SetExitOpen()
      {
         mainExitOpen.Checked = true;
      }

      public void SetParkingBrakeOn()
      {
         parkingBrakeOn.Checked = true;
      }

      public void SetPushingBack()
      {
         pushingBack.Checked = true;
      }

      public void SetEnginesRunning()
      {
         enginesRunning.Checked = true;
      }

      public void SetLandingLightsOn()
      {
         landingLights.Checked = true;
      }

      public void SetOnGround()
      {
         onGround.Checked = true;
      }

      /// <summary>
      /// UpdateColours reads this tick when the selected state is "enroute". Set it before the
      /// operator picks Enroute, or the arrival box is the one highlighted.
      /// </summary>
      public void SetDepartureNearest()
      {
         nearestToDeparture.Checked = true;
      }

      public void SetArrivalNearest()
      {
         nearestToArrival.Checked = true;
      }

      /// <summary>
      /// The box is read-only, so this text is what the operator sees as the current state.
      /// </summary>
      public void SetFsState(string state)
      {
         fsState.Text = state;
      }

      /// <summary>
      /// A preview overwrites this text. Returning to the default entry only greys the colours and
      /// does not restore the remark set here.
      /// </summary>
      public void SetDepartureRemark(string remark)
      {
         departureRemark.Text = remark;
      }

      public void SetArrivalRemark(string remark)
      {
         arrivalRemark.Text = remark;
      }

      /// <summary>
      /// Seat belts and avionics take turns at being shown. Calling either setter hides the other
      /// box.
      /// </summary>
      public void EnableSeatBelts()
      {
         FastenSeatBelts.Visible = true;
         avionicsOn.Visible = false;
      }

      public void EnableAvionics()
      {
         FastenSeatBelts.Visible = false;
         avionicsOn.Visible = true;
      }

        /// <summary>
        /// Gear and flaps share one checkbox. The label and tick reflect whichever of these two
        /// setters was called last.
        /// </summary>
        public void SetGearState(bool checkedState)
        {
            // UpdateColours may replace this label with "Flaps Down" or "Gear Down" when the
            // selected state requires one of them.
            FlapsGearComposite.Text = "Gear Down";
            FlapsGearComposite.Checked = checkedState;
        }

        public void SetFlapsState(bool checkedState)
        {
            FlapsGearComposite.Text = "Flaps Down";
            FlapsGearComposite.Checked = checkedState;
        }

        public void HideFlapsGearComposite()
        {
            // Hiding does not stop UpdateColours from setting this box's colour and label.
            FlapsGearComposite.Visible = false;
        }

        private void ok_button_Click(object sender, System.EventArgs e)
      {
         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("> UserStateValuesDlg.OK()");

         if (_userFlight != null)
         {
            // The selection is read again rather than reused from the preview. OK therefore
            // applies whatever entry is selected at the moment the button is pressed.
            string newState = HasStateChanged();
            if (newState != null)
            {
               // simObjectId is read through the UserAircraft type, not through _userAircraft.
               // Without a value, nothing is applied and an error is traced.
               if ((UserAircraft.simObjectId != null) &&
                     UserAircraft.simObjectId.HasValue)
               {
                  // Passes the row's own _intData with commit true; this is the only place a
                  // selected state is applied, and Cancel never reaches it.
                  _tb.InterpretChangedAircraftState(UserAircraft.simObjectId.Value, _userFlight, newState, _intData, true);
                  // Logs _intData after the call, so it shows whatever state values the call left
                  // in it.
                  if (TraceLogEx.traceSwitch.TraceVerbose)
                     TraceLogEx.Write("UserStateValuesDlg.OK() User flight overridden to dep state {0}, arr state {1}.",
                        _intData.normalisedDepartureState, _intData.normalisedArrivalState);
               }
               else if (TraceLogEx.traceSwitch.TraceError)
                  TraceLogEx.Write("UserStateValues.OK() SPOT User Flight does not have an object id in the simulator.");
            }
         }
         // Reached on every path, including a null row and the default entry.
         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("< UserStateValues.OK()");
         // Closes whether or not a state was applied.
         this.Close();
      }

      /// <summary>
      /// Handler for the combo's SelectedIndexChanged. It also runs once from the constructor, when
      /// the default entry is selected.
      /// </summary>
      private void OverrideState(object sender, System.EventArgs e)
      {
         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("> UserStateValues.OverrideState()");

         if (_userFlight != null)
         {
            // The default entry gives null and leads to the greying branch. Any other entry gives
            // its lower-case name for the preview.
            string newState = HasStateChanged();
            if (newState != null)
               UpdateDlgForOverrideState(newState);
            else
            {
               if (TraceLogEx.traceSwitch.TraceVerbose)
                  TraceLogEx.Write("UserStateValues.OverrideState() No longer overriding");
               // Not overriding means no required conditions, so the defaults grey every box.
               UserAircraft.USER_STATES_CONFIGURATION config = new UserAircraft.USER_STATES_CONFIGURATION();
               UpdateColours(ref config);
            }
         }

         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("< UserStateValues.OverrideState()");
      }

      /// <summary>
      /// Computes the preview for a lower-case state name: remarks from a cloned InternalData, and
      /// highlight colours from the aircraft's configuration for that state.
      /// </summary>
      private void UpdateDlgForOverrideState(string newState)
      {
         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("> UserStateValuesDlg.UpdateDlgForOverrideState()");

         // Without a simulator object id, neither the preview nor the apply can be computed.
         // Remarks and colours keep their previous values.
         if (UserAircraft.simObjectId == null || !UserAircraft.simObjectId.HasValue)
         {
            if (TraceLogEx.traceSwitch.TraceError)
               TraceLogEx.Write("< UserStateValues.UpdateDlgForOverrideState() SPT User Flight does not have an object id in the simulator.");
            return;
         }

         // Previews on a clone with commit false, so the live _intData in the row stays unchanged
         // until OK applies the state.
         InternalData newIntData = _intData.Clone();
         // The clone is dropped when this method returns. Only its normalised states and flight
         // type are used to build the remarks below.
         _tb.InterpretChangedAircraftState(UserAircraft.simObjectId.Value, _userFlight, newState, newIntData, false);
         // Both remarks are rebuilt from the preview clone's normalised states together with the
         // same flight type.
         departureRemark.Text = _tb.TranslateDepartureState(newIntData.normalisedDepartureState, 
            newIntData.flightType);
         arrivalRemark.Text = _tb.TranslateArrivalState(newIntData.normalisedArrivalState, 
            newIntData.flightType);
         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("UserStateValues.UpdateDlgForOverrideState() User flight changed to dep remark {0}, arr remark {1}.",
               departureRemark.Text, arrivalRemark.Text);
         // Uses the lower-case name that HasStateChanged returned, such as "takeoff 1".
         UserAircraft.USER_STATES_CONFIGURATION newConfig = _userAircraft.GetStateConfig(newState);
         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("UserStateValues.UpdateDlgForOverrideState() State:{0}, Config:{1}.",
               newState, newConfig);
         UpdateColours(ref newConfig);

         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("< UserStateValues.UpdateDlgForOverrideState()");

      }

      /// <summary>
      /// Yellow marks a condition that the selected state needs, and grey is the form's own
      /// background. Every branch writes both colours of a pair, so the result does not depend on
      /// the previous selection.
      /// </summary>
      private void UpdateColours(ref UserAircraft.USER_STATES_CONFIGURATION config)
      {
            // "Grey" is whatever the form's own back colour is, so a box with no requirement
            // blends into the form.
            Color grey = this.BackColor;
            Color yellow = Color.Yellow;

         // Both boxes are coloured, but only one of them is shown, as chosen by EnableSeatBelts or
         // EnableAvionics.
         if (config.avionicsOrSeatBelt)
         {
            avionicsOn.BackColor = yellow;
            FastenSeatBelts.BackColor = yellow;
         }
         else
         {
            avionicsOn.BackColor = grey;
            FastenSeatBelts.BackColor = grey;
         }
         // A sequence of 0 needs neither airport. A default-constructed config has sequence 0 and
         // every flag false, so every condition turns grey.
         if (config.sequence == 0)
         {
            // Sequence 0 needs neither airport, so both boxes lose any earlier highlight.
            nearestToDeparture.BackColor = grey;
            nearestToArrival.BackColor = grey;
         }
         else if (config.state == "enroute")
         {
            // In the enroute state the highlight follows the current tick, not the config. For
            // example, when SetDepartureNearest was never called, the arrival box turns yellow and
            // the departure box turns grey.
            if (nearestToDeparture.Checked)
            {
               nearestToDeparture.BackColor = yellow;
               nearestToArrival.BackColor = grey;
            }
            else
            {
               nearestToArrival.BackColor = yellow;
               nearestToDeparture.BackColor = grey;
            }
         }
         else
         {
            // For any other state, the config's departureAirportClosest flag chooses which single
            // airport box is yellow.
            if (config.departureAirportClosest)
            {
               nearestToDeparture.BackColor = yellow;
               nearestToArrival.BackColor = grey;
            }
            else
            {
               nearestToArrival.BackColor = yellow;
               nearestToDeparture.BackColor = grey;
            }
         }
         // Each of the following flags maps one-to-one onto the background of its own checkbox.
         if (config.engineRunning)
            enginesRunning.BackColor = yellow;
         else
            enginesRunning.BackColor = grey;

         if (config.exitOpen)
            mainExitOpen.BackColor = yellow;
         else
            mainExitOpen.BackColor = grey;

         if (config.landingLightsOn)
            landingLights.BackColor = yellow;
         else
            landingLights.BackColor = grey;

         if (config.onGround)
            onGround.BackColor = yellow;
         else
            onGround.BackColor = grey;

         if (config.parkingBrakeOn)
            parkingBrakeOn.BackColor = yellow;
         else
            parkingBrakeOn.BackColor = grey;

         if (config.pushingBack)
            pushingBack.BackColor = yellow;
         else
            pushingBack.BackColor = grey;

         // Gear takes precedence. It is required when the aircraft is on the ground or has its
         // landing lights on. Flaps are required only with landing lights on.
         if (_userAircraft.gearsWork && (config.onGround || config.landingLightsOn))
         {
            FlapsGearComposite.BackColor = yellow;
            FlapsGearComposite.Text = "Gear Down";
         }
         else if (_userAircraft.flapsWork && config.landingLightsOn)
         {
            FlapsGearComposite.BackColor = yellow;
            FlapsGearComposite.Text = "Flaps Down";
         }
         else
         {
            // No requirement: the box turns grey but keeps its current label, which is the one
            // last set by a gear or flaps setter or by an earlier branch. For example, when
            // gearsWork is false, flapsWork is true and landingLightsOn is true, the box reads
            // "Flaps Down" in yellow. When onGround is true and gearsWork is true, it reads "Gear
            // Down" in yellow instead.
            FlapsGearComposite.BackColor = grey;
         }
      }

      /// <summary>
      /// Returns null while the default entry is selected. Otherwise it returns the selection in
      /// lower case, ready to pass on as the state name.
      /// </summary>
      private string HasStateChanged()
      {
         if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("> UserStateValues.HasStateChanged()");

         // ToLower uses the current culture, as ToTitleCase did when the entries were added. For
         // example, "Push Back 1" becomes "push back 1".
         string newValue = (string)stateOverride.SelectedItem;
         newValue = newValue.ToLower();
         // Compared in lower case because newValue was already lower-cased.
         if (newValue == DEFAULT_VALUE.ToLower())
         {
            if (TraceLogEx.traceSwitch.TraceVerbose)
               TraceLogEx.Write("< UserStateValues.HasStateChanged() Not changed.");
            return null;
         }
         else
         {
            if (TraceLogEx.traceSwitch.TraceVerbose)
               TraceLogEx.Write("< UserStateValues.InterpretState() Changed to {0}", newValue);
            return newValue;
         }
      }

      /// <summary>
      /// Closes without calling InterpretChangedAircraftState. The row's InternalData keeps its
      /// earlier values because previews only touched clones.
      /// </summary>
      private void CancelButton_Click(object sender, System.EventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Tips go on both each group and its inner control, so hovering over either one shows the
      /// same text.
      /// </summary>
      private void CreateToolTips()
      {
         _tips.SetToolTip(UserStateGroup, "Lists the current conidtion of various aircraft systems.  Yellow backgrounds indicates the required (checked) conditions to achieve the selected User Aircraft State Override.");
         _tips.SetToolTip(fsState, "The current overall state of the user aircraft.  This is used to determine the departure and arrival remarks.");
         _tips.SetToolTip(fsStateGroup, "The current overall state of the user aircraft.  This is used to determine the departure and arrival remarks.");
         _tips.SetToolTip(stateOverride, "Select a new user aircraft state, see the corresponding arrival and departure remarks, and have it applied to the user aircraft after pressing the OK button.");
         _tips.SetToolTip(overrideLabel, "Select a new user aircraft state, see the corresponding arrival and departure remarks, and have it applied to the user aircraft after pressing the OK button.");
         _tips.SetToolTip(departureGroup, "The current user aircraft departure remark, or a new remark corresponding to the selected override state.");
         _tips.SetToolTip(departureRemark, "The current user aircraft departure remark, or a new remark corresponding to the selected override state.");
         _tips.SetToolTip(arrivalGroup, "The current user aircraft arrival remark, or a new remark corresponding to the selected override state.");
         _tips.SetToolTip(arrivalRemark, "The current user aircraft arrival remark, or a new remark corresponding to the selected override state.");
      }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer code assigns it; the check guards that case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserStateValuesDlg));
            this.ok_button = new System.Windows.Forms.Button();
            this.landingLights = new System.Windows.Forms.CheckBox();
            this.pushingBack = new System.Windows.Forms.CheckBox();
            this.mainExitOpen = new System.Windows.Forms.CheckBox();
            this.parkingBrakeOn = new System.Windows.Forms.CheckBox();
            this.enginesRunning = new System.Windows.Forms.CheckBox();
            this.onGround = new System.Windows.Forms.CheckBox();
            this.avionicsOn = new System.Windows.Forms.CheckBox();
            this.nearestToDeparture = new System.Windows.Forms.CheckBox();
            this.nearestToArrival = new System.Windows.Forms.CheckBox();
            this.fsStateGroup = new System.Windows.Forms.GroupBox();
            this.overrideLabel = new System.Windows.Forms.Label();
            this.stateOverride = new System.Windows.Forms.ComboBox();
            this.fsState = new System.Windows.Forms.TextBox();
            this.departureGroup = new System.Windows.Forms.GroupBox();
            this.departureRemark = new System.Windows.Forms.TextBox();
            this.arrivalGroup = new System.Windows.Forms.GroupBox();
            this.arrivalRemark = new System.Windows.Forms.TextBox();
            this.FastenSeatBelts = new System.Windows.Forms.CheckBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.UserStateGroup = new System.Windows.Forms.GroupBox();
            this.FlapsGearComposite = new System.Windows.Forms.CheckBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.fsStateGroup.SuspendLayout();
            this.departureGroup.SuspendLayout();
            this.arrivalGroup.SuspendLayout();
            this.UserStateGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // ok_button
            // 
            this.ok_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ok_button.Location = new System.Drawing.Point(283, 363);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new System.Drawing.Size(75, 23);
            this.ok_button.TabIndex = 0;
            this.ok_button.Text = "OK";
            this.ok_button.UseVisualStyleBackColor = true;
            this.ok_button.Click += new System.EventHandler(this.ok_button_Click);
            // 
            // landingLights
            // 
            this.landingLights.AutoSize = true;
            this.landingLights.Enabled = false;
            this.landingLights.Location = new System.Drawing.Point(6, 133);
            this.landingLights.Name = "landingLights";
            this.landingLights.Size = new System.Drawing.Size(95, 17);
            this.landingLights.TabIndex = 1;
            this.landingLights.Text = "Landing Lights";
            this.landingLights.UseVisualStyleBackColor = true;
            // 
            // pushingBack
            // 
            this.pushingBack.AutoSize = true;
            this.pushingBack.Enabled = false;
            this.pushingBack.Location = new System.Drawing.Point(6, 202);
            this.pushingBack.Name = "pushingBack";
            this.pushingBack.Size = new System.Drawing.Size(92, 17);
            this.pushingBack.TabIndex = 2;
            this.pushingBack.Text = "Pushing Back";
            this.pushingBack.UseVisualStyleBackColor = true;
            // 
            // mainExitOpen
            // 
            this.mainExitOpen.AutoSize = true;
            this.mainExitOpen.BackColor = System.Drawing.SystemColors.Menu;
            this.mainExitOpen.Enabled = false;
            this.mainExitOpen.Location = new System.Drawing.Point(6, 63);
            this.mainExitOpen.Name = "mainExitOpen";
            this.mainExitOpen.Size = new System.Drawing.Size(98, 17);
            this.mainExitOpen.TabIndex = 3;
            this.mainExitOpen.Text = "Main Exit Open\r\n";
            this.mainExitOpen.UseVisualStyleBackColor = false;
            // 
            // parkingBrakeOn
            // 
            this.parkingBrakeOn.AutoSize = true;
            this.parkingBrakeOn.Enabled = false;
            this.parkingBrakeOn.Location = new System.Drawing.Point(6, 86);
            this.parkingBrakeOn.Name = "parkingBrakeOn";
            this.parkingBrakeOn.Size = new System.Drawing.Size(110, 17);
            this.parkingBrakeOn.TabIndex = 4;
            this.parkingBrakeOn.Text = "Parking Brake On";
            this.parkingBrakeOn.UseVisualStyleBackColor = true;
            // 
            // enginesRunning
            // 
            this.enginesRunning.AutoSize = true;
            this.enginesRunning.Enabled = false;
            this.enginesRunning.Location = new System.Drawing.Point(6, 110);
            this.enginesRunning.Name = "enginesRunning";
            this.enginesRunning.Size = new System.Drawing.Size(107, 17);
            this.enginesRunning.TabIndex = 5;
            this.enginesRunning.Text = "Engines Running";
            this.enginesRunning.UseVisualStyleBackColor = true;
            // 
            // onGround
            // 
            this.onGround.AutoSize = true;
            this.onGround.Enabled = false;
            this.onGround.Location = new System.Drawing.Point(6, 179);
            this.onGround.Name = "onGround";
            this.onGround.Size = new System.Drawing.Size(78, 17);
            this.onGround.TabIndex = 6;
            this.onGround.Text = "On Ground";
            this.onGround.UseVisualStyleBackColor = true;
            // 
            // avionicsOn
            // 
            this.avionicsOn.AutoSize = true;
            this.avionicsOn.Enabled = false;
            this.avionicsOn.Location = new System.Drawing.Point(6, 226);
            this.avionicsOn.Name = "avionicsOn";
            this.avionicsOn.Size = new System.Drawing.Size(83, 17);
            this.avionicsOn.TabIndex = 7;
            this.avionicsOn.Text = "Avionics On";
            this.avionicsOn.UseVisualStyleBackColor = true;
            // 
            // nearestToDeparture
            // 
            this.nearestToDeparture.AutoSize = true;
            this.nearestToDeparture.Enabled = false;
            this.nearestToDeparture.Location = new System.Drawing.Point(6, 19);
            this.nearestToDeparture.Name = "nearestToDeparture";
            this.nearestToDeparture.Size = new System.Drawing.Size(162, 17);
            this.nearestToDeparture.TabIndex = 8;
            this.nearestToDeparture.Text = "Nearest To Departure Airport";
            this.nearestToDeparture.UseVisualStyleBackColor = true;
            // 
            // nearestToArrival
            // 
            this.nearestToArrival.AutoSize = true;
            this.nearestToArrival.Enabled = false;
            this.nearestToArrival.Location = new System.Drawing.Point(6, 40);
            this.nearestToArrival.Name = "nearestToArrival";
            this.nearestToArrival.Size = new System.Drawing.Size(144, 17);
            this.nearestToArrival.TabIndex = 9;
            this.nearestToArrival.Text = "Nearest To Arrival Airport";
            this.nearestToArrival.UseVisualStyleBackColor = true;
            // 
            // fsStateGroup
            // 
            this.fsStateGroup.Controls.Add(this.overrideLabel);
            this.fsStateGroup.Controls.Add(this.stateOverride);
            this.fsStateGroup.Controls.Add(this.fsState);
            this.fsStateGroup.Location = new System.Drawing.Point(225, 12);
            this.fsStateGroup.Name = "fsStateGroup";
            this.fsStateGroup.Size = new System.Drawing.Size(202, 95);
            this.fsStateGroup.TabIndex = 10;
            this.fsStateGroup.TabStop = false;
            this.fsStateGroup.Text = "User Aircraft State";
            // 
            // overrideLabel
            // 
            this.overrideLabel.AutoSize = true;
            this.overrideLabel.Location = new System.Drawing.Point(6, 48);
            this.overrideLabel.Name = "overrideLabel";
            this.overrideLabel.Size = new System.Drawing.Size(47, 13);
            this.overrideLabel.TabIndex = 15;
            this.overrideLabel.Text = "Override";
            // 
            // stateOverride
            // 
            this.stateOverride.FormattingEnabled = true;
            this.stateOverride.Location = new System.Drawing.Point(9, 64);
            this.stateOverride.Name = "stateOverride";
            this.stateOverride.Size = new System.Drawing.Size(188, 21);
            this.stateOverride.TabIndex = 14;
            this.stateOverride.SelectedIndexChanged += new System.EventHandler(this.OverrideState);
            // 
            // fsState
            // 
            this.fsState.Location = new System.Drawing.Point(6, 19);
            this.fsState.Name = "fsState";
            this.fsState.ReadOnly = true;
            this.fsState.Size = new System.Drawing.Size(188, 20);
            this.fsState.TabIndex = 0;
            // 
            // departureGroup
            // 
            this.departureGroup.Controls.Add(this.departureRemark);
            this.departureGroup.Location = new System.Drawing.Point(225, 148);
            this.departureGroup.Name = "departureGroup";
            this.departureGroup.Size = new System.Drawing.Size(202, 52);
            this.departureGroup.TabIndex = 11;
            this.departureGroup.TabStop = false;
            this.departureGroup.Text = "Departure Remark";
            // 
            // departureRemark
            // 
            this.departureRemark.Location = new System.Drawing.Point(6, 19);
            this.departureRemark.Name = "departureRemark";
            this.departureRemark.Size = new System.Drawing.Size(188, 20);
            this.departureRemark.TabIndex = 0;
            // 
            // arrivalGroup
            // 
            this.arrivalGroup.Controls.Add(this.arrivalRemark);
            this.arrivalGroup.Location = new System.Drawing.Point(225, 238);
            this.arrivalGroup.Name = "arrivalGroup";
            this.arrivalGroup.Size = new System.Drawing.Size(202, 52);
            this.arrivalGroup.TabIndex = 12;
            this.arrivalGroup.TabStop = false;
            this.arrivalGroup.Text = "Arrival Remark";
            // 
            // arrivalRemark
            // 
            this.arrivalRemark.Location = new System.Drawing.Point(6, 19);
            this.arrivalRemark.Name = "arrivalRemark";
            this.arrivalRemark.Size = new System.Drawing.Size(188, 20);
            this.arrivalRemark.TabIndex = 0;
            // 
            // FastenSeatBelts
            // 
            this.FastenSeatBelts.AutoSize = true;
            this.FastenSeatBelts.Enabled = false;
            this.FastenSeatBelts.Location = new System.Drawing.Point(6, 249);
            this.FastenSeatBelts.Name = "FastenSeatBelts";
            this.FastenSeatBelts.Size = new System.Drawing.Size(172, 17);
            this.FastenSeatBelts.TabIndex = 13;
            this.FastenSeatBelts.Text = "Fasten Seat Belts / Off Ground";
            this.FastenSeatBelts.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(364, 363);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 14;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // UserStateGroup
            // 
            this.UserStateGroup.Controls.Add(this.FlapsGearComposite);
            this.UserStateGroup.Controls.Add(this.nearestToDeparture);
            this.UserStateGroup.Controls.Add(this.landingLights);
            this.UserStateGroup.Controls.Add(this.pushingBack);
            this.UserStateGroup.Controls.Add(this.mainExitOpen);
            this.UserStateGroup.Controls.Add(this.parkingBrakeOn);
            this.UserStateGroup.Controls.Add(this.enginesRunning);
            this.UserStateGroup.Controls.Add(this.onGround);
            this.UserStateGroup.Controls.Add(this.avionicsOn);
            this.UserStateGroup.Controls.Add(this.nearestToArrival);
            this.UserStateGroup.Controls.Add(this.FastenSeatBelts);
            this.UserStateGroup.Location = new System.Drawing.Point(12, 12);
            this.UserStateGroup.Name = "UserStateGroup";
            this.UserStateGroup.Size = new System.Drawing.Size(195, 278);
            this.UserStateGroup.TabIndex = 25;
            this.UserStateGroup.TabStop = false;
            this.UserStateGroup.Text = "Current User Situation";
            // 
            // FlapsGearComposite
            // 
            this.FlapsGearComposite.AutoSize = true;
            this.FlapsGearComposite.Enabled = false;
            this.FlapsGearComposite.Location = new System.Drawing.Point(6, 156);
            this.FlapsGearComposite.Name = "FlapsGearComposite";
            this.FlapsGearComposite.Size = new System.Drawing.Size(120, 17);
            this.FlapsGearComposite.TabIndex = 15;
            this.FlapsGearComposite.Text = "Flaps or Gear Down";
            this.FlapsGearComposite.UseVisualStyleBackColor = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point(18, 296);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(409, 61);
            this.richTextBox1.TabIndex = 26;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            // 
            // UserStateValuesDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 398);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.UserStateGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.arrivalGroup);
            this.Controls.Add(this.departureGroup);
            this.Controls.Add(this.fsStateGroup);
            this.Controls.Add(this.ok_button);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 299);
            this.Name = "UserStateValuesDlg";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "User State Values";
            this.fsStateGroup.ResumeLayout(false);
            this.fsStateGroup.PerformLayout();
            this.departureGroup.ResumeLayout(false);
            this.departureGroup.PerformLayout();
            this.arrivalGroup.ResumeLayout(false);
            this.arrivalGroup.PerformLayout();
            this.UserStateGroup.ResumeLayout(false);
            this.UserStateGroup.PerformLayout();
            this.ResumeLayout(false);

      }
      #endregion
   }
}
