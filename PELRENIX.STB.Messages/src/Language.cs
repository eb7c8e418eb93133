/*
 * Turns message keys into localized text and shows that text to the user, either in a standard
 * message box or in a scrollable form. Each STRING_KEYS member's name is used as a resource name
 * in the TBMessages resources, which are read through one static ResourceManager, so the language
 * follows the calling thread's UI culture that setCulture changes. GetNLSText fetches a template
 * and fills its numbered {n} tokens from a string array. The key-based Dialogue and
 * ScrollableDialogue overloads call GetNLSText and then pass the finished text to the string-based
 * overloads. Dialogue uses a message box for texts of up to 350 characters and the scrollable form
 * for longer ones, and writes the short ones to the trace log at the level matching their
 * severity. All state is static and shared by every caller and thread.
 */
using System;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;

namespace PELRENIX.STB.Messages
{
    /// <summary>
    /// Every member declared here is static and no instance state exists, so callers use the class
    /// only through its type name; the shared resource manager and number format are the only
    /// mutable state.
    /// </summary>
    public class Language
	{
        #region enums
        /// <summary>
        /// Defines the severity levels available when presenting messages to the user.
        /// </summary>
        public enum MsgSeverity
        {
            /// <summary>
            /// generally an "i" type icon will be displayed
            /// </summary>
            Info = 0,
            /// <summary>
            /// generally an "!" type icon will be displayed
            /// </summary>
            Warning = 1,
            /// <summary>
            /// generally a "x" type icon will be displayed
            /// </summary>
            Error = 2
        };

        /// <summary>
        /// GetNLSText turns a member into a resource name with ToString, so the member's exact
        /// name, casing included, must match an entry in the TBMessages resources. Renaming a
        /// member detaches it from its text until the resource entry is renamed too. A member with
        /// no entry does not cause an error; it produces the "Missing Translation:" marker text,
        /// and it reaches the user if it is passed to Dialogue.
        /// </summary>
        public enum STRING_KEYS
        {
            /// <summary>
            /// As the first member it has the numeric value 0, so default(STRING_KEYS) and any
            /// unassigned field of this type mean NO_VALUE. Looking it up asks the resources for an
            /// entry literally named NO_VALUE.
            /// </summary>
            NO_VALUE,

            /// <summary>
            /// Members take their numeric values from their position in the list. Inserting a
            /// member anywhere shifts the value of every member after it. Text lookup goes by name,
            /// so the order has no effect on which text is found; only code that stores or compares
            /// the numbers would notice the shift.
            /// </summary>
            FLIGHT_SIMULATOR_NOT_INSTALLED,
            MISSING_SIMCONNECT_CLIENT_RTM,
            COLOURS_TAB,
            CONNECTED_TO_FS,
            CONNECTING_TO_FS,
            DISCONNECTED_FROM_FS,
            NO_INI_FILE,
            GENERAL_ERROR,
            GENERAL_ERROR_TERMINATING,
            HRESULT13C,
            HRESULT14B,
            FLIGHT_SIMULATOR_DOWN,
            ACTIVE_AIRPORT_MOVEMENTS_BELOW_ZERO,
            DELETE_MISSING_ACTIVE_AIRPORT,
            SIMCONNECT_REGISTRATION_EXCEPTION,
            BAD_CONNECT_CLICK,
            TT_FS_TIME,
            SIMULATOR_STOPPED,
            SIMULATOR_STARTED,
            CONNECT_BUTTON_CONNECT,
            CONNECT_BUTTON_DISCONNECT,
            TRACE_FILE_NOT_OPEN,
            ARRIVALS_HEADER,
            DEPARTURES_HEADER,
            EVERYTHING_HEADER,
            VIEW_DEAD_MOVEMENT,
            CM_CHASE_AI,
            VIEW_AIRCRAFT_COMMAND,
            HIDE_COLUMN_CONTEXT_MENU,
            RESET_COLUMNS_CONTEXT_MENU,
            SETTINGS_BUTTON,
            PREVIOUS_BUTTON,
            NEXT_BUTTON,
            USER_AIRPORT_CONTROL,
            PAGE,
            OF,
            ARRIVALS,
            DEPARTURES,
            SPLIT_DEP_ARR,
            SPLIT_ARR_DEP,
            ARRIVALS_PREFIX,
            DEPARTURES_PREFIX,
            ALL_AIRPORTS_DESCRIPTION,
            LANGUAGE_CONTROL,
            SCROLL_BARS_CONTROL,
            ALWAYS_ON_TOP_CONTROL,
            INTERPRET_TERMINATIONS_CONTROL,
            HIDE_DEPARTED_DEPARTURES_CONTROL,
            TERMINATED_ARRIVAL_PERIOD_CONTROL,
            REMOVE_CANCELLED_DEPARTURE_CONTROL,
            BAGGAGE_RECLAIM_PERIOD_CONTROL,
            ARRIVAL_SCHEDULE_OFFSET_CONTROL,
            AIRPORT_MOVEMENT_THRESHOLD_CONTROL,
            REMAINS_IN_VIEW_PERIOD_CONTROL,
            FS_PREVIOUS_KEY_CONTROL,
            FS_NEXT_KEY_CONTROL,
            FS_ARRIVALS_KEY_CONTROL,
            FS_DEPARTURES_KEY_CONTROL,
            ROW_TEXT_CONTROL,
            COLUMN_HEADING_TEXT_CONTROL,
            BOARD_HEADING_TEXT_CONTROL,
            BOARD_BACK_COLOUR_CONTROL,
            ROW1_BACK_COLOUR_CONTROL,
            ROW2_BACK_COLOUR_CONTROL,
            CHASE_AI_INITIAL_DISTANCE_CONTROL,
            CHASE_AI_INITIAL_BEARING_CONTROL,
            ALTITUDE_OFFSET_CONTROL,
            BOARD_CONTROL_TAB,
            DATA_INTERPRETATION_TAB,
            PRESENTATION_TAB,
            COMMANDS_TAB,
            LOAD_BUTTON,
            SAVE_BUTTON,
            RESET_BUTTON,
            OK_BUTTON,
            CANCEL_BUTTON,
            FONT_BUTTON,
            COLOUR_BUTTON,
            SUNDAY,
            MONDAY,
            TUESDAY,
            WEDNESDAY,
            THURSDAY,
            FRIDAY,
            SATURDAY,
            ALL_DAYS,
            CM_FOLLOW_AI,
            RETURN_TO_BASE_CONTEXT_MENU,
            FS_KEYSTROKE_FORWARDING,
            MINUTES,
            AIRPORTS,
            FS_APPLICATION_NAME,
            INVALID_BAGGAGE_CLAIM_PERIOD,
            INVALID_DEPARTURE_IN_VIEW_PERIOD,
            INVALID_TERMINATED_ARRIVAL_PERIOD,
            INVALID_CANCELLED_DEPARTURE_PERIOD,
            INVALID_ARRIVAL_SCHEDULE_OFFSET,
            INVALID_AIRPORT_MOVEMENT_THRESHOLD,
            INVALID_CHASE_AI_INITIAL_DISTANCE,
            INVALID_CHASE_AI_INITIAL_BEARING,
            INVALID_CHASE_AI_ALTITUDE_OFFSET,
            INVALID_AIRLINE_LOGO_WIDTH,
            INVALID_AIRLINE_LOGO_HEIGHT,
            INVALID_AIRPORT_LOGO_WIDTH,
            INVALID_AIRPORT_LOGO_HEIGHT,
            CONTROLS_BACK_COLOUR_CONTROL,
            SHOW_TODAYS_DATA_CONTROL,
            AIRLINE_LOGO_WIDTH,
            AIRLINE_LOGO_HEIGHT,
            PIXELS,
            SHOW_AIRLINE_NAMES,
            USER_LOGO_PATH_CONTROL,
            PATH,
            NO_USER_INI_FILE,
            DUMP_DATABASE_COMMAND,
            DATABASE_DUMPED,
            MILITARY_FLIGHT_NUMBER,
            EVERYTHING,
            BAD_AIRLINE_ENUM,
            BAD_AIRLINE_RECORD,
            SETTINGS_UPGRADE,
            BAD_SETTINGS_FILE,
            VERSION,
            RELEASE,
            BUILD,
            REVISION,
            RECONNECT_REQUIRED,
            DELETE_AIRCRAFT_CONTEXT_MENU,
            LOAD_DEFAULT_SETTINGS,
            RESTART_REQUIRED,
            APPLICATION_LOADING,
            INVALID_USER_LOGO_PATH,
            NOT_APPLICABLE,
            RECONNECT_OPTIONAL,
            RECONNECT_MANDATORY,
            RESTART_FS,
            UNSAVED_SETTINGS,
            EXIT_UNSAVED_SETTINGS,

