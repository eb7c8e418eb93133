/*
 * Nested enumerations for the settings form: column names for the airline, callsign override,
 * key/value and state tables, the follow-up actions after a change, and the text tables by kind.
 */
namespace PELRENIX.STB.Client
{
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        public enum AIRLINE_DATABASE_COLUMNS
        {
            CALLSIGN, AIRLINE_NAME, IATA, ICAO, FLIGHT_CATEGORY
        };

        private enum CALLSIGN_OVERRIDES_COLUMNS
        {
            AIRCRAFT_TITLE, CALLSIGN
        };

        private enum GENERIC_TEXT_COLUMNS
        {
            KEY, VALUE
        };

        public enum STATES_COLUMNS
        {
            FLIGHT_TYPE, NORMALISED_FS_STATE, TEXT
        };

        public enum TB_ACTION_REQUIRED
        {
            /// <summary>
            /// NO_ACTION is the first member, so it is zero and the default value.
            /// </summary>
            NO_ACTION,
            RECONNECT_OPTIONAL,
            RECONNECT_MANDATORY,
            RESTART_TB
        };

        public enum TEXT_TABLES
        {
            /// <summary>
            /// NO_VALUE is zero, so an unset TEXT_TABLES field holds it.
            /// </summary>
            NO_VALUE,
            AIRLINES,
            AIRPORTS,
            AIRCRAFT,
            HEADINGS,
            ARRIVALS,
            DEPARTURES,
            CALLSIGN_OVERRIDES
        };
    }
}
