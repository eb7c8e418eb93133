//------------------------------------------------------------------------------
// The client's per-user settings (user.config): window placement, board sort and layout,
// user flight, custom filter, optimise-AI and warning choices.
//------------------------------------------------------------------------------

namespace PELRENIX.STB.Client.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The one shared instance, wrapped by Synchronized so the indexer can be used from more
        /// than one thread; every property below reads and writes through it.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Values set through this instance stay in memory until Save is called on it; only then
        /// are they written to the user's settings file, and Reload throws away unsaved changes.
        /// </summary>
        public static Settings Default
        {
            // Returns the same wrapped instance on every call; the static field is set when the
            // class is first used, not on first read.
            get { return defaultInstance; }
        }

        /// <summary>
        /// User-scoped, so each Windows user has their own value; when none is saved, the text
        /// "False" is converted to the property's bool type.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AirportCount_SupressWarrning
        {
            // The indexer key must equal the property name exactly, spelling included, because the
            // base class finds settings by property name; changing one without the other fails at
            // run time, and changing both orphans values users already saved.
            get { return ((bool)(this["AirportCount_SupressWarrning"])); }
            // Assigning through the indexer raises SettingChanging, which a handler can cancel,
            // and then PropertyChanged.
            set { this["AirportCount_SupressWarrning"] = value; }
        }

        /// <summary>
        /// Defaults to false; the cast in the getter works because the base class hands back a
        /// value of the declared bool type.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Compile_SupressInvalidWarning
        {
            get { return ((bool)(this["Compile_SupressInvalidWarning"])); }
            set { this["Compile_SupressInvalidWarning"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ViewAiDeploy_Warning
        {
            get { return ((bool)(this["ViewAiDeploy_Warning"])); }
            set { this["ViewAiDeploy_Warning"] = value; }
        }

        /// <summary>
        /// Of the custom filter settings, SameATC and FlightType start false while the four
        /// Is...Enabled flags below start true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CustomFilter_SameATC
        {
            get { return ((bool)(this["CustomFilter_SameATC"])); }
            set { this["CustomFilter_SameATC"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CustomFilter_FlightType
        {
            get { return ((bool)(this["CustomFilter_FlightType"])); }
            set { this["CustomFilter_FlightType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CustomFilter_IsPaxEnabled
        {
            get { return ((bool)(this["CustomFilter_IsPaxEnabled"])); }
            set { this["CustomFilter_IsPaxEnabled"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CustomFilter_IsCargoEnabled
        {
            get { return ((bool)(this["CustomFilter_IsCargoEnabled"])); }
            set { this["CustomFilter_IsCargoEnabled"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CustomFilter_IsMilitaryEnabled
        {
            get { return ((bool)(this["CustomFilter_IsMilitaryEnabled"])); }
            set { this["CustomFilter_IsMilitaryEnabled"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CustomFilter_IsGaEnabled
        {
            get { return ((bool)(this["CustomFilter_IsGaEnabled"])); }
            set { this["CustomFilter_IsGaEnabled"] = value; }
        }

        /// <summary>
        /// Read back as int: the getter's cast must match the declared type, so changing this to
        /// uint means changing the cast too.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SelectedTab
        {
            get { return ((int)(this["SelectedTab"])); }
            set { this["SelectedTab"] = value; }
        }

        /// <summary>
        /// Starts at 0 like SelectedTab; nothing here limits either value to a valid range, so
        /// readers get whatever was last saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SelectedTextTable
        {
            get { return ((int)(this["SelectedTextTable"])); }
            set { this["SelectedTextTable"] = value; }
        }

        /// <summary>
        /// Default is empty text; a stored path is returned as saved, with no check here that the
        /// file still exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultTextFilePath
        {
            get { return ((string)(this["DefaultTextFilePath"])); }
            set { this["DefaultTextFilePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        // PASSENGER, as the user flight dialogue assumes; NO_VALUE has no flight type text.
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public uint User_FlightType
        {
            // Stored as uint, so the getter's cast to uint must stay in step with the declared
            // type; the default text "1" converts to 1.
            get { return ((uint)(this["User_FlightType"])); }
            set { this["User_FlightType"] = value; }
        }

        /// <summary>
        /// Both schedule types default to 0 and are unsigned, so no negative value can be stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_DepartureScheduleType
        {
            get { return ((uint)(this["User_DepartureScheduleType"])); }
            set { this["User_DepartureScheduleType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_ArrivalScheduleType
        {
            get { return ((uint)(this["User_ArrivalScheduleType"])); }
            set { this["User_ArrivalScheduleType"] = value; }
        }

        /// <summary>
        /// The only signed schedule value, so unlike the uint settings around it the offset can be
        /// stored as a negative number.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int User_DepartureScheduleOffset
        {
            get { return ((int)(this["User_DepartureScheduleOffset"])); }
            set { this["User_DepartureScheduleOffset"] = value; }
        }

        /// <summary>
        /// Unsigned with a default of 0, so a flight time is never negative when read back.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_FlightTime
        {
            get { return ((uint)(this["User_FlightTime"])); }
            set { this["User_FlightTime"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint User_AirportsType
        {
            get { return ((uint)(this["User_AirportsType"])); }
            set { this["User_AirportsType"] = value; }
        }

        /// <summary>
        /// The user-flight strings that follow all default to empty text and come back exactly as
        /// saved, with no format checks in this class.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User_DepartureAirport
        {
            // Airport codes are stored as free text; nothing here checks their length or case.
            get { return ((string)(this["User_DepartureAirport"])); }
            set { this["User_DepartureAirport"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User_ArrivalAirport
        {
            get { return ((string)(this["User_ArrivalAirport"])); }
            set { this["User_ArrivalAirport"] = value; }
        }

        /// <summary>
        /// Kept as text rather than a number, so whatever the user typed is returned unchanged,
        /// leading zeros included.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User_FlightNumber
        {
            get { return ((string)(this["User_FlightNumber"])); }
            set { this["User_FlightNumber"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User_IataCode
        {
            // IATA code and callsign are separate strings, each saved and restored on its own.
            get { return ((string)(this["User_IataCode"])); }
            set { this["User_IataCode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string User_Callsign
        {
            get { return ((string)(this["User_Callsign"])); }
            set { this["User_Callsign"] = value; }
        }

        /// <summary>
        /// Every OptimiseAI delete flag defaults to false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptimiseAI_DeleteLocalDepartingAI
        {
            get { return ((bool)(this["OptimiseAI_DeleteLocalDepartingAI"])); }
            set { this["OptimiseAI_DeleteLocalDepartingAI"] = value; }
        }

        /// <summary>
        /// A minute count stored as text: the default "30" comes back as the string "30", so
        /// readers must parse it, and a non-numeric saved value is not rejected here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public string OptimiseAI_DepartureMinutes
        {
            get { return ((string)(this["OptimiseAI_DepartureMinutes"])); }
            set { this["OptimiseAI_DepartureMinutes"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptimiseAI_DeleteLocalTaxis
        {
            get { return ((bool)(this["OptimiseAI_DeleteLocalTaxis"])); }
            set { this["OptimiseAI_DeleteLocalTaxis"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptimiseAI_DeleteRemoteParkedAI
        {
            // The remote-parked and remote-taxi deletion flags are kept apart from the local ones,
            // so each can be saved on its own.
            get { return ((bool)(this["OptimiseAI_DeleteRemoteParkedAI"])); }
            set { this["OptimiseAI_DeleteRemoteParkedAI"] = value; }
        }

        /// <summary>
        /// Same text form and "30" default as the departure minutes above, so it needs the same
        /// parsing.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public string OptimiseAI_OtherDepartureMinutes
        {
            get { return ((string)(this["OptimiseAI_OtherDepartureMinutes"])); }
            set { this["OptimiseAI_OtherDepartureMinutes"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OptimiseAI_DeleteRemoteTaxiAI
        {
            get { return ((bool)(this["OptimiseAI_DeleteRemoteTaxiAI"])); }
            set { this["OptimiseAI_DeleteRemoteTaxiAI"] = value; }
        }

        /// <summary>
        /// Default sort settings: departures column 0, arrivals column 1, all flights column 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeparturesSortColumn
        {
            get { return ((int)(this["DeparturesSortColumn"])); }
            set { this["DeparturesSortColumn"] = value; }
        }

        /// <summary>
        /// Order 1 is the shared default for all three lists; only the columns differ.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int DeparturesSortOrder
        {
            get { return ((int)(this["DeparturesSortOrder"])); }
            set { this["DeparturesSortOrder"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ArrivalsSortColumn
        {
            get { return ((int)(this["ArrivalsSortColumn"])); }
            set { this["ArrivalsSortColumn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int ArrivalsSortOrder
        {
            get { return ((int)(this["ArrivalsSortOrder"])); }
            set { this["ArrivalsSortOrder"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AllFlightsSortColumn
        {
            get { return ((int)(this["AllFlightsSortColumn"])); }
            set { this["AllFlightsSortColumn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int AllFlightsSortOrder
        {
            get { return ((int)(this["AllFlightsSortOrder"])); }
            set { this["AllFlightsSortOrder"] = value; }
        }

        /// <summary>
        /// Defaults to 2; stored as a plain int, so its meaning is fixed by the code that reads it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int GridConfig
        {
            get { return ((int)(this["GridConfig"])); }
            set { this["GridConfig"] = value; }
        }

        /// <summary>
        /// PointConverter turns the text "50, 50" into a Point with X 50 and Y 50 when no location
        /// is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50, 50")]
        public global::System.Drawing.Point MyLoc
        {
            // Restored exactly as saved; the location is not checked against the screens here.
            get { return ((global::System.Drawing.Point)(this["MyLoc"])); }
            set { this["MyLoc"] = value; }
        }

        /// <summary>
        /// The text "1200, 720" converts through SizeConverter to width 1200 and height 720.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1200, 720")]
        public global::System.Drawing.Size MySize
        {
            // Likewise returned without any minimum size applied.
            get { return ((global::System.Drawing.Size)(this["MySize"])); }
            set { this["MySize"] = value; }
        }

        /// <summary>
        /// The default text "Normal" is parsed by enum member name into FormWindowState.Normal, so
        /// it must match a member of that enum.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState MyState
        {
            // The cast gives back the enum value the base class deserialised, not a string.
            get { return ((global::System.Windows.Forms.FormWindowState)(this["MyState"])); }
            set { this["MyState"] = value; }
        }
    }
}