            //ToolTips
            TT_FS_PREVIOUS_KEY,
            TT_FS_NEXT_KEY,
            TT_FS_ARRIVALS_KEY,
            TT_FS_DEPARTURES_KEY,
            TT_ALWAYS_ON_TOP,
            TT_SCROLL_BARS,
            TT_LANGUAGE,
            TT_ARRIVALS_SCHEDULE_OFFSET,
            TT_BAGGAGE_RECLAIM_PERIOD,
            TT_HIDE_DEPARTED_DEPARTURES,
            TT_REMAINS_IN_VIEW_PERIOD,
            TT_INTERPRET_TERMINATIONS,
            TT_TERMINATED_ARRIVAL_PERIOD,
            TT_REMOVE_CANCELLED_DEPARTURE_CONTROL,
            TT_AIRPORT_MOVEMENT_THRESHOLD,
            TT_SHOW_TODAYS_DATA_ONLY,
            TT_AIRPORT_REALITY_BUBBLE,
            TT_AIRCRAFT_VECTORS,
            TT_APPROACH_SEPARATION,
            TT_MINIMUM_SEPARATION,
            TT_WARP_DECISION_POINT,
            TT_CHASE_AI_INITIAL_DISTANCE,
            TT_CHASE_AI_INITIAL_BEARING,
            TT_CHASE_ALTITUDE_OFFSET,
            /// <summary>
            /// The tooltip grouping comment above covers only the TT_ names up to this point. From
            /// here on, the list mixes version labels, flight types, simulator states and other
            /// texts, with further TT_ names scattered among them.
            /// </summary>
            FS_SERVER_VERSION,
            FLIGHT_TYPE_GENERAL,
            FLIGHT_TYPE_PASSENGER,
            FLIGHT_TYPE_CARGO,
            FLIGHT_TYPE_MILITARY,
            /// <summary>
            /// These state names are plain resource keys like the rest. Nothing in this class ties
            /// their numeric positions to state numbers reported by the simulator, so any such
            /// mapping has to be made by name elsewhere.
            /// </summary>
            FS_STATE_INIT,
            FS_STATE_SLEEP,
            FS_STATE_FLT_PLAN,
            FS_STATE_STARTUP,
            FS_STATE_PREFLIGHT_SUPPORT,
            FS_STATE_CLEARANCE,
            FS_STATE_PUSH_BACK_1,
            FS_STATE_PUSH_BACK_2,
            FS_STATE_PRE_TAXI_OUT,
            FS_STATE_TAXI_OUT,
            FS_STATE_TAKEOFF_1,
            FS_STATE_TAKEOFF_2,
            FS_STATE_T_G_DEPART,
            FS_STATE_ENROUTE,
            FS_STATE_PATTERN,
            FS_STATE_LANDING,
            FS_STATE_ROLLOUT,
            FS_STATE_GO_AROUND,
            FS_STATE_TAXI_IN,
            FS_STATE_SHUTDOWN,
            FS_STATE_POSTFLIGHT_SUPPORT,
            FS_STATE_NO_DATA,
            FS_STATE_ARRIVED,
            FS_STATE_TERMINATED,
            FS_STATE_TERMINATED_TAXI_IN,
            FS_STATE_TERMINATED_ROLLOUT,
            FS_STATE_WARP,
            FS_STATE_DEPARTURE_SLEEP,
            FS_STATE_ARRIVAL_SLEEP,
            FS_STATE_PREDICTED,
            FS_STATE_UNKNOWN,
            FS_STATE_SCHEDULED,
            SETTINGS_SAVED,
            SETTINGS_LOADED,
            SETTINGS_NOT_FOUND,
            VFR,
            TT_MY_TRAFFIC_BUTTON,
            POP_PURCHASE,
            POP_SUPPORT,
            POP_SCREENSHOT,
            POP_USER_GUIDE,
            FS_CLIENT_VERSION,
            MTB_VERSION,
            SOFTWARE_LEVELS_GROUP,
            JANUARY,
            FEBRUARY,
            MARCH,
            APRIL,
            MAY,
            JUNE,
            JULY,
            AUGUST,
            SEPTEMBER,
            OCTOBER,
            NOVEMBER,
            DECEMBER,
            ORDER_DEPARTURE_CONTEXT_MENU,
            MISSING_SIMCONNECT_CLIENT,
            MISSING_ICAO_CODE,
            CANNOT_RETURN_TO_COCKPIT_VIEW,
            VIEW_RETURN_TO_COCKPIT,
            INVALID_SET_ARRIVALS_COUNT,

            BAD_TIME_LENGTH,
            BAD_TIME_VALUE,
            FLIGHT_SCHEDULE_CONSTRUCTOR_EXCEPTION,
            INVALID_SET_DAY_OF_THE_WEEK,
            INVALID_MINIMUM_SEPARATION,
            INVALID_WARP_DECISION_POINT,
            INVALID_ORDER_DEPARTURE_NOT_SLEEPING,
            INVALID_ORDER_DEPARTURE_NOT_IN_FS,
            NO_SCHEDULING_SOURCE_FILES,
            SCHEDULE_GROUP_INTRODUCER_WRONG,
            SCHEDULE_GROUP_NOT_ENOUGH_FLIGHTS,
            SCHEDULE_GROUP_ENDED_BUT_NOT_STARTED,
            AIRCRAFT_DATA_INSIDE_SCHEDULE_GROUP,
            UNSUPPORTED_REPEAT_PERIOD,
            SCHEDULE_OUTSIDE_GROUP,
            BAD_FLIGHT_NUMBER,
            BAD_FLIGHT_SCHEDULE,
            BAD_SCHEDULE_FOLDER,
            EXECEPTION_WRITING_AIRPORT_FILES,
            VIEW_AIRCRAFT_DATA_COMMAND,
            DELETED_FLIGHT_DATA_MISSING,
            OPTIMISED_AI_COUNT,
            DEPART_NOW_ON_TERMINATION,
            SLEW_ACTIVE_FOR_CHASE_AI,
            FLIGHT_NOT_FOUND,
            FOLLOW_AI_FLIGHT_NOT_FOUND,

            OPTIMISE_TRAFFIC_SURE,
            INVALID_OPTIMISE_AI_DEPARTURE_MINUTES,
            FOLLOW_AI_DELETION_RTB,
            OPTIMISE_ALL_AIRPORTS,
            DELETE_AIRCRAFT_CMD_DISABLED,
            OPTIMISE_TRAFFIC_CMD_DISABLED_PAUSE,
            OPTIMISE_TRAFFIC_CMD_DISABLED_FOLLOW,
            CM_AI_ACTIVE,
            RETURN_TO_COCKPIT_CMD_DISABLED,

            RETURN_TO_COCKPIT_COMMAND,
            BAD_FLAPS,
            BAD_CRUISE_ALTITUDE,
            BAD_CRUISE_SPEED,
            BAD_AIRCRAFT_DATA,

