/*
 * Presents a settings dialog that loads the user's saved flight role, departure and arrival
 * schedule choices, airport source and airline overrides from the application settings into its
 * controls, lets the user edit them, and writes them back on OK. The constructor builds the
 * controls, fills them through the Load methods, then clears the change flags, because filling
 * controls raises the same CheckedChanged and TextChanged handlers that set those flags during
 * editing. Each handler marks one group of settings as changed, and callers read these flags and
 * OkPressed after the dialog closes. OK validates the two minute offsets and, for user-specified
 * airports, the ICAO codes before saving; any failed check keeps the dialog open with nothing
 * saved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;

namespace PELRENIX.STB.Client
{
	/// <summary>
	/// Dialog for configuring the user's flight role, schedule, airports and airline overrides.
	/// </summary>
	public class UserFlightSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox UserRoleGroup;
		private System.Windows.Forms.RadioButton PassengerChoice;
		private System.Windows.Forms.RadioButton MilitaryChoice;
		private System.Windows.Forms.RadioButton GaChoice;
		private System.Windows.Forms.RadioButton CargoChoice;
		private System.Windows.Forms.Button QuitButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Label Minutes1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Text boxes declared public can be read or written by other classes directly, alongside
		/// the Get and Set methods below.
		/// </summary>
		public System.Windows.Forms.TextBox DepartureTime;
		public System.Windows.Forms.TextBox FlightTime;
		private System.Windows.Forms.GroupBox ArrivalScheduleGroup;
		private System.Windows.Forms.RadioButton DepartureTimeChoice;
		private System.Windows.Forms.RadioButton StbCalcDepartureChoice;
		private System.Windows.Forms.RadioButton StbCalcArrivalChoice;
		private System.Windows.Forms.RadioButton FlightTimeChoice;
		private System.Windows.Forms.GroupBox DepartureScheduleGroup;
		private System.Windows.Forms.GroupBox AirportsControl;
		private System.Windows.Forms.RadioButton FlightPlannerChoice;
		public System.Windows.Forms.TextBox DepartureIcao;
		private System.Windows.Forms.RadioButton UserCodeChoice;
		private System.Windows.Forms.Label ArrivalIcaoLabel;
		private System.Windows.Forms.Label DepartureIcaoLabel;
		public System.Windows.Forms.TextBox ArrivalIcao;
		/// <summary>
		/// The fp boxes show the simulator flight plan airports supplied through SetFpAirport; the
		/// designer disables them, so they are display only and have no change handlers.
		/// </summary>
		public System.Windows.Forms.TextBox fpArrivalIcao;
		private System.Windows.Forms.Label fpArrivalLabel;
		private System.Windows.Forms.Label fpDepartureLabel;
		public System.Windows.Forms.TextBox fpDepartureIcao;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.TextBox UserFlightNumberCtrl;
		public System.Windows.Forms.TextBox UserIataCtrl;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.TextBox UserCallsignCtrl;

		// tool tips are good -drop down help messages
		private System.Windows.Forms.ToolTip _tips = new System.Windows.Forms.ToolTip();

		// check to see if the panel selections changed
		private bool _scheduleChanged = false;
		/// <summary>
		/// True once any departure or arrival schedule button or either minutes box raised a change
		/// event after loading; it is kept apart from DescriptionChanged.
		/// </summary>
		public bool ScheduleChanged
		{
			get { return _scheduleChanged; }
		}
		/// <summary>
		/// Each flag here is set by its control's change handler and cleared at the end of
		/// LoadFormProperties.
		/// </summary>
		private bool _roleChanged = false;
		private bool _flightPlanChanged = false;
		private bool _flightNumberChanged = false;
		private bool _iataChanged = false;
		private bool _callsignChanged = false;

		/// <summary>
		/// Combines the role, airport-source, flight number, IATA and callsign flags, so a
		/// schedule-only edit leaves it false. A flag stays true even if the user edits a value
		/// back to its original text.
		/// </summary>
		public bool DescriptionChanged
		{
			get { return (_roleChanged || _flightPlanChanged || _flightNumberChanged || _iataChanged || _callsignChanged); }
		}

		public bool RoleChanged
		{
			get { return _roleChanged; }
		}
		public bool FlightPlanChanged
		{
			get { return _flightPlanChanged; }
		}
		public bool FlightNumberChanged
		{
			get { return _flightNumberChanged; }
		}
		public bool IataChanged
		{
			get { return _iataChanged; }
		}
		public bool CallsignChanged
		{
			get { return _callsignChanged; }
		}

		private bool _reset = false;
		public bool Reset
		{ get { return _reset; } }

		/// <summary>
		/// Set only in OKButton_Click after validation and saving succeed. Cancel leaves it false,
		/// and the OK button has no DialogResult, so callers use this to tell a committed dialog
		/// from a cancelled one.
		/// </summary>
		private bool _okPressed = false;
		public bool OkPressed
		{ get { return _okPressed; } }

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The order matters: controls must exist before the caption, tooltips and loaded values
		/// are applied, and the flags are cleared last because loading values fires the change
		/// handlers.
		/// </summary>
		public UserFlightSettings()
		{
			InitializeComponent();
			// Replaces the designer caption with the simulator name returned by the names helper.
			FlightPlannerChoice.Text = String.Format("From {0} Flight Planner.", PELRENIX.STB.Simulator.Names.FlightSimulator.GetSimulatorName());
			CreateToolTips();
			LoadFormProperties();
			_scheduleChanged = false;
			_roleChanged = false;
			_reset = false;
		}

		#region Read Control State
		/// <summary>
		/// Returns the selected flight type.
		/// </summary>
		public Aircraft.FLIGHT_TYPE GetFlightType()
		{
			// If no role button is checked, the enum's default value is returned. The four buttons
			// share one group box, so at most one is checked and only one of these tests matches.
			Aircraft.FLIGHT_TYPE flightType = default(Aircraft.FLIGHT_TYPE);
			if (this.PassengerChoice.Checked)
				flightType = Aircraft.FLIGHT_TYPE.PASSENGER;
			if (this.CargoChoice.Checked)
				flightType = Aircraft.FLIGHT_TYPE.CARGO;
			if (this.MilitaryChoice.Checked)
				flightType = Aircraft.FLIGHT_TYPE.MILITARY;
			if (this.GaChoice.Checked)
				flightType = Aircraft.FLIGHT_TYPE.GENERAL;

			return flightType;
		}

		/// <summary>
		/// Selects the correct radio button based on the flight type.
		/// </summary>
		private void SetFlightTypeControl(Aircraft.FLIGHT_TYPE flightType)
		{
			// An unrecognised value, such as an undefined number loaded from settings, falls to
			// default and leaves every role button as it was, so none may be checked.
			switch (flightType)
			{
				case Aircraft.FLIGHT_TYPE.PASSENGER:
					this.PassengerChoice.Checked = true;
					break;
				case Aircraft.FLIGHT_TYPE.CARGO:
					this.CargoChoice.Checked = true;
					break;
				case Aircraft.FLIGHT_TYPE.MILITARY:
					this.MilitaryChoice.Checked = true;
					break;
				case Aircraft.FLIGHT_TYPE.GENERAL:
					this.GaChoice.Checked = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Returns the selected departure schedule type.
		/// </summary>
		private UserAircraft.DEPARTURE_SCHEDULE_TYPE GetDepartureScheduleTypeControl()
		{
			// NO_VALUE is returned when neither departure button is checked, which happens when
			// the loaded setting matched no case in SetDepartureScheduleTypeControl and the user
			// picked nothing.
			UserAircraft.DEPARTURE_SCHEDULE_TYPE departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.NO_VALUE;
			if (this.StbCalcDepartureChoice.Checked)
				departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED;
			else if (this.DepartureTimeChoice.Checked)
				departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.USER_SPECIFIED;

			return departureSchedule;
		}
		/// <summary>
		/// Selects the correct departure schedule radio button based on the schedule type.
		/// </summary>
		private void SetDepartureScheduleTypeControl(UserAircraft.DEPARTURE_SCHEDULE_TYPE departureSchedule)
		{
			switch (departureSchedule)
			{
				case UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED:
					this.StbCalcDepartureChoice.Checked = true;
					break;
				case UserAircraft.DEPARTURE_SCHEDULE_TYPE.USER_SPECIFIED:
					this.DepartureTimeChoice.Checked = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Returns the selected arrival schedule type.
		/// </summary>
		private UserAircraft.ARRIVAL_SCHEDULE_TYPE GetArrivalScheduleTypeControl()
		{
			// Same rule as the departure getter: NO_VALUE when neither arrival button is checked.
			UserAircraft.ARRIVAL_SCHEDULE_TYPE arrivalSchedule = UserAircraft.ARRIVAL_SCHEDULE_TYPE.NO_VALUE;
			if (this.StbCalcArrivalChoice.Checked)
				arrivalSchedule = UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;
			else if (this.FlightTimeChoice.Checked)
				arrivalSchedule = UserAircraft.ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED;

			return arrivalSchedule;
		}
		/// <summary>
		/// Selects the correct arrival schedule radio button based on the schedule type.
		/// </summary>
		private void SetArrivalScheduleTypeControl(UserAircraft.ARRIVAL_SCHEDULE_TYPE arrivalSchedule)
		{
			switch (arrivalSchedule)
			{
				case UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED:
					this.StbCalcArrivalChoice.Checked = true;
					break;
				case UserAircraft.ARRIVAL_SCHEDULE_TYPE.USER_SPECIFIED:
					this.FlightTimeChoice.Checked = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Returns the selected airport type.
		/// </summary>
		private UserAircraft.AIRPORTS_TYPE GetAirportsTypeControl()
		{
			// NO_VALUE when neither airport-source button is checked.
			UserAircraft.AIRPORTS_TYPE airports = UserAircraft.AIRPORTS_TYPE.NO_VALUE;
			if (this.FlightPlannerChoice.Checked)
				airports = UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN;
			else if (this.UserCodeChoice.Checked)
				airports = UserAircraft.AIRPORTS_TYPE.USER_SPECIFIED;

			return airports;
		}
		/// <summary>
		/// Selects the correct airports radio button based on the airports type.
		/// </summary>
		private void SetAirportsTypeControl(UserAircraft.AIRPORTS_TYPE airport)
		{
			switch (airport)
			{
				case UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN:
					this.FlightPlannerChoice.Checked = true;
					break;
				case UserAircraft.AIRPORTS_TYPE.USER_SPECIFIED:
					this.UserCodeChoice.Checked = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Sets the Flight Number text box
		/// </summary>
		public void SetFlightNumberControl(string flightNumber)
		{
			// Called during loading; any flag its TextChanged handler sets is cleared afterwards
			// by LoadFormProperties.
			this.UserFlightNumberCtrl.Text = flightNumber;
		}

		/// <summary>
		/// Gets the Flight Number text box
		/// </summary>
		/// <returns>The flight number</returns>
		public string GetFlightNumberControl()
		{
			return this.UserFlightNumberCtrl.Text;
		}

		/// <summary>
		/// Sets the Iata Code text box
		/// </summary>
		public void SetIataControlValue(string iataCode)
		{
			this.UserIataCtrl.Text = iataCode;
		}

		/// <summary>
		/// Gets the Iata Code text box
		/// </summary>
		/// <returns>The IATA code</returns>
		public string GetIataControlValue()
		{
			return this.UserIataCtrl.Text;
		}

		/// <summary>
		/// Sets the CallSign text box
		/// </summary>
		public void SetCallsignControlValue(string callsign)
		{
			this.UserCallsignCtrl.Text = callsign;
		}
		/// <summary>
		/// Obtain the value of the call sign control.
		/// </summary>
		/// <returns>Call sign</returns>
		public string GetCallsignControlValue()
		{
			return this.UserCallsignCtrl.Text;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Commits the user selections to the main form.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Both offsets must parse even when their boxes are disabled because an STB-calculated
			// option is chosen. The departure offset may be negative ("-5" passes), while the
			// flight time must be unsigned, so "-5" or an empty box shows a warning and returns
			// with nothing saved and the dialog still open.
			int departureScheduleOffset;
			uint arrivalScheduleOffset;
			if (!Int32.TryParse(DepartureTime.Text, out departureScheduleOffset))
			{
				Messages.Language.Dialogue(Messages.Language.STRING_KEYS.MSG_USER_CFG_DPT_OFFSET_INVALID, Messages.Language.MsgSeverity.Warning, this);
				return;
			}
			if (!UInt32.TryParse(FlightTime.Text, out arrivalScheduleOffset))
			{
				Messages.Language.Dialogue(Messages.Language.STRING_KEYS.MSG_USER_CFG_ARR_OFFSET_INVALID, Messages.Language.MsgSeverity.Warning, this);
				return;
			}

			// ICAO codes are checked only for user-specified airports; with the planner option
			// selected, the typed codes are saved unchecked.
			if (UserCodeChoice.Checked)
			{
				// If the airport cache is loaded check the departure and arrival ICAO values
				DepartureIcao.Text = DepartureIcao.Text.ToUpper();
				// Upper-casing before both the lookup and the save means input such as "abcd" is
				// checked and stored as "ABCD".
				ArrivalIcao.Text = ArrivalIcao.Text.ToUpper();
				CacheManager cm = CacheManager.Instance;
				// When the airport cache has not been loaded (null), both codes are accepted
				// without a lookup.
				if (cm.airports != null)
				{
					// A code missing from the cache's backing store shows a warning naming the
					// code and the simulator, and stops before any setting is written.
					if (!cm.airports.InBackingStore(DepartureIcao.Text))
					{
						Messages.Language.Dialogue(Messages.Language.STRING_KEYS.MSG_USER_CFG_INVALID_ICAO, new[] { DepartureIcao.Text, PELRENIX.STB.Simulator.Names.FlightSimulator.GetSimulatorName() },Messages.Language.MsgSeverity.Warning, this);
						return;
					}
					if (!cm.airports.InBackingStore(ArrivalIcao.Text))
					{
						Messages.Language.Dialogue(Messages.Language.STRING_KEYS.MSG_USER_CFG_INVALID_ICAO, new[] { ArrivalIcao.Text, PELRENIX.STB.Simulator.Names.FlightSimulator.GetSimulatorName() }, Messages.Language.MsgSeverity.Warning, this);
						return;
					}
				}
			}

			// Every field is written, including airport codes and offsets for options that are not
			// selected, so the next load restores what was last typed. Enum choices are stored as
			// their uint numbers, which the Load methods turn back into enums.
			PELRENIX.STB.Client.Properties.Settings.Default.User_FlightType = (uint)GetFlightType();
			PELRENIX.STB.Client.Properties.Settings.Default.User_DepartureScheduleType = (uint)GetDepartureScheduleTypeControl();
			PELRENIX.STB.Client.Properties.Settings.Default.User_DepartureScheduleOffset = departureScheduleOffset;
			PELRENIX.STB.Client.Properties.Settings.Default.User_ArrivalScheduleType = (uint)GetArrivalScheduleTypeControl();
			PELRENIX.STB.Client.Properties.Settings.Default.User_FlightTime = arrivalScheduleOffset;
			PELRENIX.STB.Client.Properties.Settings.Default.User_AirportsType = (uint)GetAirportsTypeControl();
			PELRENIX.STB.Client.Properties.Settings.Default.User_DepartureAirport = DepartureIcao.Text;
			PELRENIX.STB.Client.Properties.Settings.Default.User_ArrivalAirport = ArrivalIcao.Text;
			PELRENIX.STB.Client.Properties.Settings.Default.User_FlightNumber = UserFlightNumberCtrl.Text;
			PELRENIX.STB.Client.Properties.Settings.Default.User_IataCode = UserIataCtrl.Text;
			PELRENIX.STB.Client.Properties.Settings.Default.User_Callsign = UserCallsignCtrl.Text;
			// Save persists the settings so the next construction of this dialog loads them.
			PELRENIX.STB.Client.Properties.Settings.Default.Save();
			
			// Set before Close so a caller reading OkPressed after the dialog closes sees true.
			_okPressed = true;
			Close();
		}

		#endregion Event Handlers

		#region Load Saved Setting Methods
		private void LoadFlightType()
		{
			// PASSENGER is the fallback when reading the setting throws a NullReferenceException;
			// the finally block applies whichever value was reached. Enum.ToObject does not check
			// that the number is a defined member, so an unknown stored number reaches
			// SetFlightTypeControl, which ignores it.
			Aircraft.FLIGHT_TYPE flightType = Aircraft.FLIGHT_TYPE.PASSENGER;
			// Load the user's flight type from the save Windows properties
			try
			{
				// Get the public property and create the flight type enum from it.
				uint flType = PELRENIX.STB.Client.Properties.Settings.Default.User_FlightType;
				flightType = (Aircraft.FLIGHT_TYPE)Enum.ToObject(typeof(Aircraft.FLIGHT_TYPE), flType);
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadFlighteType(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.SetFlightTypeControl(flightType);
			}
		}

		private void LoadFlightNumber()
		{
			// Null is written to the box if reading the setting fails; the finally block applies
			// whatever was reached.
			string flightNumber = null;
			// Load the flight number from the saved Windows properties
			try
			{
				// Get the public property
				flightNumber = PELRENIX.STB.Client.Properties.Settings.Default.User_FlightNumber;
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadFlightType(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.SetFlightNumberControl(flightNumber);
			}

		}

		private void LoadIataCode()
		{
			string iataCode = null;
			// Load the airline Iata Code from the saved Windows properties
			try
			{
				// Get the public property
				iataCode = PELRENIX.STB.Client.Properties.Settings.Default.User_IataCode;
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadIataCode(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.SetIataControlValue(iataCode);
			}

		}

		private void LoadCallsign()
		{
			string callsign = null;
			// Load the callsign from the saved Windows properties
			try
			{
				// Get the public property
				callsign = PELRENIX.STB.Client.Properties.Settings.Default.User_Callsign;
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadCallsign(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.SetCallsignControlValue(callsign);
			}
		}

		private void LoadDepartureScheduleType()
		{
			// STB_CALCULATED is the fallback when reading fails; the stored number is converted
			// without range checking, as in LoadFlightType.
			UserAircraft.DEPARTURE_SCHEDULE_TYPE departureSchedule = UserAircraft.DEPARTURE_SCHEDULE_TYPE.STB_CALCULATED;
			// Load the user's departure schedule type from the saved Windows properties
			try
			{
				// Get the public property and create the departure schedule type object from it.
				uint schedType = PELRENIX.STB.Client.Properties.Settings.Default.User_DepartureScheduleType;
				departureSchedule = (UserAircraft.DEPARTURE_SCHEDULE_TYPE)Enum.ToObject(typeof(UserAircraft.DEPARTURE_SCHEDULE_TYPE), schedType);
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadDepartureScheduleType(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.SetDepartureScheduleTypeControl(departureSchedule);
			}
		}

		private void LoadDepartureScheduleTime()
		{
			// Zero is shown when the setting cannot be read, and it passes the Int32 parse in
			// OKButton_Click.
			int offset = 0;
			// Load the user's departure offset from the saved Windows properties
			try
			{
				// Get the public property
				offset = PELRENIX.STB.Client.Properties.Settings.Default.User_DepartureScheduleOffset;
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadDepartureScheduleTime(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.DepartureTime.Text = offset.ToString();
			}
		}

		private void LoadArrivalScheduleType()
		{
			UserAircraft.ARRIVAL_SCHEDULE_TYPE arrivalSchedule = UserAircraft.ARRIVAL_SCHEDULE_TYPE.STB_CALCULATED;
			// Load the user's arrival schedule type from the saved Windows properties
			try
			{
				// Get the public property and create the arrival schedule type object from it.
				uint schedType = PELRENIX.STB.Client.Properties.Settings.Default.User_ArrivalScheduleType;
				arrivalSchedule = (UserAircraft.ARRIVAL_SCHEDULE_TYPE)Enum.ToObject(typeof(UserAircraft.ARRIVAL_SCHEDULE_TYPE), schedType);
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadArrivalScheduleType(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.SetArrivalScheduleTypeControl(arrivalSchedule);
			}
		}

		private void LoadArrivalScheduleTime()
		{
			// Zero fallback. Being a uint, the stored value never shows as negative, so unedited
			// loaded text passes the UInt32 parse on OK.
			uint offset = 0;
			// Load the user's flight time from the saved Windows properties
			try
			{
				// Get the public property
				offset = PELRENIX.STB.Client.Properties.Settings.Default.User_FlightTime;
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadArrivalScheduleTime(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.FlightTime.Text = offset.ToString();
			}
		}

		private void LoadAirportsType()
		{
			// SIM_FLIGHT_PLAN is the fallback airport source.
			UserAircraft.AIRPORTS_TYPE airport = UserAircraft.AIRPORTS_TYPE.SIM_FLIGHT_PLAN;
			// Load the user's airports type from the saved Windows properties
			try
			{
				// Get the public property and create the airports type object from it.
				uint schedType = PELRENIX.STB.Client.Properties.Settings.Default.User_AirportsType;
				airport = (UserAircraft.AIRPORTS_TYPE)Enum.ToObject(typeof(UserAircraft.AIRPORTS_TYPE), schedType);
			}
			catch (NullReferenceException ex)
			{
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadAirportsType(): Exception received from loading windows properties: {0}", ex);
			}
			finally
			{
				this.SetAirportsTypeControl(airport);
			}
		}

		/// <summary>
		/// Unlike the other loaders there is no finally block: on failure the catch clears both
		/// boxes, replacing any departure text already set.
		/// </summary>
		private void LoadAirports()
		{
			// Load the user's airports from the saved Windows properties
			try
			{
				this.DepartureIcao.Text = PELRENIX.STB.Client.Properties.Settings.Default.User_DepartureAirport;
				this.ArrivalIcao.Text = PELRENIX.STB.Client.Properties.Settings.Default.User_ArrivalAirport;
			}
			catch (NullReferenceException ex)
			{
				this.DepartureIcao.Text = null;
				this.ArrivalIcao.Text = null;
				if (Messages.TraceLogEx.traceSwitch.TraceVerbose == true)
					Messages.TraceLogEx.Write("LoadAirports(): Exception received from loading windows properties: {0}", ex);
			}
		}
		/// <summary>
		/// LoadAirportsType runs before LoadAirports; when the planner button becomes checked,
		/// FlightPlannerChoice_CheckedChanged disables the typed-airport boxes. The flags are
		/// cleared at the end because the control writes above may have raised change handlers.
		/// </summary>
		private void LoadFormProperties()
		{
			// The user's previous selections were saved in the Windows properties
			LoadFlightType();
			LoadFlightNumber();
			LoadIataCode();
			LoadCallsign();
			LoadDepartureScheduleType();
			LoadDepartureScheduleTime();
			LoadArrivalScheduleType();
			LoadArrivalScheduleTime();
			LoadAirportsType();
			LoadAirports();
			this._flightPlanChanged = false;
			this._callsignChanged = false;
			this._flightNumberChanged = false;
			this._iataChanged = false;
			this._scheduleChanged = false;
			this._roleChanged = false;
		}
		#endregion

		/// <summary>
		/// Fires both when the planner button is checked and when it is unchecked, so choosing User
		/// Specified enables the typed ICAO boxes and choosing the planner disables them; either
		/// way the airport source is marked changed.
		/// </summary>
		private void FlightPlannerChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this._flightPlanChanged = true;
			if (FlightPlannerChoice.Checked)
				SetAirportState(false);
			else
				SetAirportState(true);
		}

		/// <summary>
		/// true enables the typed departure and arrival labels and boxes and dims the flight plan
		/// labels; false does the opposite. The flight plan text boxes stay disabled either way, as
		/// the designer set them.
		/// </summary>
		private void SetAirportState(bool state)
		{
			fpDepartureLabel.Enabled = !state;
			fpArrivalLabel.Enabled = !state;
			DepartureIcaoLabel.Enabled = state;
			DepartureIcao.Enabled = state;
			ArrivalIcaoLabel.Enabled = state;
			ArrivalIcao.Enabled = state;
		}

		/// <summary>
		/// Closes without saving; OkPressed stays false, and the designer gives this button a
		/// Cancel DialogResult.
		/// </summary>
		private void QuitButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		/// <summary>
		/// Radio buttons in one group raise CheckedChanged when checked and when unchecked, so the
		/// minutes box follows the selection in both directions.
		/// </summary>
		private void DepartureTimeChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this.DepartureTime.Enabled = this.DepartureTimeChoice.Checked;
			_scheduleChanged = true;
		}

		private void FlightTimeChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			FlightTime.Enabled = FlightTimeChoice.Checked;
			_scheduleChanged = true;
		}

		/// <summary>
		/// Switching from one role to another raises two of these handlers, which only sets the
		/// same flag twice.
		/// </summary>
		private void PassengerChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this._roleChanged = true;
		}

		private void VipChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this._roleChanged = true;
		}

		private void CargoChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this._roleChanged = true;
		}

		private void MilitaryChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this._roleChanged = true;
		}

		private void GaChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this._roleChanged = true;
		}

		private void StbCalcDepartureChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}

		private void StbCalcArrivalChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}

		/// <summary>
		/// Any edit to the offset text, valid or not, counts as a schedule change; the number is
		/// only checked on OK.
		/// </summary>
		private void DepartureTime_TextChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}

		private void FlightTime_TextChanged(object sender, System.EventArgs e)
		{
			_scheduleChanged = true;
		}

		/// <summary>
		/// Wired to UserCodeChoice in the designer; with FlightPlannerChoice_CheckedChanged it
		/// marks the airport source changed on either switch.
		/// </summary>
		private void DestinationCodeChoice_CheckedChanged(object sender, System.EventArgs e)
		{
			this._flightPlanChanged = true;
		}

		/// <summary>
		/// Typing a code counts as a flight plan change, as does the upper-casing in OKButton_Click
		/// when it alters the text.
		/// </summary>
		private void DepartureIcao_TextChanged(object sender, System.EventArgs e)
		{
			this._flightPlanChanged = true;
		}

		private void ArrivalIcao_TextChanged(object sender, System.EventArgs e)
		{
			this._flightPlanChanged = true;
		}
		/// <summary>
		/// Shows the simulator's current flight plan airports in the display-only boxes. Those
		/// boxes have no change handlers, so this sets no flags and the values are not saved on OK;
		/// a null user throws when its fields are read.
		/// </summary>
		public void SetFpAirport( UserAircraft user)
		{
			fpDepartureIcao.Text = user.sim_FlightPlanDepIcao;
			fpArrivalIcao.Text = user.sim_FlightPlanArrIcao;
		}
		/// <summary>
		/// Attaches help text to the groups, radio buttons and text boxes; a group and its buttons
		/// share one text so hovering anywhere in it shows the same help.
		/// </summary>
		private void CreateToolTips()
		{
			this._tips.SetToolTip(this.UserRoleGroup,"Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			this._tips.SetToolTip(this.PassengerChoice,"Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			this._tips.SetToolTip(this.CargoChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			this._tips.SetToolTip(this.MilitaryChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			this._tips.SetToolTip(this.GaChoice, "Configures how the user aircraft state is used to generate the departure and arrival remarks.");
			this._tips.SetToolTip(this.StbCalcDepartureChoice,"STB sets the scheduled departure time at 10 minutes from now (Simulator time).");
			this._tips.SetToolTip(this.DepartureTimeChoice, "The user sets the scheduled departure time.");
			this._tips.SetToolTip(this.DepartureTime, "The user sets the scheduled departure time.");
			this._tips.SetToolTip(this.StbCalcArrivalChoice,"STB sets the scheduled arrival time based on your aircraft's cruise speed and current distance from the arrival airport.");
			this._tips.SetToolTip(this.FlightTimeChoice, "The user sets the scheduled arrival time.");
			this._tips.SetToolTip(this.FlightTime, "The user sets the scheduled arrival time.");
			this._tips.SetToolTip(this.AirportsControl,"Determines how STB discovers the user's departure and arrival airports.");
			this._tips.SetToolTip(this.FlightPlannerChoice, "Determines how STB discovers the user's departure and arrival airports.");
			this._tips.SetToolTip(this.UserCodeChoice, "Determines how STB discovers the user's departure and arrival airports.");
			this._tips.SetToolTip(this.UserFlightNumberCtrl,"Overrides the User's Flight Number.  Leave blank to use the value from the simulator.");
			this._tips.SetToolTip(this.UserIataCtrl,"Overrides the User's IATA Code.  Leave blank to use the value from the simulator and associated STB airline configuration.");
			this._tips.SetToolTip(this.UserCallsignCtrl,"Overrides the User's Call Sign (atc_airline), airline name and logo.  Leave blank to use the value from the simulator.");
		}

		/// <summary>
		/// Each override box flags only its own field, which DescriptionChanged combines.
		/// </summary>
		private void UserFlightNumberCtrl_TextChanged(object sender, EventArgs e)
		{
			this._flightNumberChanged = true;
		}

		private void UserIataCtrl_TextChanged(object sender, EventArgs e)
		{
			this._iataChanged = true;
		}

		private void UserCallsignCtrl_TextChanged(object sender, EventArgs e)
		{
			this._callsignChanged = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is released only when disposing is true, that is through Dispose rather
			// than a finalizer; base.Dispose then releases the form and its child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserFlightSettings));
			this.UserRoleGroup = new System.Windows.Forms.GroupBox();
			this.PassengerChoice = new System.Windows.Forms.RadioButton();
			this.MilitaryChoice = new System.Windows.Forms.RadioButton();
			this.GaChoice = new System.Windows.Forms.RadioButton();
			this.CargoChoice = new System.Windows.Forms.RadioButton();
			this.QuitButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.DepartureTime = new System.Windows.Forms.TextBox();
			this.Minutes1 = new System.Windows.Forms.Label();
			this.FlightTime = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ArrivalScheduleGroup = new System.Windows.Forms.GroupBox();
			this.StbCalcArrivalChoice = new System.Windows.Forms.RadioButton();
			this.FlightTimeChoice = new System.Windows.Forms.RadioButton();
			this.DepartureTimeChoice = new System.Windows.Forms.RadioButton();
			this.StbCalcDepartureChoice = new System.Windows.Forms.RadioButton();
			this.DepartureScheduleGroup = new System.Windows.Forms.GroupBox();
			this.AirportsControl = new System.Windows.Forms.GroupBox();
			this.fpArrivalIcao = new System.Windows.Forms.TextBox();
			this.fpArrivalLabel = new System.Windows.Forms.Label();
			this.fpDepartureLabel = new System.Windows.Forms.Label();
			this.fpDepartureIcao = new System.Windows.Forms.TextBox();
			this.ArrivalIcao = new System.Windows.Forms.TextBox();
			this.ArrivalIcaoLabel = new System.Windows.Forms.Label();
			this.DepartureIcaoLabel = new System.Windows.Forms.Label();
			this.DepartureIcao = new System.Windows.Forms.TextBox();
			this.FlightPlannerChoice = new System.Windows.Forms.RadioButton();
			this.UserCodeChoice = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.UserIataCtrl = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.UserFlightNumberCtrl = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.UserCallsignCtrl = new System.Windows.Forms.TextBox();
			this.UserRoleGroup.SuspendLayout();
			this.ArrivalScheduleGroup.SuspendLayout();
			this.DepartureScheduleGroup.SuspendLayout();
			this.AirportsControl.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// UserRoleGroup
			// 
			this.UserRoleGroup.Controls.Add(this.PassengerChoice);
			this.UserRoleGroup.Controls.Add(this.MilitaryChoice);
			this.UserRoleGroup.Controls.Add(this.GaChoice);
			this.UserRoleGroup.Controls.Add(this.CargoChoice);
			this.UserRoleGroup.Location = new System.Drawing.Point(12, 12);
			this.UserRoleGroup.Name = "UserRoleGroup";
			this.UserRoleGroup.Size = new System.Drawing.Size(183, 117);
			this.UserRoleGroup.TabIndex = 96;
			this.UserRoleGroup.TabStop = false;
			this.UserRoleGroup.Text = "User Aircraft Role";
			// 
			// PassengerChoice
			// 
			this.PassengerChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PassengerChoice.Location = new System.Drawing.Point(6, 19);
			this.PassengerChoice.Name = "PassengerChoice";
			this.PassengerChoice.Size = new System.Drawing.Size(124, 17);
			this.PassengerChoice.TabIndex = 97;
			this.PassengerChoice.Text = "Passenger";
			this.PassengerChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.PassengerChoice.UseVisualStyleBackColor = true;
			this.PassengerChoice.CheckedChanged += new System.EventHandler(this.PassengerChoice_CheckedChanged);
			// 
			// MilitaryChoice
			// 
			this.MilitaryChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.MilitaryChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.MilitaryChoice.Location = new System.Drawing.Point(6, 63);
			this.MilitaryChoice.Name = "MilitaryChoice";
			this.MilitaryChoice.Size = new System.Drawing.Size(124, 17);
			this.MilitaryChoice.TabIndex = 99;
			this.MilitaryChoice.Text = "Military";
			this.MilitaryChoice.UseVisualStyleBackColor = true;
			this.MilitaryChoice.CheckedChanged += new System.EventHandler(this.MilitaryChoice_CheckedChanged);
			// 
			// GaChoice
			// 
			this.GaChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.GaChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.GaChoice.Location = new System.Drawing.Point(6, 86);
			this.GaChoice.Name = "GaChoice";
			this.GaChoice.Size = new System.Drawing.Size(124, 17);
			this.GaChoice.TabIndex = 100;
			this.GaChoice.Text = "General Aviation";
			this.GaChoice.UseVisualStyleBackColor = true;
			this.GaChoice.CheckedChanged += new System.EventHandler(this.GaChoice_CheckedChanged);
			// 
			// CargoChoice
			// 
			this.CargoChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.CargoChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.CargoChoice.Location = new System.Drawing.Point(6, 42);
			this.CargoChoice.Name = "CargoChoice";
			this.CargoChoice.Size = new System.Drawing.Size(124, 17);
			this.CargoChoice.TabIndex = 98;
			this.CargoChoice.Text = "Cargo";
			this.CargoChoice.UseVisualStyleBackColor = true;
			this.CargoChoice.CheckedChanged += new System.EventHandler(this.CargoChoice_CheckedChanged);
			// 
			// QuitButton
			// 
			this.QuitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.QuitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.QuitButton.Location = new System.Drawing.Point(629, 233);
			this.QuitButton.Name = "QuitButton";
			this.QuitButton.Size = new System.Drawing.Size(75, 23);
			this.QuitButton.TabIndex = 98;
			this.QuitButton.Text = "Cancel";
			this.QuitButton.UseVisualStyleBackColor = true;
			this.QuitButton.Click += new System.EventHandler(this.QuitButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(548, 233);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 97;
			this.OKButton.Text = "OK";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// DepartureTime
			// 
			this.DepartureTime.Enabled = false;
			this.DepartureTime.Location = new System.Drawing.Point(90, 40);
			this.DepartureTime.Name = "DepartureTime";
			this.DepartureTime.Size = new System.Drawing.Size(37, 20);
			this.DepartureTime.TabIndex = 100;
			this.DepartureTime.TextChanged += new System.EventHandler(this.DepartureTime_TextChanged);
			// 
			// Minutes1
			// 
			this.Minutes1.AutoSize = true;
			this.Minutes1.Location = new System.Drawing.Point(133, 43);
			this.Minutes1.Name = "Minutes1";
			this.Minutes1.Size = new System.Drawing.Size(44, 13);
			this.Minutes1.TabIndex = 101;
			this.Minutes1.Text = "Minutes";
			// 
			// FlightTime
			// 
			this.FlightTime.Enabled = false;
			this.FlightTime.Location = new System.Drawing.Point(136, 41);
			this.FlightTime.Name = "FlightTime";
			this.FlightTime.Size = new System.Drawing.Size(41, 20);
			this.FlightTime.TabIndex = 103;
			this.FlightTime.TextChanged += new System.EventHandler(this.FlightTime_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(183, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 104;
			this.label1.Text = "Minutes";
			// 
			// ArrivalScheduleGroup
			// 
			this.ArrivalScheduleGroup.Controls.Add(this.FlightTime);
			this.ArrivalScheduleGroup.Controls.Add(this.StbCalcArrivalChoice);
			this.ArrivalScheduleGroup.Controls.Add(this.label1);
			this.ArrivalScheduleGroup.Controls.Add(this.FlightTimeChoice);
			this.ArrivalScheduleGroup.Location = new System.Drawing.Point(234, 122);
			this.ArrivalScheduleGroup.Name = "ArrivalScheduleGroup";
			this.ArrivalScheduleGroup.Size = new System.Drawing.Size(231, 70);
			this.ArrivalScheduleGroup.TabIndex = 102;
			this.ArrivalScheduleGroup.TabStop = false;
			this.ArrivalScheduleGroup.Text = "Arrival Schedule";
			// 
			// StbCalcArrivalChoice
			// 
			this.StbCalcArrivalChoice.Location = new System.Drawing.Point(6, 19);
			this.StbCalcArrivalChoice.Name = "StbCalcArrivalChoice";
			this.StbCalcArrivalChoice.Size = new System.Drawing.Size(184, 17);
			this.StbCalcArrivalChoice.TabIndex = 107;
			this.StbCalcArrivalChoice.Text = "STB Calculates Arrival Time";
			this.StbCalcArrivalChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.StbCalcArrivalChoice.UseVisualStyleBackColor = true;
			this.StbCalcArrivalChoice.CheckedChanged += new System.EventHandler(this.StbCalcArrivalChoice_CheckedChanged);
			// 
			// FlightTimeChoice
			// 
			this.FlightTimeChoice.Location = new System.Drawing.Point(6, 42);
			this.FlightTimeChoice.Name = "FlightTimeChoice";
			this.FlightTimeChoice.Size = new System.Drawing.Size(171, 17);
			this.FlightTimeChoice.TabIndex = 106;
			this.FlightTimeChoice.Text = "Flight Time Remaining";
			this.FlightTimeChoice.UseVisualStyleBackColor = true;
			this.FlightTimeChoice.CheckedChanged += new System.EventHandler(this.FlightTimeChoice_CheckedChanged);
			// 
			// DepartureTimeChoice
			// 
			this.DepartureTimeChoice.Location = new System.Drawing.Point(6, 42);
			this.DepartureTimeChoice.Name = "DepartureTimeChoice";
			this.DepartureTimeChoice.Size = new System.Drawing.Size(82, 17);
			this.DepartureTimeChoice.TabIndex = 101;
			this.DepartureTimeChoice.Text = "Departing in";
			this.DepartureTimeChoice.UseVisualStyleBackColor = true;
			this.DepartureTimeChoice.CheckedChanged += new System.EventHandler(this.DepartureTimeChoice_CheckedChanged);
			// 
			// StbCalcDepartureChoice
			// 
			this.StbCalcDepartureChoice.Location = new System.Drawing.Point(6, 19);
			this.StbCalcDepartureChoice.Name = "StbCalcDepartureChoice";
			this.StbCalcDepartureChoice.Size = new System.Drawing.Size(184, 17);
			this.StbCalcDepartureChoice.TabIndex = 97;
			this.StbCalcDepartureChoice.Text = "STB Calculates Departure Time";
			this.StbCalcDepartureChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.StbCalcDepartureChoice.UseVisualStyleBackColor = true;
			this.StbCalcDepartureChoice.CheckedChanged += new System.EventHandler(this.StbCalcDepartureChoice_CheckedChanged);
			// 
			// DepartureScheduleGroup
			// 
			this.DepartureScheduleGroup.Controls.Add(this.StbCalcDepartureChoice);
			this.DepartureScheduleGroup.Controls.Add(this.Minutes1);
			this.DepartureScheduleGroup.Controls.Add(this.DepartureTime);
			this.DepartureScheduleGroup.Controls.Add(this.DepartureTimeChoice);
			this.DepartureScheduleGroup.Location = new System.Drawing.Point(234, 12);
			this.DepartureScheduleGroup.Name = "DepartureScheduleGroup";
			this.DepartureScheduleGroup.Size = new System.Drawing.Size(231, 72);
			this.DepartureScheduleGroup.TabIndex = 108;
			this.DepartureScheduleGroup.TabStop = false;
			this.DepartureScheduleGroup.Text = "Departure Schedule";
			// 
			// AirportsControl
			// 
			this.AirportsControl.Controls.Add(this.fpArrivalIcao);
			this.AirportsControl.Controls.Add(this.fpArrivalLabel);
			this.AirportsControl.Controls.Add(this.fpDepartureLabel);
			this.AirportsControl.Controls.Add(this.fpDepartureIcao);
			this.AirportsControl.Controls.Add(this.ArrivalIcao);
			this.AirportsControl.Controls.Add(this.ArrivalIcaoLabel);
			this.AirportsControl.Controls.Add(this.DepartureIcaoLabel);
			this.AirportsControl.Controls.Add(this.DepartureIcao);
			this.AirportsControl.Controls.Add(this.FlightPlannerChoice);
			this.AirportsControl.Controls.Add(this.UserCodeChoice);
			this.AirportsControl.Location = new System.Drawing.Point(501, 12);
			this.AirportsControl.Name = "AirportsControl";
			this.AirportsControl.Size = new System.Drawing.Size(203, 181);
			this.AirportsControl.TabIndex = 108;
			this.AirportsControl.TabStop = false;
			this.AirportsControl.Text = "Airports";
			// 
			// fpArrivalIcao
			// 
			this.fpArrivalIcao.Enabled = false;
			this.fpArrivalIcao.Location = new System.Drawing.Point(123, 65);
			this.fpArrivalIcao.Name = "fpArrivalIcao";
			this.fpArrivalIcao.Size = new System.Drawing.Size(69, 20);
			this.fpArrivalIcao.TabIndex = 117;
			// 
			// fpArrivalLabel
			// 
			this.fpArrivalLabel.AutoSize = true;
			this.fpArrivalLabel.Location = new System.Drawing.Point(53, 68);
			this.fpArrivalLabel.Name = "fpArrivalLabel";
			this.fpArrivalLabel.Size = new System.Drawing.Size(64, 13);
			this.fpArrivalLabel.TabIndex = 116;
			this.fpArrivalLabel.Text = "Arrival ICAO";
			this.fpArrivalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fpDepartureLabel
			// 
			this.fpDepartureLabel.AutoSize = true;
			this.fpDepartureLabel.Location = new System.Drawing.Point(35, 44);
			this.fpDepartureLabel.Name = "fpDepartureLabel";
			this.fpDepartureLabel.Size = new System.Drawing.Size(82, 13);
			this.fpDepartureLabel.TabIndex = 115;
			this.fpDepartureLabel.Text = "Departure ICAO";
			// 
			// fpDepartureIcao
			// 
			this.fpDepartureIcao.Enabled = false;
			this.fpDepartureIcao.Location = new System.Drawing.Point(123, 41);
			this.fpDepartureIcao.Name = "fpDepartureIcao";
			this.fpDepartureIcao.Size = new System.Drawing.Size(69, 20);
			this.fpDepartureIcao.TabIndex = 114;
			// 
			// ArrivalIcao
			// 
			this.ArrivalIcao.Location = new System.Drawing.Point(123, 147);
			this.ArrivalIcao.Name = "ArrivalIcao";
			this.ArrivalIcao.Size = new System.Drawing.Size(69, 20);
			this.ArrivalIcao.TabIndex = 113;
			this.ArrivalIcao.TextChanged += new System.EventHandler(this.ArrivalIcao_TextChanged);
			// 
			// ArrivalIcaoLabel
			// 
			this.ArrivalIcaoLabel.AutoSize = true;
			this.ArrivalIcaoLabel.Location = new System.Drawing.Point(53, 150);
			this.ArrivalIcaoLabel.Name = "ArrivalIcaoLabel";
			this.ArrivalIcaoLabel.Size = new System.Drawing.Size(64, 13);
			this.ArrivalIcaoLabel.TabIndex = 112;
			this.ArrivalIcaoLabel.Text = "Arrival ICAO";
			this.ArrivalIcaoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DepartureIcaoLabel
			// 
			this.DepartureIcaoLabel.AutoSize = true;
			this.DepartureIcaoLabel.Location = new System.Drawing.Point(35, 126);
			this.DepartureIcaoLabel.Name = "DepartureIcaoLabel";
			this.DepartureIcaoLabel.Size = new System.Drawing.Size(82, 13);
			this.DepartureIcaoLabel.TabIndex = 111;
			this.DepartureIcaoLabel.Text = "Departure ICAO";
			// 
			// DepartureIcao
			// 
			this.DepartureIcao.Location = new System.Drawing.Point(123, 123);
			this.DepartureIcao.Name = "DepartureIcao";
			this.DepartureIcao.Size = new System.Drawing.Size(69, 20);
			this.DepartureIcao.TabIndex = 108;
			this.DepartureIcao.TextChanged += new System.EventHandler(this.DepartureIcao_TextChanged);
			// 
			// FlightPlannerChoice
			// 
			this.FlightPlannerChoice.Location = new System.Drawing.Point(6, 19);
			this.FlightPlannerChoice.Name = "FlightPlannerChoice";
			this.FlightPlannerChoice.Size = new System.Drawing.Size(186, 17);
			this.FlightPlannerChoice.TabIndex = 107;
			this.FlightPlannerChoice.Text = "From Simulator Flight Planner";
			this.FlightPlannerChoice.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.FlightPlannerChoice.UseVisualStyleBackColor = true;
			this.FlightPlannerChoice.CheckedChanged += new System.EventHandler(this.FlightPlannerChoice_CheckedChanged);
			// 
			// UserCodeChoice
			// 
			this.UserCodeChoice.Location = new System.Drawing.Point(6, 100);
			this.UserCodeChoice.Name = "UserCodeChoice";
			this.UserCodeChoice.Size = new System.Drawing.Size(116, 17);
			this.UserCodeChoice.TabIndex = 110;
			this.UserCodeChoice.Text = "User Specified";
			this.UserCodeChoice.UseVisualStyleBackColor = true;
			this.UserCodeChoice.CheckedChanged += new System.EventHandler(this.DestinationCodeChoice_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.UserCallsignCtrl);
			this.groupBox1.Controls.Add(this.UserIataCtrl);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.UserFlightNumberCtrl);
			this.groupBox1.Location = new System.Drawing.Point(12, 141);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(183, 102);
			this.groupBox1.TabIndex = 111;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Airline Overrides";
			// 
			// UserIataCtrl
			// 
			this.UserIataCtrl.Location = new System.Drawing.Point(84, 45);
			this.UserIataCtrl.Name = "UserIataCtrl";
			this.UserIataCtrl.Size = new System.Drawing.Size(93, 20);
			this.UserIataCtrl.TabIndex = 123;
			this.UserIataCtrl.TextChanged += new System.EventHandler(this.UserIataCtrl_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(19, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(59, 13);
			this.label3.TabIndex = 122;
			this.label3.Text = "IATA Code";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 74);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 13);
			this.label2.TabIndex = 121;
			this.label2.Text = "Flight Number";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// UserFlightNumberCtrl
			// 
			this.UserFlightNumberCtrl.Location = new System.Drawing.Point(84, 71);
			this.UserFlightNumberCtrl.Name = "UserFlightNumberCtrl";
			this.UserFlightNumberCtrl.Size = new System.Drawing.Size(93, 20);
			this.UserFlightNumberCtrl.TabIndex = 109;
			this.UserFlightNumberCtrl.TextChanged += new System.EventHandler(this.UserFlightNumberCtrl_TextChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(35, 23);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 13);
			this.label4.TabIndex = 125;
			this.label4.Text = "Call Sign";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// UserCallsignCtrl
			// 
			this.UserCallsignCtrl.Location = new System.Drawing.Point(84, 19);
			this.UserCallsignCtrl.Name = "UserCallsignCtrl";
			this.UserCallsignCtrl.Size = new System.Drawing.Size(93, 20);
			this.UserCallsignCtrl.TabIndex = 124;
			this.UserCallsignCtrl.TextChanged += new System.EventHandler(this.UserCallsignCtrl_TextChanged);
			// 
			// UserFlightSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(716, 271);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.AirportsControl);
			this.Controls.Add(this.DepartureScheduleGroup);
			this.Controls.Add(this.ArrivalScheduleGroup);
			this.Controls.Add(this.QuitButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.UserRoleGroup);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(732, 310);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(732, 310);
			this.Name = "UserFlightSettings";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "User Flight Configuration";
			this.UserRoleGroup.ResumeLayout(false);
			this.ArrivalScheduleGroup.ResumeLayout(false);
			this.ArrivalScheduleGroup.PerformLayout();
			this.DepartureScheduleGroup.ResumeLayout(false);
			this.DepartureScheduleGroup.PerformLayout();
			this.AirportsControl.ResumeLayout(false);
			this.AirportsControl.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


	}
}
