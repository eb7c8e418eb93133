/*
 * Holds a flight plan's departure and arrival ICAO codes, cruise altitude, a position value and an
 * ordered list of waypoints, and can replay those waypoints into a FlightPlanner. The two codes
 * are set only by the constructor and are read-only afterwards, while cruiseAltitude and position
 * are public fields. Clone and CopyWayPointsToFlightPlanner are the two ways the stored waypoint
 * list is handed on.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PELRENIX.Simulator.Objects
{
    [Serializable]
    public class FlightPlannerBase
    {
        protected string _depIcao;
        protected string _arrIcao;

        public string cruiseAltitude;
        public double position;

        public string departureIcao
        {
            get { return _depIcao; }
        }
        public string arrivalIcao
        {
            get { return _arrIcao;  }
        }

        /// <summary>
        /// WayPoint is a value type, so every WayPoint passed or stored is a copy. ToString joins
        /// all six fields into one labelled, comma-separated line.
        /// </summary>
        public struct WayPoint
        {
            public string id;
            public string type;
            public double latitude;
            public double longitude;
            public string icaoRegion;
            public string icaoIdent;

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("ID:");
                sb.Append(id);
                sb.Append(", Type:");
                sb.Append(type);
                sb.Append(", Lattitude:");
                sb.Append(latitude);
                sb.Append(", Longitude:");
                sb.Append(longitude);
                sb.Append(", ICAORegion:");
                sb.Append(icaoRegion);
                sb.Append(", ICAOIdent:");
                sb.Append(icaoIdent);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, and CopyWayPointsToFlightPlanner
        /// treats null as no waypoints.
        /// </summary>
        protected List<WayPoint> _wayPoints = null;

        public FlightPlannerBase(string depIcao, string arrIcao, List<WayPoint> wayPoints, string cruiseAltitude, double position)
        {
            _depIcao = depIcao;
            _arrIcao = arrIcao;
            _wayPoints = wayPoints;
            this.cruiseAltitude = cruiseAltitude;
            this.position = position;
        }

        public FlightPlannerBase()
        {
            
        }

        public FlightPlannerBase Clone()
        {
            // The clone receives the same list reference, not a copy of the list, so waypoints
            // added or removed through either object are seen by both.
            FlightPlannerBase fp = new FlightPlannerBase(_depIcao, _arrIcao, _wayPoints, cruiseAltitude, position);
            return fp;
        }


        public void CopyWayPointsToFlightPlanner(FlightPlanner thePlanner)
        {
            if (_wayPoints == null)
                return;

            // Waypoints are passed to AddWayPoint one at a time, in list order.
            foreach (WayPoint wp in _wayPoints)
            {
                thePlanner.AddWayPoint(wp);
            }
        }
        


    }
}