            COLUMNS_TAB,
            FLIGHT_GROUP,
            SHOW_FLIGHT_NUMBER_CONTROL,
            SHOW_FLIGHT_TYPE_CONTROL,
            SHOW_STATE_DESCRIPTIONS_CONTROL,
            SHOW_GATE_CONTROL,
            SHOW_RUNWAY_CONTROL,
            SHOW_SPEED_CONTROL,
            SHOW_DISTANCE_CONTROL,
            SHOW_ALTITUDE_CONTROL,
            SHOW_HEADING_CONTROL,
            AIRLINE_LOGO_GROUP,
            AIRPORT_LOGO_GROUP,
            SHOW_AIRLINE_NAME_CONTROL,
            SHOW_CALLSIGN_CONTROL,
            SHOW_LOGO_CONTROL,
            AIRCRAFT_GROUP,
            SHOW_AIRCRAFT_TYPE_CONTROL,
            SHOW_AIRCRAFT_NAME_CONTROL,
            SHOW_REGISTRATION_CONTROL,
            SHOW_FS_ID_CONTROL,
            SHOW_FS_STATE_CONTROL,
            AIRPORT_GROUP,
            SHOW_AIRPORT_NAMES_CONTROL,
            SHOW_AIRPORT_CODES_CONTROL,
            AIRPORT_REALITY_BUBBLE_CONTROL,
            VECTOR_GROUP,
            AIRCRAFT_VECTOR_CONTROL,
            APPROACH_CONTROL_GROUP,
            APPROACH_SEPARATION_CONTROL,
            MINIMUM_SEPARATION_LABEL,
            WARP_DECISION_POINT_LABEL,
            STATISTICS_TAB,
            AIRCRAFT_STATS_GROUP,
            FSAI_COUNT_LABEL,
            MTB_FLIGHT_COUNT_LABEL,
            AIRPORT_STATS_GROUP,
            AIRPORT_COUNT_LABEL,
            CACHE_HITS_LABEL,
            CACHE_MISSES_LABEL,
            CACHE_DELETIONS_LABEL,
            SELECTED_AIRPORT_GROUP,
            DELETE_LOCAL_DEPARTING_AI,
            DELETE_LOCAL_TAXIS,
            REMOTE_AIRPORT_GROUP,
            AIRLINE,
            AIRCRAFT,
            FLIGHT,
            NEXT_SCHEDULE_GROUP,
            DEPARTURE,
            ARRIVAL,
            OPTIMISE_TRAFFIC_PARENT_CM,
            OPTIMISE_TRAFFIC_BY_ROLE,
            OPTIMISE_TRAFFIC_BY_PERCENT,
            REDUCE_AI_VOLUME,
            OPTIMISE_TRAFFIC_BY_DENSITY_SURE,
            CANNOT_OPTIMIZE_AI_WHEN_SIM_PAUSED,
            INVALID_OPTIMISE_AI_DENSITY,
            FS_MY_DOCUMENTS,
            TT_FS_MY_DOCUMENTS,
            MISSING_MTB_AIRPORT_NAMES_FILE,
            INVALID_AIRPORT_NAME_TOKENS,
            AIRPORT_COMPILE_FAILED,
            AUTO_SELECT_AIRPORT_CONTROL,
            AUTO_CONNECT_CONTROL,
            TT_AUTO_SELECT_AIRPORT,
            TT_AUTO_CONNECT,
            RESTART_TB,
            TEXT_TAB,
            EDIT_AIRPORTS,
            EDIT_AIRLINES,
            EDIT_AIRCRAFT,
            EDIT_COLUMN_HEADINGS,
            EDIT_ARRIVAL_STATES,
            EDIT_DEPARTURE_STATES,
            BAD_TTOOLS_REPEAT_PERIOD,
            BAD_TTOOLS_DEPARTURE_HOUR,
            BAD_TTOOLS_DEPARTURE_DAY,
            TEXT_LOADED,
            BAD_TEXT_FLIGHT_TYPE,
            BAD_TEXT_NUMBER,
            LANGUAGE_CHANGED,
            FS_NORMALIZED_STATE,
            TB_STATE_TEXT,
            KEY,
            HEADING_TEXT,
            FLIGHT_NUMBER_LENGTH,
            DEPARTURE_FLAPS_HANDLE,
            CRUISE_SPEED,
            CRUISE_ALTITUDE,
            FS_AIRCRAFT_NAME,
            TB_AIRCRAFT_NAME,
            LOADING,
            LOAD_TEXT,
            LOAD_DEFAULT_TEXT,
            FILTER_GROUP,
            ADD_ROW,
            DELETE_ROW,
            BLANKS_NOT_SUPPORTED,
            TEXT_LOAD_WARNING,
            DUPLICATE_KEY,
            UNRECOGNISED_SCHEDULE_FILE,
            ZERO_LENGTH_TEXT_FILE,
            EXCEPTION_WHILE_COMPILING_AIRPORTS,

            UNSUPPORTED_TEXT_CHARACTER,
            HIDE_DUPLICATES,
            TT_HIDE_DUPLICATES,
            DUPLICATE_FLIGHTS,
            VIEW_AI_DELETED,
            CAMERA_CFG_MISSING,
            PILOT_MODE,
            SPOTTER_MODE,
            BAD_FLIGHT_NUMBER_DIGITS,
            TT_PILOT_MODE,
            TT_SPOTTER_MODE,
            TT_UPPER_CASE,
            RECOVER_TAXI_IN_KILL,
            TT_RECOVER_TAXI_IN_KILL,
            MTS_MISSING_DATA,
            MTS_WRONG_STATE,
            MTS_TOO_FAR_AWAY,
            MOVE_TO_ARRIVAL_STAND,
            CM_SHADOW_AI,
            FS_STATE_DEPARTED,
            INVALID_REMOVE_DEPARTURES_PERIOD,
            REMOVE_DEPARTURES_PERIOD_COONTROL,
            TT_REMOVE_DEPARTURES_PERIOD_CONTROL,

            STUCK_SLEW_ON,
            STUCK_SLEW_OFF,
            TOGGLE_SLEW_ON_CONTEXT_MENU,
            TOGGLE_SLEW_OFF_CONTEXT_MENU,
            CM_TOGGLE_SLEW_DISABLED,
            SELECTED_FLIGHT_MISSING,
            FS_STATE_SLEW,
            CALLSIGN_OVERRIDE_CONFIG_PAINT_COLUMN,
            CALLSIGN_OVERRIDE_CONFIG_CALLSIGN_COLUMN,
            MISSING_FLIGHT_RECORD,
            SLEW_ON_DEAD_AIRCRAFT,
            DELAYED_ARRIVAL_DELETED,
            DELAYED_FLIGHT_DELETED,
            RECOVER_STUCK_AIRCRAFT,
            TT_RECOVER_STUCK_AIRCRAFT,
            STB_SERVER_ONLINE,
            CM_AI_ALREADY_TRACKING,
            SWITCH_VIEW_FOR_SHADOW,
            TT_SWITCH_VIEW_FOR_SHADOW,
            DEPLOY_BUTTON,
            REMOVE_BUTTON,
            INSTALLED,
            NOT_INSTALLED,
            INVISIBLE_AIRCRAFT_GROUP,
            STB_SERVER_GROUP,
            FS_NOT_INSTALLED,
            FS_XML_NOT_INSTALLED,
            INSTALL_C_RUNTIME,
            TT_INVISIBLE_AIRCRAFT_GROUP,
            TT_STB_SERVER_GROUP,
            EDIT_CALLSIGNS,
            SCHEDULING_DATA_GROUP,
            UPPER_CASE_TEXT,
            WINDOWS_BEHAVIOUR_GROUP,
            DEPLOYMENT_TAB,
            CM_CRASH_DETECTION_ENABLED,
            CM_AI_UNAVAILABLE,
            STB_AIROUND_RET_AI_STATE_MISMATCH,
            STB_AIROUND_RET_FORBIDDEN,
            STB_AIROUND_RET_NO_AI,
            STB_AIROUND_RET_UNKNOWN,

            AIROUND_ONLINE,
            WARPED_TAXI_IN_DEADLOCK,
            WARPED_USER_REQUESTED,
            WARPED_APPROACH_SEPARATION_USER_AIRCRAFT,
            WARPED_APPROACH_SEPARATION,
            WARPED_GO_AROUND,
            WARPED_APPROACH_SEPARATION_USER_AIRCRAFT_UT2,
            WARPED_APPROACH_SEPARATION_UT2,
            WARPED_GO_AROUND_UT2,
            STBSERVER_DELETE_AI_ONLINE,
            STBSERVER_DELETE_AI_DISABLED,
            LISTEN_AI,
            LISTEN_AI_UNAVAILABLE,
            LISTEN_AI_USER_AIRCRAFT,
            RESET_COM1,
            USER_COM1_CHANGED_LISTEN_AI,
            COM1_IS_RESET,
            LISTEN_AI_ENDED_BY_USER,
            LISTEN_AI_ENDED_BY_DELETE,
            LISTEN_AI_ENDED_BY_ARRIVAL,
            SELECT_AIRPORT,
            CUSTOM_FILTER_CONTROL,
            USER_AIRCRAFT_IN_USE_INDICATOR,
            COM1_IN_USE_INDICATOR,
            AUTO_AIRPORT_SELECT_INDICATOR,
            USER_FLIGHT_CONTROL,
            CF_TITLE,
            CF_SAME_ATC_CONTROL,
            CF_FLIGHT_CATEGORY,

            CM_AIROUND,
            CM_AIROUND_FLYBY,
            CM_AIROUND_FORWARD,
            CM_AIROUND_LOCKED_SPOT,
            CM_AIROUND_RUNWAY_MOBILE,
            CM_AIROUND_RUNWAY_FIXED,
            CM_AIROUND_LANDING,
            CM_AIROUND_TOPDOWN,
            CM_AIROUND_RESET_PENDING,
            AIROUND_LANDING_SWITCH,
            AIROUND_TAKEOFF_SWITCH,
            CM_CONFIGURE_FLIGHT,
            CM_CONFIGURE_AIRLINE,
            CM_CONFIGURE_CALLSIGN_OVERRIDE,
            CM_CONFIGURE_AIRCRAFT,
            LISTEN_AI_CHANGE_USER_COM1,
            AIROUND_PENDING_RUNWAY,
            AIROUND_PENDING_RUNWAY_CANCEL,
            PREDICTION_MODE,
            TT_USE_FS_MODE,
            OPERATIONAL_MODE,
            TT_SAME_ATC_CONTROL,
            TT_FLIGHT_CATEGORY_CONTROL,

