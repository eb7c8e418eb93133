/*
 * Turns UT2 schedule rows, fetched by a subclass-specific agent, into PlaneInfo records and
 * FlightGroups. The public methods call protected abstract fetch methods, then build the
 * neighbouring legs by cloning the live aircraft with Ut2Ai.Clone. They fill every leg from its
 * database row with Merge, which writes comma-joined "first,second" strings into the flight number
 * and airport fields. MakeIdMap fills the shared database-name map through the subclass, and
 * GetScheduleIdMap reads that map, so it must run first. Every member except the constructor and
 * CloseAgent carries an error-level Obsolete attribute.
 */
using System;
using System.Collections.Generic;

using ExternalSharing;

using Ut2SqliteInterface;

using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;

namespace Ut2Interface
{
    public abstract class Ut2Database
    {
        /// <summary>
        /// Keyed by database name. It is null until MakeDatabaseMap assigns it, and MakeIdMap
        /// reports a null map as "No UT2 databases found".
        /// </summary>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected Dictionary<string, Ut2SqliteData.ID_MAP> _ut2DatabaseMap = null;

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public abstract void GetFlight(Int32 flightId, PlaneInfo ut2FlightData);
        [Obsolete("Support for UT2 is no longer provided.", true)]
        public abstract Ut2DbFlightData GetFlight(string database, Int32 flightId);
        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected abstract Ut2DbFlightGroup GetAirbourneGroup(string database, Int32 flightId);
        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected abstract Ut2DbFlightGroup GetGroundGroup(string database, Int32 flightId, Int32 linkedFlightId);
        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected abstract List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PREDICTED_FLIGHT_TIMERS timers,
            ref TrafficSettings predictedTrafficSettings);
        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected abstract void MakeDatabaseMap();

        /// <summary>
        /// The one abstract member that is not obsolete. Ut2LocalDatabase's override does nothing.
        /// </summary>
        public abstract void CloseAgent();

