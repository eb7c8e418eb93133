/*
 * Translates between the HotKeyableCommands enum and the display names used for hot-key commands.
 * Most names are fixed constants. Seven come from Language.GetNLSText and are cached in static
 * fields on first use until Reset clears them. toString and toEnum are inverse switches over the
 * same pairs and throw on anything they do not know. getCommands builds the list of selectable
 * names by passing enum values through toString.
 */
using System;
using System.Collections.Generic;

namespace PELRENIX.STB.Messages
{
    public static class UiCommandNames
    {
        #region NLS Only command identifiers

        /// <summary>
        /// Maps to HotKeyableCommands.None in both directions, so "no hot key" round-trips like any
        /// other command.
        /// </summary>
        public const string NO_VALUE = "None";
        public const string VIEW_AI_EX_FORWARD_NLS = "AI Forward View";
        public const string VIEW_AI_EX_REAR_NLS = "AI Rear View";
        public const string VIEW_AI_EX_TOP_DOWN_NLS = "AI Top Down View";
        public const string VIEW_AI_EX_NOSE_NLS = "AI Nose View";
        public const string VIEW_AI_EX_TAIL_NLS = "AI Tail View";
        public const string VIEW_AI_EX_LEFT_WINDOW_NLS = "AI Left Window";
        public const string VIEW_AI_EX_RIGHT_WINDOW_NLS = "AI Right Window";
        public const string VIEW_AI_EX_LEFT_BODY_NLS = "AI Left Body View";
        public const string VIEW_AI_EX_RIGHT_BODY_NLS = "AI Right Body View";

        // Observer ...
        public const string OBS_AIRPORT_CENTER_NLS = "Observer View from Airport Centre";
        public const string OBS_RUNWAY_NLS = "Observer View from Runway";
        public const string OBS_PARKING_NLS = "Observer View from Parking";
        public const string OBS_FLYBY_NLS = "Observer Flyby View";
        public const string OBS_ZOOM_IN_NLS = "Observer Zoom In";
        public const string OBS_ZOOM_OUT_NLS = "Observer Zoom Out";
        public const string OBS_SWITCH_VIEW_POINT_SIDES = "Observer Switch Sides";
        public const string APPROACH_NOW_NLS = "Approach Now";
        #endregion

        #region Order for the list MUST MATCH HotKeyableCommandsEnum

        /// <summary>
        /// None is 0 and each later member takes the next integer by position, so
        /// VIEW_AI_EX_FORWARD is 1 and DELETE_AI is 24. Inserting or reordering members changes the
        /// number of every member after the change.
        /// </summary>
        public enum HotKeyableCommands
        {
            None = 0,

            VIEW_AI_EX_FORWARD,
            VIEW_AI_EX_REAR,
            VIEW_AI_EX_TOP_DOWN,
            VIEW_AI_EX_NOSE,
            VIEW_AI_EX_TAIL,
            VIEW_AI_EX_LEFT_WINDOW,
            VIEW_AI_EX_RIGHT_WINDOW,
            VIEW_AI_EX_LEFT_BODY,
            VIEW_AI_EX_RIGHT_BODY,

            OBS_AIRPORT,
            OBS_RUNWAY,
            OBS_PARKING,
            OBS_FLYBY,
            OBS_ZOOM_IN,
            OBS_ZOOM_OUT,
            OBS_SWITCH_SIDES,

            /// <summary>
            /// TOGGLE_SLEW, VIEW_FLIGHT_DATA and LISTEN_AI are left out of getCommands, though
            /// toString and toEnum still handle them.
            /// </summary>
            TOGGLE_SLEW,
            APPROACH_NOW,

            VIEW_AI,
            VIEW_FLIGHT_DATA,
            LISTEN_AI,
            ARRIVE_NOW,
            DEPART_NOW,
            DELETE_AI,
        }

        #endregion

        #region Methods