            FOLLOW_CRASH_DETECTION,
            LISTEN_AI_ENDED_BY_CLOSE,
            INDICATOR_USER_AIRCRAFT_FOLLOW_AI,
            INDICATOR_USER_AIRCRAFT_SHADOW_AI,
            INDICATOR_USER_AIRCRAFT_OFF,
            INDICATOR_USER_FLIGHT_CONTROLLER,
            INDICATOR_AUTO_AIRPORT,
            INDICATOR_AIROUND_VIEW_OFF,
            INDICATOR_COM1_OFF,
            INDICATOR_COM1_IN_USE,
            USE_STB_SERVER_DELETE_AI,
            CF_WINDOW_TITLE,
            FLIGHT_DETAILS_WINDOW,
            AIROUND_PENDING_MISSING_FLIGHT,
            CM_AIROUND_NO_AIRCRAFT,
            AIROUND_PENDING_INDICATOR,
            FOLLOW_AI_GROUP,
            FOLLOW_AI_DISTANCE,
            INVALID_FOLLOW_AI_DISTANCE,
            TT_FOLLOW_AI_DISTANCE,
            CM_USER_AIRBOURNE,
            COMMAND_UNAVAILABE_USER_AIRBOURNE,
            STB_OPERATED_AIRCRAFT,

            SELECTED_FLIGHT_NOT_FOUND,
            INVALID_USER_DEPARTURE_IN,
            INVALID_USER_FLIGHT_TIME,
            LOADING_AIRPORT_DESCRIPTIONS,
            LOADING_SCHEDULE,
            LOADING_AIRPORT_NAMES,
            DUPLICATE_COMPILE,
            PREPARE_AIRPORT_COMPILE,
            CORRUPT_MEMORY,
            INVALID_COMPILE_REQUEST,
            MAKE_RUNWAYS_WARNING,
            COMPILE_WHILE_MAKE_RUNWAYS,

            INVALID_DESGINATOR,
            INVALID_GENERAL_RUNWAY,
            LOADING_RUNWAYS,
            RUNWAYS_ALREADY_ADDED,
            INVALID_XML_TEXT,
            INVALID_XML_END_ELEMENT,
            LOADING_PARKING_DATA,
            LOADING_RUNWAY_DATA,
            INVALID_USER_AIRPORT,
            NO_RUNWAY_FILE,
            NO_PARKING_FILE,
            RUNWAYS_NOT_AVAILABLE,
            PARKING_NOT_AVAILABLE,
            NO_AIRPORTS_FILE,
            NO_FS_DOCUMENTS_FOR_DB_COPY,
            DATABASE_MOVE_ERROR,
            DATABASE_COPY_ERROR,
            MAKE_RUNWAYS_ALREADY_RUNNING,

            TRACE_FILE_CREATE_FAILED,
            CARGO_FLIGHT_NUMBER,
            SIMULATOR_STARTED_FIRST_TIME,
            LOADING_FLIGHTS,
            INITIALISING,
            SW_UPDATE_EXCEPTION,
            SW_UPDATE_NULL,
            VERSION_UP_TO_DATE,
            UPDATE_AVAILABLE,
            TT_NOT_IN_SERVICE_PERIOD,
            REMOVE_DELAYED_DEPARTURE_CONTROL,
            INVALID_REMOVE_DELAYED_DEPARTURE_PERIOD,
            DELAY_PREPARED_FLIGHT_PERIOD,
            TT_DELAY_PREPARED_FLIGHT_PERIOD,
            INVALID_DELAY_PREPARED_FLIGHT_PERIOD,
            GENERAL_ERROR_PLUS_INNER_TERMINATING,
            GENERAL_ERROR_PLUS_INNER,
            MTAS_NOT_BGL,
            HONOUR_VFR_SLIDER,
            HONOUR_IFR_SLIDER,
            TT_SUMMARY_MODE_BUTTON,
            TT_HISTORICAL_MODE_BUTTON,
            TT_PREDICTION_MODE_BUTTON,
            TT_PREDICTION_PERIOD,
            TT_TRAFFIC_SLIDERS,
            TT_REMOVE_DELAYED_CANCELLED_FLIGHT_CONTROL,
            TT_USER_LOGO_PATH,
            LOCK_COM1,
            TT_LOCK_COM1,
            TT_FLIGHT_DISPLAY_GROUP,
            TT_ALTERNATIVE_COLOUR_GROUP,
            TT_CAC_OFF,
            TT_CAC_REMARK,
            TT_CAC_SCHEDULE,
            TT_CAC_CODE,
            TT_CAC_AIRPORT,
            TT_CAC_COLOUR,
            TT_CC_GROUP,
            TT_CC_ENABLE_CONTROL,
            TT_CC_BOARDING,
            TT_CC_BOARDING_TEXT,
            TT_CC_BOARDING_FILL,
            TT_CC_BOARDING_TFILL,
            TT_CC_DEPARTED,
            TT_DEPARTED_TEXT,
            TT_CC_DEPARTED_FILL,
            TT_CC_DEPARTED_TFILL,
            TT_CC_ARRIVED,
            TT_CC_ARRIVED_TEXT,
            TT_CC_ARRIVED_FILL,
            TT_CC_ARRIVED_TFILL,
            TT_CC_DELAYED,
            TT_CC_DELAYED_TEXT,
            TT_CC_DELAYED_FILL,
            TT_CC_DELAYED_TFILL,
            TT_CC_CANCELLED,
            TT_CC_CANCELLED_TEXT,
            TT_CC_CANCELLED_FILL,
            TT_CC_CANCELLED_TFILL,
            STBDS_TIMEOUT,
            STB_WINDOW_TOO_SMALL,
            CANNOT_DEPLOY_AI_CAMERA,
            AI_CAMERA_DEPLOYED,
            TT_SIM_PLUGIN,
            TT_VIEW_AI_CAMERA,
            TT_COMPILE_AIRPORT_DATABASE,

