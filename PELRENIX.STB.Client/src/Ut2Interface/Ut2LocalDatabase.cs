/*
 * Implements Ut2Database by passing each fetch straight to the static Ut2SqliteAgent,
 * Ut2SqlitePredictAgent and Ut2IdMapper calls. Planned flights are produced only when the
 * prediction agent reports data, and each prediction's aircraft type is then looked up in the
 * shared CacheManager. Closing needs no work here, so CloseAgent does nothing.
 */
using System;
using System.Collections.Generic;

using Ut2SqliteInterface;
using ExternalSharing;

using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;

using PELRENIX.STB.Messages;

namespace Ut2Interface
{
    public class Ut2LocalDatabase : Ut2Database
    {
        public Ut2LocalDatabase()
            : base()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("Local UT2 Database support is active");
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public override void GetFlight(Int32 flightId, PlaneInfo ut2FlightData)
        {
            // Takes the database path from the PlaneInfo itself and merges the row back into that
            // same object.
            Ut2DbFlightData ut2DbFlightData = Ut2SqliteAgent.GetFlight(ut2FlightData.DBPath, flightId);
            Merge(ut2FlightData, ut2DbFlightData);
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public override Ut2DbFlightData GetFlight(string database, int flightId)
        {
            Ut2DbFlightData dbFlight = Ut2SqliteAgent.GetFlight(database, flightId);
            return dbFlight;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected override Ut2DbFlightGroup GetAirbourneGroup(string database, Int32 flightId)
        {
            Ut2DbFlightGroup dbFlightGroup = Ut2SqliteAgent.GetAirbourneGroup(database, flightId);
            return dbFlightGroup;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected override Ut2DbFlightGroup GetGroundGroup(string database, Int32 flightId, Int32 linkedFlightId)
        {
            Ut2DbFlightGroup dbFlightGroup = Ut2SqliteAgent.GetGroundGroup(database, flightId, linkedFlightId);
            return dbFlightGroup;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected override List<Ut2DbPredictionData> GetPlannedFlights(string airportICAO,
            ref PREDICTED_FLIGHT_TIMERS timers, ref TrafficSettings predictedTrafficSettings)
        {
            // Returning null tells the base GetPlannedFlights that there is nothing to add.
            if (!Ut2SqlitePredictAgent.ArePredictionsAvailable())
                return null;

            // The time window comes from the ut2Start and ut2End timers, and the daily and weekly
            // traffic settings are passed to the agent.
            Ut2SqlitePredictAgent ut2PredictAgent =
                new Ut2SqlitePredictAgent(airportICAO, timers.ut2Start, timers.ut2End,
                predictedTrafficSettings.ut2Daily, predictedTrafficSettings.ut2Weekly);

            List<Ut2DbPredictionData> predictions = ut2PredictAgent.Get();

            if (predictions != null)
            {
                CacheManager cacheMgr = CacheManager.Instance;

                // Replaces each prediction's aircraftType with the cached UT2 aircraft entry found
                // by aircraft title.
                foreach (Ut2DbPredictionData ut2Flight in predictions)
                    ut2Flight.aircraftType = cacheMgr.ut2Aircraft.Get(ut2Flight.aircraftTitle);
            }

            return predictions;
        }

        [Obsolete("UT2 Support is no longer provided", true)]
        protected override void MakeDatabaseMap()
        {
            _ut2DatabaseMap = Ut2IdMapper.MakeMap();
        }

        public override void CloseAgent()
        {
            //nothing to do
        }
    }
}