        /// <summary>
        /// Enum.GetValues returns members sorted by value, so the list follows the enum's order and
        /// starts with "None". The 25 members minus the three skipped give 22 names.
        /// </summary>
        public static List<string> getCommands()
        {
            List<string> commands = new List<string>();
            foreach (HotKeyableCommands cmd in Enum.GetValues(typeof(HotKeyableCommands)))
            {
                // Calling toString here also triggers the first language lookups for VIEW_AI,
                // ARRIVE_NOW, DEPART_NOW and DELETE_AI.
                if (cmd != HotKeyableCommands.LISTEN_AI &&
                    cmd != HotKeyableCommands.TOGGLE_SLEW &&
                    cmd != HotKeyableCommands.VIEW_FLIGHT_DATA)
                    commands.Add(toString(cmd));
            }
            return commands;
        }
        //========================================================

        public static HotKeyableCommands toEnum(string nlsName)
        {
            // Fixed constants are matched first, and the order of the cases does not matter
            // because every constant string is distinct.
            switch (nlsName)
            {
                case VIEW_AI_EX_FORWARD_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_FORWARD;

                case VIEW_AI_EX_TAIL_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_TAIL;

                case VIEW_AI_EX_REAR_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_REAR;

                case VIEW_AI_EX_RIGHT_WINDOW_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_RIGHT_WINDOW;

                case VIEW_AI_EX_TOP_DOWN_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_TOP_DOWN;

                case VIEW_AI_EX_LEFT_WINDOW_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_LEFT_WINDOW;

                case VIEW_AI_EX_RIGHT_BODY_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_RIGHT_BODY;

                case VIEW_AI_EX_NOSE_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_NOSE;

                case VIEW_AI_EX_LEFT_BODY_NLS:
                    return HotKeyableCommands.VIEW_AI_EX_LEFT_BODY;

                case OBS_FLYBY_NLS:
                    return HotKeyableCommands.OBS_FLYBY;

                case OBS_AIRPORT_CENTER_NLS:
                    return HotKeyableCommands.OBS_AIRPORT;

                case OBS_RUNWAY_NLS:
                    return HotKeyableCommands.OBS_RUNWAY;

                case OBS_PARKING_NLS:
                    return HotKeyableCommands.OBS_PARKING;

                case OBS_ZOOM_IN_NLS:
                    return HotKeyableCommands.OBS_ZOOM_IN;

                case OBS_ZOOM_OUT_NLS:
                    return HotKeyableCommands.OBS_ZOOM_OUT;

                case OBS_SWITCH_VIEW_POINT_SIDES:
                    return HotKeyableCommands.OBS_SWITCH_SIDES;

                case NO_VALUE:
                    return HotKeyableCommands.None;

                case APPROACH_NOW_NLS:
                    return HotKeyableCommands.APPROACH_NOW;
                // Strings that match no constant fall through to the language-derived names below.
                // If a translated name equals a constant, the constant's command wins. If two
                // translated names are equal, the earlier test wins, so DELETE_AI would shadow
                // DEPART_NOW.
                default:
                    break;
            }

            // Test STB resources
            if (nlsName == GetDeleteAiCmdName())  return HotKeyableCommands.DELETE_AI;
            if (nlsName == GetDepartNowCmdName()) return HotKeyableCommands.DEPART_NOW;
            if (nlsName == GetListenAiCmdName())  return HotKeyableCommands.LISTEN_AI;
            if (nlsName == GetToggleSlewCmdName()) return HotKeyableCommands.TOGGLE_SLEW;
            if (nlsName == GetViewAiCmdName())    return HotKeyableCommands.VIEW_AI;
            if (nlsName == GetViewFlightDataCmdName()) return HotKeyableCommands.VIEW_FLIGHT_DATA;
            if (nlsName == GetWarpArrivalCmdName()) return HotKeyableCommands.ARRIVE_NOW;

            // Any name produced by toString maps back to its member, as long as the translated
            // names differ from each other and from the constants. Anything else throws here,
            // including a stored name that no longer matches the currently cached translated text.
            throw new InvalidOperationException("HotKeyableCommands.toEnum: Unrecongnised NLS Value: " + nlsName);
        }
        //========================================================