            // Keys the other folders look up that this list lacked (FS_STATE_DELETED is built at run time).
            ACTIVE_FLIGHT_CONTROLLER,
            AC_OFF_GROUND_FOLLOW_IN_ACTIVE,
            AIRCRAFT_REGISTRATION,
            AIRCRAFT_STATS,
            AIRCRAFT_TITLE,
            AIRCRAFT_TYPE,
            AIRLINES,
            AIRLINE_LOGOS,
            AIRLINE_NAME,
            AIRPORT_ARROW_RANGE,
            AIRPORT_ARROW_RANGE_TOOLTIP,
            AIRPORT_COMPILATION_FAILED,
            AIRPORT_COUNT,
            AIRPORT_LOGO,
            AIRPORT_REALITY_BUBBLE,
            AIRPORT_REALITY_BUBBLE_TOOLTIP,
            AIRPORT_SET_ARRIVALS_ERROR,
            AIRPORT_STATS,
            AI_COM1_FLIGHT_CHANGED_TIP,
            AI_COM1_FLIGHT_TIP,
            AI_COM1_IDLE_TIP,
            AI_CONTEXT_MENU_CONFIG_AIRCRAFT,
            AI_CONTEXT_MENU_CONFIG_AIRLINE,
            AI_CONTEXT_MENU_CONFIG_CALLSIGN,
            AI_CONTEXT_MENU_CONFIG_HEADING,
            AI_OPERATED_BY_OTHER_PROGRAM,
            ALTITUDE,
            ALWAYS_ON_TOP,
            ALWAYS_ON_TOP_TOOLTIP,
            APPLICATION_INIT_GO,
            APPROACH_CONTROL,
            ARRIVALS_ABBREVIATION,
            ARRIVALS_HEADING,
            ARRIVAL_SCHEDULE_OFFSET,
            AUTO_CONNECT_ON_STARTUP,
            AUTO_CONNECT_ON_STARTUP_TOOLTIP,
            AUTO_FOLLOW_AIRPORT,
            AUTO_FOLLOW_AIRPORT_TOOLTIP,
            AUTO_SELECT_AIRPORT_DISABLED,
            /// <summary>
            /// Mixed-case names such as this one are looked up exactly as written, so the resource
            /// entry must use the same casing.
            /// </summary>
            AircraftInUseLabel,
            AutoRadioLabel,
            BAD_FLIGHT_DESC,
            BAGGAGE_RECLAIM_CLOSE_DELAY,
            BROWSE_FOR_FOLDER,
            BUTTON_TEXT_CANCEL,
            BUTTON_TEXT_OK,
            BadScreenSize,
            CACHE_DELETIONS,
            CACHE_HITS,
            CACHE_MISSES,
            CALLSIGN_OVERIDING,
            CALL_SIGN,
            CAMERA_CannotShadowAirborne,
            CANCEL,
            CANNOT_COMPILE_MR_EXECUTING,
            CANNOT_REBUILD_ALREADY_REBUILDING,
            CATEGORIES_CARGO,
            CATEGORIES_GA,
            CATEGORIES_MILITARY,
            CATEGORIES_PASSENGER,
            CFG016E,
            CFG038E,
            CFG051E,
            CFG059E,
            CHANGE_HEADINGS_STATES_QUESTION,
            CI_ALT_OFFSET,
            CI_BEARING,
            CI_CHASE_INFLUENCE,
            CI_DISTANCE,
            CMN_COM1_CPT,
            COLUMN_SELECTIONS,
            COL_HDR_FLIGHT_TYPE,
            COL_HDR_SIM_STATE_NUMBER,
            COL_HDR_SIM_STATE_TEXT,
            COM1_ACTIVATION_MSG,
            CONNECT,
            CONNECTING_SIM,
            CONTRAINT_EXCEPTION,
            CRASH_DETECTION_ON,
            CTLG_SETTINGS_DELETEROW,
            CTLG_SETTINGS_INSERTROW,
            Com1InUseLabel,
            CompleteConfigurationAfterRestart_1p,
            /// <summary>
            /// This member is distinct from CONNECT above. ResourceManager.GetString compares names
            /// case-sensitively unless IgnoreCase is set, and it is not set here, so the two keys
            /// need two separate resource entries.
            /// </summary>
            Connect,
            Connected,
            ControllerLabel,
            DATABASE_PRIMARY_KEY_AIRCRAFT_ID,
            DATABASE_PRIMARY_KEY_AIRLINES_IDENTIFIER,
            DATABASE_PRIMARY_KEY_CALLSIGN_OVERRIDES_CALLSIGN,
            DELETED_MSG,
            DELETED_SHORT_MSG,
            DELETE_DEPARTURES_AFTER,
            DELETE_FLIGHT_DELAYED,
            DEPARTURES_ABBREVIATION,
            DEPARTURES_HEADING,
            DEPART_NOW_ALREADY_ACTIVE,
            DEPLOYED,
            DIALOGUE_UNHANDLED_CONTINUING,
            DIALOGUE_UNHANDLED_TERMINATING,
            DISABLED_CRASH_DETECTION,
            DISPLAY_MODE,
            DISP_RADIO_HISTORICAL,
            DISP_RADIO_HISTORICAL_TOOLTIP,
            DISP_RADIO_PREDICTION,
            DISP_RADIO_PREDICTION_TOOLTIP,
            DISP_RADIO_SUMMARY,
            DISP_RADIO_SUMMARY_TOOLTIP,
            DISTANCE_TO_STAND_OFF,
            DLTMA_DELETED,
            DLTMA_READY_TO_DELETE,
            DTMA_UNPAUSE_OPTIMISE,
            ERROR_C0_DETAILS_S1,
            ERROR_INTERNAL_FLIGHT_DATA_OBJECT,
            ERROR_NOT_AVAILABLE_NON_BGL,
            ERROR_OPTIMISETRAFFIC_INVALIDLOCATION,
            ERROR_SIM_PAUSED,
            EXCEPTION_AIRCRAFT_CONFIGURATION_CRUISE_ALTITUDE,
            EXCEPTION_AIRCRAFT_CONFIGURATION_CRUISE_SPEED,
            EXCEPTION_AIRCRAFT_CONFIGURATION_DEPARTURE_FLAPS,
            EXCEPTION_AIRCRAFT_CONFIGURATION_FIELD_COUNT,
            /// <summary>
            /// This member shares its name with MsgSeverity.Error; both are nested in Language, so
            /// code that uses either must qualify it with its enum name.
            /// </summary>
            Error,
            FAILED_STB_VIEW_AI_DEPLOY,
            FILTERING,
            FILTER_DUPLICATES,
            FILTER_INSTRUCIONS,
            FIXED_APPROACH_SEPARATION,
            FIXED_APPROACH_SEPARATION_TOOLTIP,
            FLIGHT_CATEGORIES,
            FLIGHT_NUMBER,
            FLIGHT_TYPE_COLUMN,
            FMC_ML_INVALID_FOLLOW_AI_DISTANCE,
            FOLLOW_AI,
            FORGE_MIL_FLIGHT_NUMBER,
            FORGE_VFR_FLIGHT_NUMBER,
            FSAI_COUNT,
            FS_CTRL_IF_INTERNAL_ERROR,
            FS_ID,
            FS_KEY_TOOLTIP_ARRIVALS,
            FS_KEY_TOOLTIP_DEPARTURES,
            FS_KEY_TOOLTIP_NEXT,
            FS_KEY_TOOLTIP_PREVIOUS,
            FS_STATE,
            FS_STATES_ARRIVAL,
            FS_STATES_DEPARTURE,
            FS_STATE_DELETED,
            /// <summary>
            /// This is separate from FLIGHT and needs its own resource entry, for the same
            /// case-sensitivity reason as Connect.
            /// </summary>
            Flight,
            FlightSimulatorUserCfg_Incorrect,
            From,
            GATE,
            GENERAL_ReturnNotPossibleFromThisView,
            GLOB_CHASEAI,
            GLOB_FOLLOWAI,
            GLOB_RADIO_LOCKCOM1,
            GLOB_RADIO_RESET,
            GLOB_RETURNAI,
            GLOB_SHADOWAI,
            GLOB_SLEW_TOGGLE,
            HDR_CODE,
            HDR_DESCRIPTION,
            HEADING,
            HEADINGS,
            HIDE_COLUMN,
            HIDE_DEPARTED_FLIGHTS_AFTER,
            HIDE_ON_LEVEL_CHANGE,
            HIDE_ON_LEVEL_CHANGE_HELP,
            HIDE_TERMINATED_ARRIVALS_AFTER,
            HONOR_TRAFFIC_AT_IFR_AIRPORTS,
            HONOR_TRAFFIC_AT_VFR_AIRPORTS,
            HONOUR_IFR_SLIDERS_TOOLTIP,
            INDICATOR_FOLLOW_AI,
            INDICATOR_INACTIVE,
            INVALID_LINE,
            INVALID_STATE_TO_CONNECT,
            INVALID_VALUE2,
            INVALID_VALUE3,
            IN_FLIGHT,
            LANGUAGE,
            LANGUAGE_TOOLTIP,
            LBL_ALL,
            LCL_FORWARD_FS_KEYSTROKES,
            LISTEN_AI_CONNECTION_CLOSED,
            LOAD,
            LOADING_AI_AND_SETTINGS_TEXT,
            LOAD_DEFAULT_FILES,
            LOAD_SELECTED_FILES,
            LOGO_COLUMN,
            LOST_STB_DS_CONNECTION_s,
            MAXIMUM_HEIGHT,
            MAXIMUM_WIDTH,
            MB_OVERWRITE_TEXT,
            MENU_CATEGORIES_TOOLTIP,
            MENU_CHASE_AI,
            MENU_DISABLED_AC_OFF_GROUND,
            MENU_DISABLED_CRASH_DETECTION_ON,
            MENU_DISABLED_FOR_1_BANDIT_INFO,
            MENU_DISABLED_IN_RTB_MODE,
            MENU_FOLLOW_AI,
            MENU_RETURN_TO_COCKPIT,
            MENU_RETURN_TO_COCKPIT_DISABLED,
            MENU_SAME_ATC_TOOLTIP,
            MENU_ShdowAI,
            MENU_Slew,
            MENU_ToggleSlew,
            MENU_ToggleSlew_Disable,
            MENU_ToolTip_Unavailable,
            MERGED_COUNT_FROM_TOTAL,
            MINIMUM_SEPARATION,
            MINIMUM_SEPARATION_TOOLTIP,
            MSG_USER_CFG_ARR_OFFSET_INVALID,
            MSG_USER_CFG_DPT_OFFSET_INVALID,
            MSG_USER_CFG_INVALID_ICAO,
            MakeRunwaysWarning,
            NEXT,
            NOTIFY_AIRCRAFT_FILE_UPDATED,
            NOTIFY_ERROR_LOADING_AIRCRAFT_FILE,
            NO_CONTENTS_IN_FILE,
            OBJECTINCREMENT,
            OBJECTMODEL,
            OBJECTOPTIONSET,
            OBJECTRELEASE,
            OK,
            OPTIMISATION_TEXT_IS_NOT_NUMBERS,
            OPTIMISATION_TEXT_NOT_SELECTED,
            OPTIMISATION_TEXT_PARKED_AI,
            OPTIMISATION_TEXT_SELECTED,
            OPTIMISATION_TEXT_TAXIS,
            OPTIMISATION_TEXT_ZONE,
            OUT_OF_RANGE_MSG,
            PAGE_OF,
            PLUGIN_DELETE_AI_DISABLED,
            PLUGIN_DELETE_AI_ENABLED,
            PLUGIN_VERSION_AVAILABLE,
            PREDICTION_TIME_LABEL_TOOLTIP,
            PREVIOUS,
            Pair,
            RADIO_LISTEN_AI_DISABLED_UNKNOWN,
            RADIO_LISTEN_AI_DISABLED_USER_AC,
            READING_AIRPORT_DATA_C0,
            READING_PARKING_DATA_C0,
            READING_RUNWAY_DATA_C0,
            REBUILDING_AIRPORTS_DATABASE,
            RECONNECT_MANDATORY_MEMBERS,
            RECONNECT_OPTIONAL_MEMBERS,
            RECOVER_STUCK_AC,
            RECOVER_STUCK_AC_TOOLTIP,
            RECOVER_TAXI_KILL,
            RECOVER_TAXI_KILL_TOOLTIP,
            RESET,
            RESTART_FS_IF_INSTABILITY,
            RESTART_TB_MEMBERS,
            RES_CONFIRM_VOLUME,
            RUNWAY,
            SAME_ATC_AS_USER_ACFT_OR_SELECTED_AI,
            SAVE,
            SCROLL_BARS_TOOLTIP,
            SELECT_ADDITIONAL_FILTERS,
            SELECT_DIRECTORY_TOOLTIP,
            SETTINGS_BOARDHEADINGTEXTCOLOUR,
            SETTINGS_COLOUR,
            SETTINGS_CONTROLSCOLOUR,
            SETTINGS_DISPLAYBACKCOLOUR,
            SETTINGS_EXPORT_TAB,
            SETTINGS_FONT,
            SETTINGS_HEADINGTEXTCOLOUR,
            SETTINGS_INVALID_AP_LOGOHEIGHT,
            SETTINGS_INVALID_AP_LOGOWIDTH,
            SETTINGS_INVALID_BAGGAGE_PERIOD,
            SETTINGS_INVALID_CHASE_ALTITUDE,
            SETTINGS_INVALID_CHASE_BEARING,
            SETTINGS_INVALID_CHASE_OBSERVER,
            SETTINGS_INVALID_CLOSED_FLIGHT_TIME,
            SETTINGS_INVALID_DEPARTURE_PERIOD,
            SETTINGS_INVALID_LOGOHEIGHT,
            SETTINGS_INVALID_LOGOWIDTH,
            SETTINGS_INVALID_LOGO_PATH,
            SETTINGS_INVALID_MOVEMENT,
            SETTINGS_INVALID_OFFSET,
            SETTINGS_INVALID_REMAINS_IN_VIEW,
            SETTINGS_INVALID_SEPARATION,
            SETTINGS_INVALID_TERMINATED_ARRIVAL,
            SETTINGS_INVALID_TIMED_FLIGHT_TIME,
            SETTINGS_INVALID_WARP_DECISION,
            SETTINGS_LOAD_COMPLETE,
            SETTINGS_NONE_FOUND,
            SETTINGS_ROW1COLOUR,
            SETTINGS_ROW2COLOUR,
            SETTINGS_SAVE_COMPLETE,
            SETTINGS_TEXTCOLOUR,
            SETTINGS_TIP_21,
            SETTINGS_TIP_22,
            SETTINGS_TIP_23,
            SETTINGS_TIP_24,
            SETTINGS_TIP_25,
            SETTINGS_TIP_26,
            SETTINGS_TIP_27,
            SETTINGS_TIP_28,
            SETTINGS_TIP_29,
            SETTINGS_TIP_30,
            SETTINGS_TIP_31,
            SETTINGS_TIP_32,
            SETTINGS_TIP_33,
            SETTINGS_TIP_34,
            SETTINGS_TIP_35,
            SETTINGS_TIP_36,
            SETTINGS_TIP_37,
            SETTINGS_TIP_38,
            SETTINGS_TIP_39,
            SETTINGS_TIP_40,
            SETTINGS_TIP_41,
            SETTINGS_TIP_42,
            SETTINGS_TIP_43,
            SETTINGS_TIP_44,
            SETTINGS_TIP_45,
            SETTINGS_TIP_46,
            SETTINGS_TIP_48,
            SETTINGS_TIP_49,
            SETTNG_UP_C0_FROM_S1,
            SHADOW_FLIGHT_AIRBORNE_WARNING,
            SHADOW_FLIGHT_NOT_FOUND_OR_MULTIPLAYER,
            SHOW_DEFAULT_COLUMNS,
            SHOW_SCROLL_BARS,
            SHOW_TODAYS_DATA_ONLY,
            SHOW_TODAYS_DATA_ONLY_TOOLTIP,
            SIM_CONNECTION_UNSUCCESSFUL,
            SLEW_FLAG_HAS_BEEN_SET,
            SLEW_FLAG_SET_BUT_AI_MTD,
            SOR_DEL_LISTENED_A_C,
            SOR_REMARK_RESET_C,
            SPEED,
            STB_CL_MODE_HISTORICAL,
            STB_CL_MODE_PREDICTIVE,
            STB_CL_MODE_SUMMARY,
            STB_CL_ST_ARRTIMEOFFSET,
            STB_CL_ST_BAGGAGEPRD,
            STB_CL_ST_CHASEBERING,
            STB_CL_ST_CHASEDISTANCE,
            STB_CL_ST_CHASEOFFSET,
            STB_CL_ST_FLIGHREMOVEDELAY,
            STB_CL_ST_FOLLOWDISTANCE,
            STB_CL_ST_HIDEARRIVALS,
            STB_CL_ST_HIDEDEPARTED,
            STB_CL_ST_HIDEDUPLICATES,
            STB_CL_ST_NOTINSERVICE,
            STB_CL_ST_REMAINSINVIEW,
            STB_CL_ST_REMOVEDELAYED,
            STB_CL_ST_REMOVEDEPARTURES,
            STB_CL_ST_SWITCHSHADOW,
            STB_COM1_CALL_VANISHED,
            STB_DEFAULTED_OFFLINE,
            STB_MESSAGE_AI_FLIGHT_DELETED,
            STB_MESSAGE_TRACKED_AI_DELETED,
            STB_MSG_0063,
            STB_MSG_T0098,
            SWITCH_ON_SHADOW,
            SWITCH_TO_AI_CAM_FAILURE,
            SYSTEM_VERSIONS,
            SplitDA,
            StbAgentConnPrbm_12p,
            TAB_COLOURS,
            TAB_COMMANDS,
            TAB_CONTROL,
            TAB_DATA_INTERPRETATION,
            TAB_OBJECTS,
            TAB_STATISTICS,
            TB_LABEL_AIRCRAFT_TYPE,
            TB_LABEL_AIRLINE_NAME,
            TB_LABEL_ATC_IDENTIFIER,
            TB_LABEL_CATEGORY,
            TB_LABEL_CLIMB_RATE,
            TB_LABEL_ICAO,
            TB_LABEL_MAX_LEVEL,
            TB_LABEL_OPERATION_TYPE,
            TB_LABEL_REGISTRATION,
            TB_LABEL_SIMULATOR_CALLSIGN,
            TEXT_OBJECTS_TO_LOAD,
            TIME_TO_KEEP_CLOSED_FLIGHTS,
            To,
            UD_INFO_CMD_INVALID_SLEW,
            UD_INFO_USING_REPLACEMENT_AC,
            UD_WARN_STB_DELETED_YOUR_SELECTED_FLT,
            UNABLE_TO_FIND_AIRPORT_DATA_C0,
            UNABLE_TO_FIND_PARKING_DATA_C0,
            UNABLE_TO_FIND_RUNWAY_DATA_C0,
            UNDEPLOYED,
            UNINSTALLED,
            UNSAVED_CHANGES,
            USERS_LOGOS_PATH,
            USER_AIRCRAFT_IN_USE_TIP,
            USER_FLIGHT_CONTROLLER,
            UT2_SCRIPT_AIRPORT_NAME,
            UT2_SCRIPT_AIRPORT_NAME_NOT_FOUND,
            VIEW_AI_COM_NO_MORE_UPDATES,
            VIEW_AI_RESETTING_COM1_RADIO,
            VIEW_AI_TUNE_FREQUENCY,
            VOL_REMOVE_FS_IS_PAUSED,
            WARP_DECISION_POINT,
            WARP_DECISION_POINT_TOOLTIP,
            WARP_TO_PARKING_AIRSPACE_USER__NON_SKD,
            WARP_TO_PARKING_AIRSPACE_USER__SKD,
            WARP_TO_PARKING_AIRSPACE__NON_SKD,
            WARP_TO_PARKING_AIRSPACE__SKD,
            WARP_TO_PARKING_FS9_AI_NOT_RESPONDING,
            WARP_TO_PARKING_GROUND_CONTROL_SELECT_GATE,
            WARP_TO_PARKING_MAX_GO_AROUNDS__NON_SKD,
            WARP_TO_PARKING_MAX_GO_AROUNDS__SKD,
            WARP_TO_PARKING_TAXI_IN_DEADLOCK,
            WENT_AROUND_MSG,
            WINDOWS_BEHAVIOUR,
            _1_LOCATE_FLIGHT_2_BAY_a_b_,
            _1___BAY_a_REACHED__RESTORING_CONTROL_OF_BAY_b,
            all_airports,
            auto_airport_indicator_1,
            auto_airport_indicator_2,
            com1InUseIndicatorText,
            connectedAndListening,
            connectedMsg,
            connectingSim,
            gettingFlights,
            mrw_is_running,
            msg374,
            /// <summary>
            /// The lower-case next and prev are separate keys from NEXT and PREVIOUS, and each
            /// needs its own resource entry.
            /// </summary>
            next,
            notConnectedMsg,
            notRunningMsg,
            prev,
            settings,
            split_1,
            split_2,
            userInUseIndicatorText,
        };
        #endregion