        public Ut2Database()
        {
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public Ut2Ai.FlightGroup GetAirbourneGroup(PlaneInfo airbourneFlight)
        {
            // -1 is the value Clone writes for an id that is not set. Such a flight has no
            // schedule row to look up, so it returns null before the agent is queried.
            if (airbourneFlight.DBFlightID == -1)
                return null;

            Ut2DbFlightGroup dbFlightGroup = GetAirbourneGroup(airbourneFlight.DBPath, airbourneFlight.DBFlightID);

            // A null group and a group without a current leg both return null, so the caller
            // cannot tell these cases apart.
            if (dbFlightGroup == null)
                return null;

            if (dbFlightGroup.currentFlight == null)
                return null;

            PlaneInfo previousFlight = null;

            // Each neighbouring leg starts as a clone of the airborne aircraft, carrying the
            // current row's previous or next id. Merge then overwrites it with that row's schedule
            // values.
            if (dbFlightGroup.previousFlight != null)
            {
                previousFlight = Ut2Ai.Clone(airbourneFlight, dbFlightGroup.currentFlight.prevDBFlightID);
                Merge(previousFlight, dbFlightGroup.previousFlight);
            }

            PlaneInfo nextFlight = null;

            if (dbFlightGroup.nextFlight != null)
            {
                nextFlight = Ut2Ai.Clone(airbourneFlight, dbFlightGroup.currentFlight.nextDBFlightID);
                Merge(nextFlight, dbFlightGroup.nextFlight);
            }

            // Changes the caller's PlaneInfo in place, and that same object becomes the group's
            // primary flight.
            Merge(airbourneFlight, dbFlightGroup.currentFlight);

            Ut2Ai.FlightGroup flightGroup = new Ut2Ai.FlightGroup(airbourneFlight, previousFlight, nextFlight, false, airbourneFlight.DBFlightID);

            return flightGroup;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public Ut2Ai.FlightGroup GetGroundGroup(PlaneInfo groundAircraft)
        {
            // The aircraft's PrevDBFlightID is passed as the linked id. Unlike the airborne path,
            // there is no -1 check and no next leg is built.
            Ut2DbFlightGroup dbFlightGroup = GetGroundGroup(groundAircraft.DBPath, groundAircraft.DBFlightID, groundAircraft.PrevDBFlightID);

            if (dbFlightGroup == null)
                return null;

            PlaneInfo previousFlight = null;

            if (dbFlightGroup.previousFlight != null)
            {
                // Here the clone keeps the aircraft's own PrevDBFlightID, rather than the id the
                // database row links to.
                previousFlight = Ut2Ai.Clone(groundAircraft, groundAircraft.PrevDBFlightID);
                Merge(previousFlight, dbFlightGroup.previousFlight);
            }

            // With no current row, the fields keep Merge's comma shape with empty parts. For
            // example, an airport of "EGLL" becomes "EGLL," and the flight number becomes ",".
            if (dbFlightGroup.currentFlight != null)
                Merge(groundAircraft, dbFlightGroup.currentFlight);
            else
            {
                groundAircraft.PublicFlightNumber = ",";
                groundAircraft.AirportICAO = groundAircraft.AirportICAO + ",";
            }

            // Carries the agent's error message into the group. The caller can drop it later with
            // ClearErrorMsg.
            Ut2Ai.FlightGroup flightGroup = new Ut2Ai.FlightGroup(groundAircraft, previousFlight, null, true, groundAircraft.DBFlightID, dbFlightGroup.errorMsg);

            return flightGroup;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public void GetPlannedFlights(ref List<FlightSchedule.BOARD_DATA> stbPredictions, string airportICAO, ref FsTime.SIM_TIME simTime,
           ref PREDICTED_FLIGHT_TIMERS timers, ref TrafficSettings predictedTrafficSettings)
        {
            // The subclass returns null when no predictions are available, and then the caller's
            // list is left exactly as it was passed in.
            List<Ut2DbPredictionData> ut2Predictions = GetPlannedFlights(airportICAO, ref timers, ref predictedTrafficSettings);

            if (ut2Predictions == null)
                return;

            ToBoardData(ref stbPredictions, ut2Predictions, ref simTime);
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void ToBoardData(ref List<FlightSchedule.BOARD_DATA> stbBoardData,
            List<Ut2DbPredictionData> ut2Predictions, ref FsTime.SIM_TIME simTime)
        {
            // Creates the list when the caller passed null, so the ref argument is not null once
            // predictions were returned.
            if (stbBoardData == null)
                stbBoardData = new List<FlightSchedule.BOARD_DATA>();
        }

        /// <summary>
        /// Overwrites the schedule fields with the row's values. The flight number becomes
        /// "carrier,number", for example carrier "ABC" and number 123 give "ABC,123". If a flight
        /// number is already set, only the carrier is put in front of it.
        /// </summary>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected void Merge(PlaneInfo ut2FlightData, Ut2DbFlightData dbValues)
        {
            //possibility of a null exception
            if (ut2FlightData.PublicFlightNumber == null)
                ut2FlightData.PublicFlightNumber = string.Format("{0},{1}", dbValues.carrierCode, dbValues.flightNumber);
            else
                ut2FlightData.PublicFlightNumber = string.Format("{0},{1}", dbValues.carrierCode, ut2FlightData.PublicFlightNumber);

            // The departure and arrival airports are joined the same way, for example "EGLL,KJFK".
            ut2FlightData.AirportICAO = string.Format("{0},{1}", dbValues.depAirport, dbValues.arrAirport);
            ut2FlightData.TailNumber = dbValues.registration;

            ut2FlightData.DepTime = dbValues.depTime;
            ut2FlightData.ArrTime = dbValues.arrTime;

            if (ut2FlightData.PrevDBFlightID == -1)
                ut2FlightData.PrevDBFlightID = dbValues.prevDBFlightID;

            ut2FlightData.PrevDBFlightID = dbValues.prevDBFlightID;
            // The linked ids always come from the database row, so any -1 values left by Clone are
            // replaced.
            ut2FlightData.NextDBFlightID = dbValues.nextDBFlightID;
        }

        /// <summary>
        /// The checks use case-sensitive prefixes: "UT2D..." gives ONE_DAY and "UT2W..." gives
        /// ONE_WEEK. Any other name gets REPEAT_PERIOD_SIZE, and a null name throws
        /// NullReferenceException.
        /// </summary>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        public FsScaledTime.REPEAT_PERIOD ToRepeatPeriod(string dbName)
        {
            if (dbName.StartsWith("UT2D"))
                return FsScaledTime.REPEAT_PERIOD.ONE_DAY;

            if (dbName.StartsWith("UT2W"))
                return FsScaledTime.REPEAT_PERIOD.ONE_WEEK;

            return FsScaledTime.REPEAT_PERIOD.REPEAT_PERIOD_SIZE;
        }

        [Obsolete("MakeIdMap is deprecated, support for UT2 is no longer provided.", true)]
        public void MakeIdMap()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> Ut2Database.MakeIdMap");

            MakeDatabaseMap(); //this method is Db agent specific

            // The map is built whether or not tracing is on. This block only logs it, and the
            // early return below just skips the closing trace line.
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                if (_ut2DatabaseMap == null)
                {
                    TraceLogEx.Write("< Ut2Database.MakeIdMap No UT2 databases found.");
                    return;
                }

                foreach (var idMap in _ut2DatabaseMap)
                {
                    TraceLogEx.Write("Ut2Database.MakeIdMap: Database:{0}, Start:{1}, End:{2}.", idMap.Key, idMap.Value.start, idMap.Value.end);
                }

                TraceLogEx.Write("< Ut2Database.MakeIdMap");
            }
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public Ut2SqliteData.ID_MAP GetScheduleIdMap(string dbName)
        {
            Ut2SqliteData.ID_MAP temp;

            // An unknown name throws InvalidOperationException that names the database. This
            // method needs MakeIdMap to have filled the map first.
            if (_ut2DatabaseMap.TryGetValue(dbName, out temp))
                return temp;

            throw new InvalidOperationException(String.Format("Ut2Database.GetScheduleIdMap: Database {0} not mapped.", dbName));
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public struct NextDeparture
        {
            private Int32 _dbId;
            private string _dbPath;
            private string _callsign;
            private string _aircraftTitle;
            private bool _isWeekly;

            public Int32 dbId
            {
                get { return this._dbId; }
            }

            public string dbPath
            {
                get { return this._dbPath; }
            }

            public string callsign
            {
                get { return _callsign; }
            }

            public string aircraftTitle
            {
                get { return _aircraftTitle; }
            }

            public bool isWeekly
            {
                get { return _isWeekly; }
            }

            public NextDeparture(Int32 dbId, string dbPath, string callsign, string aircraftTitle, bool isWeekly)
            {
                _dbId = dbId;
                _dbPath = dbPath;
                _callsign = callsign;
                _aircraftTitle = aircraftTitle;
                _isWeekly = isWeekly;
            }

            public override String ToString()
            {
                return string.Format("Database {0}, id {1}", _dbPath, _dbId);
            }
        }
    }
}
