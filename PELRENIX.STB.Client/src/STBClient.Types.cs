/*
 * Declares the nested types for the abstract form STBClient: a string delegate, the numbered
 * column enum for the flight data table, FlightView, small holder classes, and status and reason
 * enums. FlightView links a DataView to a DataGridView and carries two sort settings, a list
 * context and two selection flags. Apart from constructors, read-only properties and ToString,
 * none of these types holds any logic. Every enum here except GROUP, RESERVED_KEY_EVENTS and Views
 * uses default numbering from zero.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : Form
    {
        /// <summary>
        /// Describes any method that takes one string and returns nothing.
        /// </summary>
        public delegate void StringEventHandler(string s);

        // The table columns are addressed by number rather than by name.
        public enum AI_DATA_TABLE_COLUMNS
        {
            /// <summary>
            /// No member has an explicit value, so each value is its position, starting at 0 here.
            /// Inserting or reordering members shifts every value after that point.
            /// </summary>
            SCHEDULED_DEPARTURE_LOCAL_TIME,
            SCHEDULED_ARRIVAL_LOCAL_TIME,
            ATC_AIRLINE_NAME,
            PUBLIC_AIRLINE_NAME,
            AIRLINE_LOGO,
            TB_FLIGHT_NUMBER,
            DEPARTURE_AIRPORT_DESCRIPTION,
            ARRIVAL_AIRPORT_DESCRIPTION,
            DEPARTURE_STATE_DESCRIPTION,
            ARRIVAL_STATE_DESCRIPTION,
            DEPARTURE_PARKING,
            ARRIVAL_PARKING,
            DEPARTURE_RUNWAY,
            ARRIVAL_RUNWAY,
            AIRCRAFT_TYPE,
            ATC_ID,
            FS_OBJECT_ID,
            ARRIVAL_AIRPORT_ICAO,
            DEPARTURE_AIRPORT_ICAO,
            SCHEDULED_ARRIVAL_ABSOLUTE_TIME,
            SCHEDULED_DEPARTURE_ABSOLUTE_TIME,
            DEPARTURE_DAY_OF_THE_WEEK,
            ARRIVAL_DAY_OF_THE_WEEK,
            NLS_FS_STATE,
            NLS_FLIGHT_TYPE,
            AIRCRAFT_TITLE,
            ARRIVAL_DISTANCE,
            DEPARTURE_DISTANCE,
            SPEED,
            ALTITUDE,
            HEADING,
            DEPARTED_FROM_VIEW,
            IS_A_DUPLICATE,
            INTERNAL_FLIGHT_DETAILS,
            COM1_FREQUENCY,
            FLIGHT_TYPE,
            UT2_DB_ID,
            UT2_ORPHAN,
            /// <summary>
            /// USER_AI_DISTANCE is 38, the last member before the marker.
            /// </summary>
            USER_AI_DISTANCE,
            /// <summary>
            /// SPECIAL_VALUES_START_HERE is 39, so the EVERYTHING_ members after it run from 40 to
            /// 47 and NO_VALUE is 48.
            /// </summary>
            SPECIAL_VALUES_START_HERE,
            EVERYTHING_SCHEDULED_ARRIVAL_LOCAL_TIME,
            EVERYTHING_SCHEDULED_DEPARTURE_LOCAL_TIME,
            EVERYTHING_ARRIVAL_STATE_DESCRIPTION,
            EVERYTHING_DEPARTURE_STATE_DESCRIPTION,
            EVERYTHING_ARRIVAL_RUNWAY,
            EVERYTHING_DEPARTURE_RUNWAY,
            EVERYTHING_ARRIVAL_PARKING,
            EVERYTHING_DEPARTURE_PARKING,
            NO_VALUE
        }

        public class FlightView
        {
            /// <summary>
            /// The visible and hidden sort pairs are separate fields. The constructor starts both
            /// on the same column in ascending order, and nothing here keeps them in step
            /// afterwards.
            /// </summary>
            public AI_DATA_TABLE_COLUMNS sortColumn;
            public SortOrder sortOrder;
            public AI_DATA_TABLE_COLUMNS hiddenSortColumn;
            public SortOrder hiddenSortOrder;
            /// <summary>
            /// The view is created empty with no table attached. The list property exposes it
            /// read-only, so callers can configure it but cannot replace it.
            /// </summary>
            private DataView _list;
            private DataGridView _grid;
            public VIEW_CONTEXT listType;        // Arrivals, Departures, All.
            public bool deSelectFlight = false; // Used to track if we should do a deselect when a list is being changed.
            public bool didUserSelectRow = false;
            private string _description;

            /// <summary>
            /// Starts listType at VIEW_CONTEXT.NO_VALUE until a caller assigns a list type.
            /// </summary>
            public FlightView(String description, DataGridView grid, AI_DATA_TABLE_COLUMNS column)
            {
                sortColumn = column;
                sortOrder = SortOrder.Ascending;
                hiddenSortColumn = column;
                hiddenSortOrder = SortOrder.Ascending;
                listType = VIEW_CONTEXT.NO_VALUE;
                _list = new DataView();
                _grid = grid;
                _description = description;
            }

            public DataView list
            {
                get { return _list; }
            }
            public DataGridView grid
            {
                get { return _grid; }
            }

            public string description
            {
                get { return _description; }
            }

            /// <summary>
            /// Prints the description and both sort pairs only; listType and the two flags are left
            /// out.
            /// </summary>
            public override string ToString()
            {
                return String.Format("FlightView Description:{0}, sortColumn:{1}, sortDir:{2}, hiddenSortColumn:{3}, hiddenSortOrder:{4}",
                                    _description, sortColumn, sortOrder, hiddenSortColumn, hiddenSortOrder);
            }
        }

        /// <summary>
        /// Pairs a column with a sort order. The order starts Ascending and stays a public,
        /// writable field.
        /// </summary>
        private class SORT
        {
            public AI_DATA_TABLE_COLUMNS column;
            public SortOrder order;
            public SORT(AI_DATA_TABLE_COLUMNS column)
            {
                this.column = column;
                this.order = SortOrder.Ascending;
            }

            public override string ToString()
            {
                return string.Format("Sort Column:{0}, Order:{1}", column, order);
            }
        }

        /// <summary>
        /// Holds two strings, set only in the constructor and read through getter methods. Neither
        /// value is checked, so null is stored as given.
        /// </summary>
        private class AirportBean
        {
            private string airportIcao;
            private string otherData;

            public AirportBean(string airportIcao, string otherData)
            {
                this.airportIcao = airportIcao;
                this.otherData = otherData;
            }

            public string getAirportIcao()
            {
                return this.airportIcao;
            }

            public string getOtherData()
            {
                return this.otherData;
            }
        }

        /// <summary>
        /// Both counters start at zero and are unsigned.
        /// </summary>
        private class AirportCount
        {
            public uint arrivals = 0;
            public uint departures = 0;
            
            public override string ToString()
            {
                return string.Format("Arrivals:{0}, Departures:{1}", arrivals, departures);
            }
        }

        /// <summary>
        /// Available is 0, so an unset field of this type reads as Available.
        /// </summary>
        private enum ViewAiCmdStatus
        {
            Available,
            UserAircraft,
            NotInSimulator
        }

        protected enum OBJECT_DELETE_REQUESTOR
        {
            FLIGHT_SIMULATOR,
            STB_CLIENT
        }

        /// <summary>
        /// DEFAULT is set to 1, so the later members follow as KEY_FORWARDING 2, STB_SERVER 3 and
        /// STB_DS 4.
        /// </summary>
        protected enum GROUP
        {
            DEFAULT = 1,
            KEY_FORWARDING,
            STB_SERVER,
            STB_DS
        }

        private enum LOGO_CACHE_COLUMNS
        {
            NAME,
            LOGO
        }
        
        /// <summary>
        /// Available is 0 here too, so default(DeleteAiCmdStatus) is Available.
        /// </summary>
        private enum DeleteAiCmdStatus
        {
            Available,
            UserAircraft,
            SimPausedNoPlugin,
            FlightMissing
        }
        
        private enum WARP_TO_PARKING_REASON
        {
            AIRSPACE_VIOLATION,
            AIRSPACE_VIOLATION_USER,
            TOO_MANY_GO_AROUNDS,
            TAXI_IN_DEADLOCK,
            USER_REQUESTED,
            STOPPED_RESPONDING,
        }

        /// <summary>
        /// Every member has a fixed value from 100 to 107, so reordering these members does not
        /// change their numbers.
        /// </summary>
        protected enum RESERVED_KEY_EVENTS
        {
            PREVIOUS = 100,
            NEXT = 101,
            ARRIVALS = 102,
            DEPARTURES = 103,
            P3DCAM_ZOOM_IN = 104,
            P3DCAM_ZOOM_OUT = 105,
            P3DCAM_TOGGLE_SIDE = 106,
            NOT_USED = 107,
        }

        private enum RETURN_TO_BASE
        {
            NOT_ACTIVE,
            FROM_CHASE_AI,
            FROM_FOLLOW_AI,
            FROM_SHADOW_AI
        }

        private enum VIEWS
        {
            UPPER,
            LOWER
        }

        /// <summary>
        /// As in the other command status enums, Available is first and therefore 0.
        /// </summary>
        private enum ApproachNowCmdStatus
        {
            Available,
            SimulatorNotFlying,
            UserAircraft,
            AlreadyInSim
        }

        /// <summary>
        /// The six reasons after Available are numbered 1 to 6 in the order shown.
        /// </summary>
        private enum ArriveNowCmdStatus
        {
            Available,
            UserAircraft,
            NotDeparted,
            NotInSimulator,
            NotBglTraffic,
            NotArriving,
            TooFar
        }

        private enum DepartNowCmdStatus
        {
            Available,
            SimulatorNotFlying,
            UserAircraft,
            FlightActive,
            NoArrivalAirport,
            TooFarAway,
            FlightNotFound
        }

        /// <summary>
        /// Which flights a list shows; NO_VALUE means the view has not been assigned yet.
        /// </summary>
        /// <summary>
        /// Grid layout saved in the GridConfig setting: one bit per view.
        /// </summary>
        private enum Views
        {
            /// <summary>
            /// Each value is a distinct power of two, so layouts combine with bitwise OR. For
            /// example, ARRIVALS | SPLIT_AD is 1 + 4 = 5. Without a Flags attribute, ToString of 5
            /// prints "5".
            /// </summary>
            ARRIVALS = 1,
            DEPARTURES = 2,
            SPLIT_AD = 4,
            SPLIT_DA = 8,
            ALL = 16
        }

        public enum VIEW_CONTEXT
        {
            ARRIVALS,
            DEPARTURES,
            ALL,
            /// <summary>
            /// NO_VALUE is 3, the value the FlightView constructor stores in listType.
            /// </summary>
            NO_VALUE
        }
    }
}