        #region Fields

        /// <summary>
        /// The resource manager is built once, when the type is initialised, over the base name
        /// PELRENIX.STB.Messages.TBMessages in this assembly. When GetString is called without a
        /// culture, it uses the calling thread's CurrentUICulture to choose a satellite assembly,
        /// and it falls back to the neutral resources for entries that the culture lacks.
        /// </summary>
        private static ResourceManager m_ResourceManager = new ResourceManager("PELRENIX.STB.Messages.TBMessages", System.Reflection.Assembly.GetExecutingAssembly());
		/// <summary>
		/// This is a single shared NumberFormatInfo. It is created with default settings, and
		/// setCulture keeps its decimal separator as "." whatever language is chosen. It is exposed
		/// through fsNFI as the same instance, so a change made through the property is seen by
		/// every caller.
		/// </summary>
		private static NumberFormatInfo _fsNFI = new System.Globalization.NumberFormatInfo();

		/// <summary>
		/// This prefix is combined with the key name in GetNLSText. For example, if ARRIVALS has no
		/// resource entry, the result is "Missing Translation:  ARRIVALS", with the constant's
		/// trailing space followed by the space added there.
		/// </summary>
		private const string DEFAULT_NLS_MESSAGE = "Missing Translation: ";
		/// <summary>
		/// A token is the text between this character and the next MESSAGE_REPLACABLE_TOKEN_END.
		/// GetNLSText parses it as a zero-based index into the replacements array.
		/// </summary>
		private const char MESSAGE_REPLACABLE_TOKEN_START = '{';
		/// <summary>
		/// GetNLSText searches for this character only after a token start has been found, so a
		/// closing brace with no opening brace before it is copied into the result as ordinary
		/// text.
		/// </summary>
		private const char MESSAGE_REPLACABLE_TOKEN_END = '}';
        /// <summary>
        /// This is measured in characters of the final message text. A message of exactly 350
        /// characters still uses a standard message box, and 351 or more uses the scrollable form.
        /// </summary>
        private const uint SCROLLABLE_DIALOGUE_THRESHOLD = 350;

