/*
 * Builds copies and text dumps of UT2 PlaneInfo records, and bundles a flight with its previous
 * and next schedule legs into a FlightGroup. Clone keeps an aircraft's identity fields and blanks
 * its schedule fields, so that Ut2Database can fill them from another schedule row with Merge. A
 * FlightGroup is built once with its legs, its ground flag, its database id and an optional error
 * text, and only the error text can change afterwards. PlaneInfoToString renders each leg when a
 * group is printed.
 */
using System;
using System.Linq;
using System.Text;

using ExternalSharing;
using Ut2SqliteInterface;

namespace Ut2Interface
{
    public class Ut2Ai
    {
        [Obsolete("Support for UT2 is no longer provided.", true)]
        public static PlaneInfo Clone(PlaneInfo flight, int dbId)
        {
            // Copies only the fields that describe the airframe and its database, and gives the
            // copy the requested database id. Times and linked ids become -1, and airport and
            // flight number become null, so the copy stands for the same aircraft on another
            // schedule row until Merge writes that row's values.
            PlaneInfo clonedFlight = new PlaneInfo();
            clonedFlight.AircraftTypeName = flight.AircraftTypeName;
            clonedFlight.AirportICAO = null;
            clonedFlight.ArrTime = -1;
            clonedFlight.DBFlightID = dbId;
            clonedFlight.DBPath = flight.DBPath;
            clonedFlight.DepTime = -1;
            clonedFlight.FSXObjectID = flight.FSXObjectID;
            clonedFlight.IsWeekly = flight.IsWeekly;
            clonedFlight.NextDBFlightID = -1;
            clonedFlight.PrevDBFlightID = -1;
            clonedFlight.PublicCarrierName = flight.PublicCarrierName;
            // Left null so that Merge builds the flight number from the database carrier code and
            // flight number, instead of putting the carrier in front of an existing value.
            clonedFlight.PublicFlightNumber = null;
            clonedFlight.TailNumber = flight.TailNumber;

            return clonedFlight;
        }

        public static string PlaneInfoToString(PlaneInfo flight)
        {
            // Returns the literal text "NULL" so that a group with a missing leg still prints.
            // GetGroundGroup always passes null for the next leg.
            if (flight == null)
                return "NULL";

            StringBuilder sb = new StringBuilder();
            sb.Append("Aircraft:");
            sb.Append(flight.AircraftTypeName);
            sb.Append(", Airline:");
            sb.Append(flight.PublicCarrierName);
            sb.Append(", Flt#");
            sb.Append(flight.PublicFlightNumber);
            sb.Append(", Reg:");
            sb.Append(flight.TailNumber);
            sb.Append(", Icao:");
            sb.Append(flight.AirportICAO);
            sb.Append(", DepTime:");
            sb.Append(flight.DepTime);
            sb.Append(", ArrTime:");
            sb.Append(flight.ArrTime);
            sb.Append(", isWeekly:");
            sb.Append(flight.IsWeekly);
            sb.Append(", DbID:");
            sb.Append(flight.DBFlightID);
            sb.Append(", DbPrevId:");
            sb.Append(flight.PrevDBFlightID);
            sb.Append(", DbNextId:");
            sb.Append(flight.NextDBFlightID);
            sb.Append(", DbPath:");
            sb.Append(flight.DBPath);
            sb.Append(", FSObjectID:#");
            sb.Append(flight.FSXObjectID.ToString());
            sb.Append(", #");

            return sb.ToString();
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public class FlightGroup
        {
            private PlaneInfo _flight;
            private PlaneInfo _previousFlight;
            private PlaneInfo _nextFlight;
            /// <summary>
            /// Holds the constructor's isOnGround argument. Ut2Database passes false for airborne
            /// groups and true for ground groups.
            /// </summary>
            private bool _isAsleep;
            private int _dbId;

            public PlaneInfo primaryFlightData
            {
                get { return _flight; }
            }

            public PlaneInfo previousFlightData
            {
                get { return _previousFlight; }
            }

            public PlaneInfo nextFlightData
            {
                get { return _nextFlight; }
            }

            public bool IsAsleep
            {
                get { return _isAsleep; }
            }

            public int dbId
            {
                get { return _dbId; }
            }

            /// <summary>
            /// Only the six-argument constructor sets this, and ClearErrorMsg resets it to null.
            /// </summary>
            private string _errorMsg = null;

            public string errorMsg
            {
                get { return _errorMsg; }
            }

            public FlightGroup(PlaneInfo flight, PlaneInfo previousFlight, PlaneInfo nextFlight, bool isOnGround, int dbId)
            {
                _flight = flight;
                _previousFlight = previousFlight;
                _nextFlight = nextFlight;
                _isAsleep = isOnGround;
                _dbId = dbId;
            }

            public FlightGroup(PlaneInfo flight, PlaneInfo previousFlight, PlaneInfo nextFlight, bool isOnGround, int dbId, string errorMsg)
            {
                _flight = flight;
                _previousFlight = previousFlight;
                _nextFlight = nextFlight;
                _isAsleep = isOnGround;
                _dbId = dbId;
                _errorMsg = errorMsg;
            }

            public void ClearErrorMsg()
            {
                _errorMsg = null;
            }

            public override string ToString()
            {
                // Puts each leg on its own line, and each leg goes through PlaneInfoToString, so
                // absent legs print as NULL.
                return String.Format("DbId:{0}, IsOnGround:{1}, \nflightData: {2}, \nprevFlightData {3}\nnextFlightData {4}\nErrorMsg:{5}",
                    dbId, IsAsleep, PlaneInfoToString(primaryFlightData), PlaneInfoToString(previousFlightData), PlaneInfoToString(nextFlightData), errorMsg);
            }
        }
    }
}
