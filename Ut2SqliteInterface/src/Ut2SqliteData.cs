using System;
using System.Text;

namespace Ut2SqliteInterface
{
    /// <summary>
    /// This class is a marker for data transmitted between clients 
    /// and the ut2 sqlite interface.  It has no instance members
    /// </summary>
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    public class Ut2SqliteData
    {
        public Ut2SqliteData()
        {
        }
        /// <summary>
        /// An inclusive range of flight IDs assigned to one database file.
        /// </summary>
        [Serializable]
        public class ID_MAP
        {
            private uint _start;
            private uint _end;

            public uint start { get { return _start; } }
            public uint end { get { return _end; } }

            /// <summary>
            /// The constructor does not check that start is no greater than end.
            /// </summary>
            public ID_MAP(uint start, uint end)
            {
                _start = start;
                _end = end;
            }


            public override string ToString()
            {
                return String.Format("Start:{0}, End:{1}", _start, _end);
            }
        }

        /// <summary>
        /// Tells whether a prediction was matched on the departure or on the arrival airport.
        /// </summary>
        public enum DIRECTION : byte { DEPARTURE, ARRIVAL };

        /// <summary>
        /// Used only by Ut2PrescheduleService, i.e. obsolete.
        /// Not required.  Latest testing shows excellent response time
        /// on many individual transactions even when the simulator
        /// is running.  Batching of requests is no longer required.
        /// </summary>
        [Obsolete ("Not required.  Latest testing shows excellent response time on many individual transactions even when the simulator is running.  Batching of requests is no longer required.", false)]
        public struct REQUEST
        {
            public uint requestId;

            /// <summary>
            /// Holds NULL_FLIGHT_DB_ID when there is no flight.
            /// </summary>
            public int dbFlightId;             // The flight database ID for the next flight airborne, or ground aircraft
            public int dbLinkedFlightId;

            public bool airborne;
            public string dbName;              // The last two digits of the database file number, i.e. UT2015_14.0305.db returns 14
        }

        /// <summary>
        /// Used only by Ut2PrescheduleService, i.e. obsolete.
        /// Not required.  Latest testing shows excellent response time
        /// on many individual transactions even when the simulator
        /// is running.  Batching of requests is no longer required.
        /// </summary>
        [Obsolete ("Not required.  Latest testing shows excellent response time on many individual transactions even when the simulator is running.  Batching of requests is no longer required.", false)]
        public struct RESPONSE
        {
            public uint requestId;

            /// <summary>
            /// Either flight may be null when its database row was not found.
            /// </summary>
            public Ut2DbFlightData primaryFlight;
            public Ut2DbFlightData linkedFlight;
        }

        /// <summary>
        /// A database flight ID equal to this value means no flight; the lookups return null for it
        /// and do not query the database.
        /// </summary>
        public const int NULL_FLIGHT_DB_ID = -1;
    }

    /// <summary>
    /// Class holding information about a real world scheduled flight
    /// between two airports at a specific day and time of week.
    /// </summary>
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    [Serializable]

    public class Ut2DbFlightData
    {
        /// <summary>
        /// The carrier code and the flight number are joined with no separator, for example carrier
        /// AB and number 123 give "AB123".
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ID: ");
            sb.Append(dbId);
            sb.Append(", Flt#");
            sb.Append(carrierCode);
            sb.Append(flightNumber);
            sb.Append(", Reg:");
            sb.Append(registration);
            sb.Append(", Dep:");
            sb.Append(depAirport);
            sb.Append("@");
            sb.Append(depTime);
            sb.Append(", Arr:");
            sb.Append(arrAirport);
            sb.Append("@");
            sb.Append(arrTime);
            sb.Append(", PrevID:");
            sb.Append(prevDBFlightID);
            sb.Append(", NextID:");
            sb.Append(nextDBFlightID);
            return sb.ToString();
        }

        // ***** Instance Members ****
        public string flightNumber;
        public string carrierCode;
        public string depAirport;
        public string arrAirport;
        public string registration;
        /// <summary>
        /// Departure and arrival times are compared in minutes against a weekly or a daily window.
        /// </summary>
        public int depTime;
        public int arrTime;
        public int dbId;
        public int prevDBFlightID;
        public int nextDBFlightID;
        // *** End Instance Members ***
    }

    [Obsolete ("Support for UT2 is no longer provided.", true)]
    [Serializable]
    public class Ut2DbFlightGroup
    {
        /// <summary>
        /// Construct a flight group with an interpretable, clarifying 
        /// error message.
        /// </summary>
        /// <param name="flight">
        /// A flight
        /// 
        /// </param>
        /// <param name="previousFlight">
        /// A previous flight that was expected to be a turn around leg of flight
        /// </param>
        /// <param name="errorMsg">
        /// Error message supplementing failure of previousFlight to be found in flight
        /// database
        /// </param>
        public Ut2DbFlightGroup(Ut2DbFlightData flight, Ut2DbFlightData previousFlight, string errorMsg)
        {
            _currentFlight = flight;
            _previousFlight = previousFlight;
            _errorMsg = errorMsg;
        }

        /// <summary>
        /// Used when a flight is its own previous and next leg; the next flight is left null.
        /// </summary>
        public Ut2DbFlightGroup(Ut2DbFlightData flight, Ut2DbFlightData previousFlight)
        {
            _currentFlight = flight;
            _previousFlight = previousFlight;
        }

        public Ut2DbFlightGroup(Ut2DbFlightData flight, Ut2DbFlightData previousFlight, Ut2DbFlightData nextFlight)
        {
            _currentFlight = flight;
            _previousFlight = previousFlight;
            _nextFlight = nextFlight;
        }

        /// <summary>
        /// public get properties 
        /// </summary>
        public Ut2DbFlightData previousFlight { get { return _previousFlight; } }
        public Ut2DbFlightData currentFlight { get { return _currentFlight; } }
        public Ut2DbFlightData nextFlight { get { return _nextFlight; } }
        public string errorMsg { get { return _errorMsg; } }
        /// <summary>
        /// Never assigned or read in the code shown here.
        /// </summary>
        public const int ERROR_FLIGHT_DB_ID = -2;

        public override String ToString()
        {
            // Flights that are absent print as empty text.
            return String.Format("Previous Flight {0}\nCurrent Flight {1}\nNext Flight {2}", _previousFlight, _currentFlight, _nextFlight);
        }

        // Instance Data
        Ut2DbFlightData _previousFlight = null;
        Ut2DbFlightData _currentFlight = null;
        Ut2DbFlightData _nextFlight = null;
        string _errorMsg = null;
        // *************
    };
}