        #endregion

        #region Properties

		/// <summary>
		/// Callers can pass this to number parsing and formatting to get "." as the decimal
		/// separator regardless of the user's language. The property returns the shared field, not
		/// a copy.
		/// </summary>
		public static NumberFormatInfo fsNFI
		{
			get
			{
				return _fsNFI;
			}
		}
 
        #endregion

        #region Methods

		/// <summary>
		/// This affects only the thread that calls it. Text fetched later on that thread comes from
		/// the matching satellite resources; other threads keep their own UI culture and go on
		/// getting text in that language.
		/// </summary>
		public static void setCulture(string newLanguageCode)
		{
			// The CultureInfo constructor throws for an unrecognised code and for null. Because
			// the throw happens before the assignment, the thread's UI culture is left unchanged
			// in that case, and the separator line below does not run.
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(newLanguageCode);
			// to speed up number parsing set the language's number decimal separator
			_fsNFI.NumberDecimalSeparator = ".";
		}

		/// <summary>
		/// Inserts a language code before the last extension. For example, "airports.txt" with "de"
		/// gives "airports.de.txt", and "a.b.txt" gives "a.b.de.txt" because the split is made at
		/// the last dot. A name with no dot at all makes LastIndexOf return -1, and Substring(0,
		/// -1) then throws ArgumentOutOfRangeException.
		/// </summary>
		public static string getNLSFileName(string file, string lang)
		{
			// Locate the file name's file extension
			int dotIndex = file.LastIndexOf('.');
			// Reconstruct the file name so that file extension appears last
			return string.Format("{0}.{1}.{2}", file.Substring(0, dotIndex), lang, file.Substring(dotIndex+1));
		}

        /// <summary>
        /// Retrieve the message corresponding to the supplied key.
        /// </summary>
        /// <param name="messageKey">The key to the message to be retrieved</param>
        /// <returns>The message corresponding to the key</returns>
        public static string GetNLSText(STRING_KEYS messageKey)
		{
			// A null passed to a params parameter arrives as a null array, not as an array holding
			// one null. The two-argument overload therefore returns the template unchanged, with
			// any {n} tokens still in it.
			return GetNLSText(messageKey, null);
		}

		/// <summary>
		/// Retrieves a message from the resource bundle associated with the supplied message key
		/// substituting embedded replacement values with values supplied in the substitutions array.
		/// </summary>
		public static string GetNLSText(STRING_KEYS messageKey, params string[] replacements)
		{
			// The resources are searched under the enum member's name, using the current thread's
			// UI culture. GetString returns null when no entry exists for that name in the culture
			// or in its fallbacks.
			string message = m_ResourceManager.GetString(messageKey.ToString());
			if (message == null)
			{
				// The marker is built from the key name so that a missing entry stays recognisable
				// on screen. The trace write is gated by the verbose level of
				// TraceLogEx.traceSwitch.
				message = DEFAULT_NLS_MESSAGE + " " + messageKey;
				// Missing translations are not reported to the user, they are only traced in verbose mode
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(message);
				// The method returns before substitution, so any replacements supplied with a
				// missing key are dropped, and the marker holds no tokens.
				return message;
			}

			// With no replacements, tokens are left in the text as written. For example, "Page {0}
			// of {1}" comes back exactly as stored.
			if (replacements == null)
			{
				return message;
			}

			// surroundingTextLower is the index in the template where the next stretch of literal
			// text begins. It starts at 0 and moves to just past each closing brace, and the scan
			// for the next token starts from it. The scan always reads the template and never the
			// built result.
			int surroundingTextLower = 0;
			int replacableParameterIndex = 0;
			bool more = false;
			StringBuilder result = new StringBuilder();
			// Walk-through for "Page {0} of {1}" with replacements {"2","5"}: the first opening
			// brace is at 5 and its closing brace at 7, so "Page " and "2" are appended and the
			// lower bound becomes 8. The next opening brace is at 12, so " of " and "5" are
			// appended and the bound becomes 15. No further brace is found, the loop ends, and the
			// empty tail is appended, giving "Page 2 of 5".
			while (!more)
			{
				// Store the replaceable message components
				replacableParameterIndex = message.IndexOf(MESSAGE_REPLACABLE_TOKEN_START, surroundingTextLower);
				// IndexOf returns -1 once no opening brace remains at or after the lower bound,
				// and that ends the loop.
				if (replacableParameterIndex > -1)
				{
					// locate the end of the replaceable component
					int replacableParameterEndIndex = message.IndexOf(MESSAGE_REPLACABLE_TOKEN_END, replacableParameterIndex);
					if (replacableParameterEndIndex == -1)
					{
						// This throws a plain Exception, not a more specific type, so a caller
						// that wants to survive a malformed template has to catch Exception. The
						// message gives the position of the unmatched opening brace and the key,
						// which points to the faulty resource entry.
						throw new Exception("GetNLSText: Incorrectly formed replacable parameter at " + replacableParameterIndex + " in message " + messageKey);
                    }

					// replace the text
					int index = Convert.ToInt32(message.Substring(replacableParameterIndex+1, replacableParameterEndIndex-replacableParameterIndex-1));
					// This appends the literal text from the end of the previous token, or from
					// the start of the template, up to the opening brace. It must come before the
					// replacement so that the output keeps the template's order.
					result.Append(message.Substring(surroundingTextLower, replacableParameterIndex-surroundingTextLower));
					// A token whose index is past the end of the array does not throw. It is
					// rendered as the key name and the index. For example, "Page {0} of {1}" under
					// PAGE_OF with only {"2"} gives "Page 2 of PAGE_OF (1)", and a verbose trace
					// line records the missing parameter.
					if (index >= replacements.Length)
					{
						result.Append(string.Format("{0} ({1})",messageKey,index));
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("GetNLSText: Parameter {0} not supplied in message key {1}", index, messageKey);
					}
					else
					{
						// The replacement is inserted as it is and is not scanned again, so braces
						// inside a replacement appear literally. A null element appends nothing,
						// because StringBuilder.Append ignores a null string.
						result.Append(replacements[index]);
					}

					// Update the indexes
					surroundingTextLower = replacableParameterEndIndex+1;
				}
				else
				{
					// No more replaceable parameters were found
					more = true;
				}
			}

			// Check to see if end of the message is still unwritten, if it is then write it now
			if (result.Equals(""))
			{
				return message;
			}
			else
			{
				// This appends everything after the last closing brace. When the template holds no
				// tokens, the lower bound is still 0, so the whole template is copied and the
				// result equals the stored text.
				result.Append(message.Substring(surroundingTextLower));
				return result.ToString();
			}
		}