        public static string toString(HotKeyableCommands enumValue)
        {
            // Each declared member returns a string: fixed ones come from constants and the rest
            // go through the cached language getters.
            switch (enumValue)
            {

                case HotKeyableCommands.VIEW_AI_EX_FORWARD:
                    return VIEW_AI_EX_FORWARD_NLS;

                case HotKeyableCommands.VIEW_AI_EX_LEFT_BODY:
                    return VIEW_AI_EX_LEFT_BODY_NLS;

                case HotKeyableCommands.VIEW_AI_EX_LEFT_WINDOW:
                    return VIEW_AI_EX_LEFT_WINDOW_NLS;

                case HotKeyableCommands.VIEW_AI_EX_NOSE:
                    return VIEW_AI_EX_NOSE_NLS;

                case HotKeyableCommands.VIEW_AI_EX_REAR:
                    return VIEW_AI_EX_REAR_NLS;

                case HotKeyableCommands.VIEW_AI_EX_RIGHT_BODY:
                    return VIEW_AI_EX_RIGHT_BODY_NLS;

                case HotKeyableCommands.VIEW_AI_EX_RIGHT_WINDOW:
                    return VIEW_AI_EX_RIGHT_WINDOW_NLS;

                case HotKeyableCommands.VIEW_AI_EX_TAIL:
                    return VIEW_AI_EX_TAIL_NLS;

                case HotKeyableCommands.VIEW_AI_EX_TOP_DOWN:
                    return VIEW_AI_EX_TOP_DOWN_NLS;

                case HotKeyableCommands.OBS_AIRPORT:
                    return OBS_AIRPORT_CENTER_NLS;

                case HotKeyableCommands.OBS_FLYBY:
                    return OBS_FLYBY_NLS;

                case HotKeyableCommands.OBS_PARKING:
                    return OBS_PARKING_NLS;

                case HotKeyableCommands.OBS_RUNWAY:
                    return OBS_RUNWAY_NLS;

                case HotKeyableCommands.OBS_ZOOM_IN:
                    return OBS_ZOOM_IN_NLS;

                case HotKeyableCommands.OBS_ZOOM_OUT:
                    return OBS_ZOOM_OUT_NLS;

                case HotKeyableCommands.OBS_SWITCH_SIDES:
                    return OBS_SWITCH_VIEW_POINT_SIDES;

                //======= STB Resources ===================

                case HotKeyableCommands.TOGGLE_SLEW:
                    return GetToggleSlewCmdName();

                // APPROACH_NOW sits among the looked-up names but returns a fixed constant,
                // matching its case in toEnum.
                case HotKeyableCommands.APPROACH_NOW:
                    return APPROACH_NOW_NLS;

                case HotKeyableCommands.ARRIVE_NOW:
                    return GetWarpArrivalCmdName();

                case HotKeyableCommands.DELETE_AI:
                    return GetDeleteAiCmdName();

                case HotKeyableCommands.DEPART_NOW:
                    return GetDepartNowCmdName();

                case HotKeyableCommands.LISTEN_AI:
                    return GetListenAiCmdName();

                case HotKeyableCommands.VIEW_AI:
                    return GetViewAiCmdName();

                case HotKeyableCommands.VIEW_FLIGHT_DATA:
                    return GetViewFlightDataCmdName();

                case HotKeyableCommands.None:
                    return NO_VALUE;

                default:
                    // Reached only for an integer outside the declared members, such as
                    // (HotKeyableCommands)99, since every member has a case.
                    throw new InvalidOperationException(
                         "HotKeyableCommands.toString: Unrecognised enum value: " + enumValue.ToString());
            }
        }
        //========================================================

        static string _viewAiCmdName = null;

        /// <summary>
        /// 'View aircraft command name'
        /// </summary>
        public static string GetViewAiCmdName()
        {
            // Null means not yet loaded, so the text is fetched once and reused until Reset. If
            // GetNLSText returned null, nothing would be cached and the lookup would repeat on
            // every call.
            if (_viewAiCmdName == null)
            {
                _viewAiCmdName = Language.GetNLSText(Language.STRING_KEYS.VIEW_AIRCRAFT_COMMAND);
            }
            return _viewAiCmdName;
        }
        //========================================================

