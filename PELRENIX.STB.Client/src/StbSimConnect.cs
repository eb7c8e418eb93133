using System;
using System.Runtime.InteropServices;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// The ids and small data blocks the board and its simulator wrapper exchange through
    /// SimConnect: request ids (each names the reply case that reads it), data definition ids,
    /// client events, and the connection and run states of the simulator link.
    /// </summary>
    public class StbSimConnect
    {
        /// <summary>
        /// Client event id under which the STB simulator plugin reports the object id of an AI
        /// aircraft it created itself. Kept apart from the system event ids (20000 and up) the
        /// wrapper subscribes to.
        /// </summary>
        public const uint SC_AIRCRAFT_CREATED = 20025;

        /// <summary>
        /// Data request ids. Simulator object ids (1 to 2999999999) are also used as request ids
        /// for per-aircraft updates, predicted flights use 3000000000 to 3999999999 and AI created
        /// by STB 4000000000 to 4000999999, so these ids start above all of them.
        /// </summary>
        public enum DATA_REQUESTS : uint
        {
            REQUEST_NONE = 4001000000,
            PERIODIC_SIGNAL,
            PERIODIC_SIGNAL_4Hz,
            NEW_FLIGHT_CREATED,
            FS_DATE_TIME_FLAGS,
            CRASH_DETECTION_ENABLED,
            PERIODIC_CHASE_USER_DATA,
            PERIODIC_CHASE_SECONDARY_DATA,
            PERIODIC_FOLLOW_USER_DATA,
            PERIODIC_FOLLOW_SECONDARY_DATA,
            SLEW_ON_OFF_CHASE,
            FS_REMOVE_AI_OBJECT,
            ALL_AI_GATE_DATA,
            ALL_AI_GATE_DATA_ON_LIST_CALLBACK,
            SQUAKE_CHANGED,
            LISTEN_AI_NOW,
            COM_FREQ_485,
            USER_DESCRIPTION_UPDATE,
            USER_SCHEDULE_UPDATE,
            ARRIVAL_RUNWAY,
            DEPARTURE_RUNWAY,
            ARRIVAL_GATE,
            DEPARTURE_GATE,
            BGL_FLIGHT_STRING,
            ON_OFF_SLEW_CENTER,
            ALL_AI_AIRCRAFT_PLAN_FOR_SAVE,
            USER_STATIC_PARAMETERS,
            USER_STATIC_PARAMETERS_FOR_SAVE,
            USER_DYNAMIC_VECTOR_DATA,
            USER_DYNAMIC_VECTOR_DATA_NOT_FOR_SAVE,
            FS_EXEC_TIMEZONE_CHANGE,
            FLIGHT_SIM_FOR_SAVE,
            USER_DYNAMIC_VECTOR_DATA_SIM_START,
            FS_ARRIVAL_FINAL_PARKING,
            FLYBY_MOVE_OBSERVER,
            FLYBY_OBSERVER_SWITCH_SIDES,
            FLYBY_ACTIVATE_OBSERVER,
            FLYBY_OBSERVE_USER,
            GET_USER_FS_OBJECT_ID,
            ALL_AI_AIRCRAFT_DATA,
            VIEW_AI_AIRCRAFT_LIST,
            USER_RADIO_FREQUENCY,
            BEACON_RADIO_SELECTED,
            USER_CHAT_MESSAGE,
            USER_ATC_DATA,
            SIMULATOR_STATE,
            REQUEST_SIMULATOR_TRAFFIC_SETTINGS,
            KILL_AI,
            LOAD_FLIGHT_PLAN,
            VIEW_AI_EX_AI_FRWD,
            VIEW_AI_EX_AI_REAR,
            VIEW_AI_EX_AI_TOP,
            VIEW_AI_EX_AI_NOSE,
            VIEW_AI_EX_AI_TAIL,
            VIEW_AI_EX_AI_LEFT_WIN,
            VIEW_AI_EX_AI_RIGHT_WIN,
            VIEW_AI_EX_AI_LEFT_BODY,
            VIEW_AI_EX_AI_RIGHT_BODY,
            VIEW_AI_EX_OBSERVER_AIRPORT,
            VIEW_AI_EX_OBSERVER_ONRUNWAY,
            VIEW_AI_EX_OBSERVER_ONPARKING,
            VIEW_AI_EX_OBSERVER_FLYBY,
            VIEW_AI_EX_OBSERVER_ZOOM_IN,
            VIEW_AI_EX_OBSERVER_ZOOM_OUT
        }

        /// <summary>
        /// Data definition ids; each is registered with the struct its replies are read into.
        /// </summary>
        public enum DATA_DEFINITIONS
        {
            SIM_VARS = 1,
            TIME_ZONE_CHANGES,
            AI_EVENT_DATA_GROUP,
            AI_FIXED_DATA_GROUP,
            AI_LIST,
            USER_AI_VIEW_TITLE,
            SIMPLE_AIRCRAFT_VECTOR,
            COMPLEX_AIRCRAFT_VECTOR,
            COORDINATES_ALTITUDE,
            COORDINATES_ALTITUDE_HEADING,
            COORDINATES_HEADING,
            USER_COORDINATES,
            USER_COORDINATES_ALTITUDE_SPEED,
            FLYBY_OBSERVER_FOR_SIMOBJECT,
            CRASH_DETECTION,
            SLEW_ACTIVE,
            PARKING,
            RUNWAY,
            FLIGHT_NUMBER,
            FSAI_ATC_IDENTIFICATION,
            FSAI_ATC_IDENTIFICATION_2,
            FSAI_AI_DEPARTURE_FLAPS,
            FSAI_COM1_FREQUENCY,
            COM1_ACTIVE_FREQUENCY_STATIC,
            USER_RADIO_FREQUENCY,
            BEACON_RADIO_SELECTED,
            USER_CHAT_MESSAGE,
            USER_ATC_DATA,
            USER_AIRCRAFT_DESCRIPTION_UPDATE,
            USER_AIRCRAFT_VECTOR_UPDATE,
            USER_FS_STATE_UPDATE,
            USER_SCHEDULE_TIME
        }

        /// <summary>
        /// Client events sent to the simulator (and the STB simulator plugin). Key events use
        /// STBClient.RESERVED_KEY_EVENTS (100 and up), so these start at 1000.
        /// </summary>
        public enum SYSTEM_EVENTS
        {
            PAUSE_SET = 1000,
            PAUSE_OFF,
            SIM_STOP,
            AXIS_PAN_SET,
            AXIS_PAN_DECREASE_SET,
            RELEASE_ATC_CONTROL,
            ACTIVATE_COCKPIT_CAMERA,
            FREEZE_ALTITUDE,
            FREEZE_ATTITUDE,
            FREEZE_COORDINATES,
            SLEW_ON,
            SLEW_OFF,
            SET_COM_RADIO,
            TOGGLE_JETWAY,
            SHADOW_AI_ON,
            SHADOW_AI_OFF,
            STB_SIM_PLUGIN_DELETE_AI,
            GET_TRAFFIC_SETTINGS_FROM_PLUGIN
        }

        /// <summary>
        /// The board's link to the simulator, from disconnected through loading to flying.
        /// </summary>
        public enum FS_CONNECTION_STATE
        {
            DISCONNECTED,
            CONNECTING_TO_SIM,
            CONNECTING_TO_STBDS,
            LOADING_FLIGHTS,
            SIMULATOR_STOPPED,
            SIMULATOR_FLYING_FIRST_TIME,
            SIMULATOR_FLYING,
            APPLICATION_CLOSING
        }

        /// <summary>
        /// Outcome of opening the SimConnect link.
        /// </summary>
        public enum SIMCONNECT_CONNECT_RESULT
        {
            CONNECTED_SUCCESSFULLY,
            ALREADY_CONNECTED,
            EXCEPTION
        }

        /// <summary>
        /// The simulator's "Sim" system state: 0 while stopped, 1 while flying. NO_VALUE until the
        /// first reply.
        /// </summary>
        public enum SIMULATOR_RUN_STATE
        {
            NO_VALUE = -1,
            STOPPED = 0,
            FLYING = 1
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct INTEGER_WRAPPER
        {
            public int value;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct STRING8_WRAPPER
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string value;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct STRING32_WRAPPER
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string value;
        }

        /// <summary>
        /// Flight number and call sign of an AI aircraft, set together.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct ATC_HANDLE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string flightNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string callSign;
        }
    }
}