		/// <summary>
		/// The caption is the application's product name, read by Application.ProductName from the
		/// entry assembly's attributes.
		/// </summary>
		public static void Dialogue(string message, MsgSeverity msgSeverity, IWin32Window owner)
		{
			Dialogue(Application.ProductName, message, msgSeverity, owner);
		}

		/// <summary>
		/// Overloaded version of the above in which the caption's default value is the calling application's name
		/// </summary>
		public static void Dialogue(string caption, string message, MsgSeverity msgSeverity, IWin32Window owner)
		{
			// A null caption is replaced here as well, so the key-based overloads can pass a
			// caption through without checking it themselves.
			if (caption == null)
			{
				caption = Application.ProductName;
			}
			// if the message is too long then use a scrollable 
			if (message.Length > SCROLLABLE_DIALOGUE_THRESHOLD)
			{
				// The owner must be a Form, or null, for long messages. Any other IWin32Window
				// makes this cast throw InvalidCastException. A null message fails one step
				// earlier, on the Length check.
				Form f = (Form)owner;
				// Long messages return at this point, so they are not written to the trace log and
				// their severity is never checked against the switch below.
				ScrollableDialogue(caption, message, msgSeverity, f);
				return;
			}

			MessageBoxIcon messageBoxIcon;
			// Each severity selects both the message box icon and the trace level at which the
			// text is logged. Error is written only when the switch's error level is on, Warning
			// only at warning level, and Info only at info level.
			switch(msgSeverity)
			{
				case Language.MsgSeverity.Error:
					messageBoxIcon = MessageBoxIcon.Error;
					if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("Language.Dialogue Error Message: {0}", message);
					break;
				case Language.MsgSeverity.Warning:
					messageBoxIcon = MessageBoxIcon.Exclamation;
					if (TraceLogEx.traceSwitch.TraceWarning) TraceLogEx.Write("Language.Dialogue Warning Message: {0}", message);
					break;
				case Language.MsgSeverity.Info:
					messageBoxIcon = MessageBoxIcon.Information;
					if (TraceLogEx.traceSwitch.TraceInfo) TraceLogEx.Write("Language.Dialogue Information Message: {0}", message);
					break;
				default:
					// This throws before any box is shown, for a severity outside the three
					// defined values.
					throw new InvalidOperationException(
						string.Format("Language.Dialogue: Unable to determine message severity for msg '{0}' requested severity '{1}'",
                        message, msgSeverity));
			}
			// Without an owner, the box is not tied to any window. With an owner, MessageBox.Show
			// makes it modal to that window. In both cases the call blocks until the user presses
			// OK.
			if (owner == null)
			{
				MessageBox.Show(message, caption, MessageBoxButtons.OK, messageBoxIcon);
			}
			else
			{
				MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, messageBoxIcon);
			}
		}

		/// <summary>
		/// The key is logged at verbose level, and then the four-argument overload is called with a
		/// null replacements array. The text is therefore shown exactly as stored, with any {n}
		/// tokens left in place.
		/// </summary>
		public static void Dialogue(STRING_KEYS msgKey, MsgSeverity msgSeverity, IWin32Window owner)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Language.Dialogue msgKey: {0}", msgKey);
			// The null here binds to the string[] parameter of the key-and-replacements overload,
			// which logs the key at verbose level again before fetching the text.
			Dialogue(msgKey, null, msgSeverity, owner);
		}

		/// <summary>
		/// Any key works here, even one with no resource entry: the user then sees the "Missing
		/// Translation:" marker instead of a message. The caption is always the product name,
		/// because the string overload without a caption is called.
		/// </summary>
		public static void Dialogue(STRING_KEYS msgKey, string[] replacements, MsgSeverity msgSeverity, IWin32Window owner)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Language.Dialogue msgKey: {0}", msgKey);
			// Substitution happens before the length check in Dialogue, so whether the message box
			// or the scrollable form is used depends on the filled-in text, not on the template
			// length.
			string enquote = GetNLSText(msgKey, replacements);
			Dialogue(enquote, msgSeverity, owner);
		}

		/// <summary>
		/// Lets the caller choose the caption while keeping the key lookup and substitution. A null
		/// caption still ends up as the product name in the string-based Dialogue.
		/// </summary>
		public static void Dialogue(string caption, STRING_KEYS msgKey, string[] replacements, MsgSeverity msgSeverity, IWin32Window owner)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Language.Dialogue msgKey: {0}", msgKey);
			string enquote = GetNLSText(msgKey, replacements);
			Dialogue(caption, enquote, msgSeverity, owner);
		}

		/// <summary>
		/// Shows a modal form for displaying long messages
		/// </summary>
		public static void ScrollableDialogue(string caption, string message, MsgSeverity msgSeverity, Form owner)
		{
			// As in Dialogue, a null caption becomes the product name. This overload always uses
			// the scrollable form, whatever the message length, and writes nothing to the trace
			// log itself.
			if (caption == null)
			{
                caption = Application.ProductName;
			}
			// The severity is passed only to the ScrollableDialogue form; this method does not map
			// it to an icon itself.
			ScrollableDialogue dialogue = new ScrollableDialogue(msgSeverity, message);
			dialogue.Text = caption;
            // A null owner leaves the form without an owner window.
            dialogue.Owner = owner;
			// ShowDialog makes the form modal and blocks the caller until the user closes it.
			dialogue.ShowDialog();
		}

		/// <summary>
		/// This gives the same result as the four-argument overload called with
		/// Application.ProductName as the caption.
		/// </summary>
		public static void ScrollableDialogue(string message, MsgSeverity msgSeverity, Form owner)
		{
			ScrollableDialogue(Application.ProductName, message, msgSeverity, owner);
		}

		/// <summary>
		/// The single-argument GetNLSText is used here, so the text is shown without substitution,
		/// with any {n} tokens left as they appear in the resource.
		/// </summary>
		public static void ScrollableDialogue(STRING_KEYS msgKey, MsgSeverity msgSeverity, Form owner)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Language.ScrollableDialogue msgKey: {0}", msgKey);
			// A missing resource entry results in the marker text being shown in the scrollable
			// form rather than an exception.
			string enquote = GetNLSText(msgKey);
			ScrollableDialogue(enquote, msgSeverity, owner);
		}

		/// <summary>
		/// This is the scrollable counterpart of the key-and-replacements Dialogue. It has the same
		/// substitution rules and always uses the product name as the caption.
		/// </summary>
		public static void ScrollableDialogue(STRING_KEYS msgKey, string[] replacements, MsgSeverity msgSeverity, Form owner)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Language.ScrollableDialogue msgKey: {0}", msgKey);
			// A malformed token in the template throws from GetNLSText before any form is created,
			// so no window appears in that case.
			string enquote = GetNLSText(msgKey, replacements);
			ScrollableDialogue(enquote, msgSeverity, owner);
		}
        #endregion
    }
}