        static string _viewFlightDataCmdName = null;

        /// <summary>
        /// 'View aircraft data command name'
        /// </summary>
        public static string GetViewFlightDataCmdName()
        {
            // Uses the same caching as GetViewAiCmdName; this name is left out of getCommands but
            // is still resolved by toEnum.
            if (_viewFlightDataCmdName == null)
            {
                _viewFlightDataCmdName = Language.GetNLSText(Language.STRING_KEYS.VIEW_AIRCRAFT_DATA_COMMAND);
            }
            return _viewFlightDataCmdName;
        }
        //========================================================

        static string _listenAiCmdName = null;

        /// <summary>
        /// 'Listen to pilot command name'
        /// </summary>
        public static string GetListenAiCmdName()
        {
            // Cached like the other names; LISTEN_AI is one of the three commands getCommands
            // leaves out.
            if (_listenAiCmdName == null)
            {
                _listenAiCmdName = Language.GetNLSText(Language.STRING_KEYS.LISTEN_AI);
            }
            return _listenAiCmdName;
        }
        //========================================================

        static string _warpArrivalCmdName = null;

        /// <summary>
        /// 'Arrive now' command name.
        /// </summary>
        public static string GetWarpArrivalCmdName()
        {
            // Cached on first use; this is the ARRIVE_NOW command's text, read under the
            // MOVE_TO_ARRIVAL_STAND key.
            if (_warpArrivalCmdName == null)
            {
                _warpArrivalCmdName = Language.GetNLSText(Language.STRING_KEYS.MOVE_TO_ARRIVAL_STAND);
            }
            return _warpArrivalCmdName;
        }
        //========================================================

        static string _departNowCmdName = null;

        /// <summary>
        /// 'Depart now' command name.
        /// </summary>
        public static string GetDepartNowCmdName()
        {
            // Cached on first use. It is tested in toEnum after GetDeleteAiCmdName, so it matches
            // only when the name is not the delete text.
            if (_departNowCmdName == null)
            {
                _departNowCmdName = Language.GetNLSText(Language.STRING_KEYS.ORDER_DEPARTURE_CONTEXT_MENU);
            }
            return _departNowCmdName;
        }
        //========================================================

        static string _toggleSlewCmdName = null;

        /// <summary>
        /// 'Toggle slew on' command name.
        /// </summary>
        public static string GetToggleSlewCmdName()
        {
            // Cached on first use; TOGGLE_SLEW can be converted both ways but is not offered by
            // getCommands.
            if (_toggleSlewCmdName == null)
            {
                _toggleSlewCmdName = Language.GetNLSText(Language.STRING_KEYS.TOGGLE_SLEW_ON_CONTEXT_MENU);
            }
            return _toggleSlewCmdName;
        }
        //========================================================

        static string _deleteAiCmdName = null;

        /// <summary>
        /// 'Delete aircraft command name'
        /// </summary>
        public static string GetDeleteAiCmdName()
        {
            // Cached on first use, and tested first among the translated names in toEnum.
            if (_deleteAiCmdName == null)
            {
                _deleteAiCmdName = Language.GetNLSText(Language.STRING_KEYS.DELETE_AIRCRAFT_CONTEXT_MENU);
            }
            return _deleteAiCmdName;
        }
        //========================================================

        public static void Reset()
        {
            // Clearing all seven caches makes the next getter call fetch its text from Language
            // again, so toString and toEnum then use the current texts. Names obtained before
            // Reset keep their old text and may no longer be accepted by toEnum.
            _departNowCmdName = null;
            _listenAiCmdName = null;
            _toggleSlewCmdName = null;
            _viewAiCmdName = null;
            _viewFlightDataCmdName = null;
            _warpArrivalCmdName = null;
            _deleteAiCmdName = null;
        }

        #endregion
    }
}
