/*
 * Reads single flight rows from the simulator's SQLite databases and assembles them into groups.
 * GetFlight opens one connection per call, using the connection string from the shared API
 * singleton. It reads the row for a given FlightID and closes the connection in a finally block.
 * GetAirbourneGroup follows a flight's stored next and previous links. GetGroundGroup pairs a
 * flight with a caller-supplied linked flight and records a message when that link disagrees with
 * the stored previous ID.
 */
using System;
using System.Data.SQLite;
using System.IO;
using PELRENIX.STB.Utilities;

namespace Ut2SqliteInterface
{
    /// <summary>
    /// SqliteAgent class returns flight data information, along with the most
    /// recent previous and subsequent flight information for a aircraft.  It
    /// returns flight information from the UT2 Sqlite Database as Ut2DbFlightData
    /// types
    /// </summary>
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    public static class Ut2SqliteAgent
    {
        /// <summary>
        /// Computed once when the type is initialised by appending "Databases" directly to the
        /// app-data folder string, so the path is only correct if that string ends with a
        /// separator.
        /// </summary>
        private static string _ut2DatabaseFolder = FileHelper.GetUt2AppDataFolder() + "Databases";

        public static string ut2DatabaseFolder { get { return _ut2DatabaseFolder; } }

        public static bool AreDatabasesAvailable()
        {
            return Directory.Exists(_ut2DatabaseFolder);
        }
        public static Ut2DbFlightData GetFlight(string database, int flightId)
        {
            // The -1 sentinel returns null before any database is opened, the same result as a
            // missing row.
            if (flightId == Ut2SqliteData.NULL_FLIGHT_DB_ID)
                return null;

            string dbPath = string.Format("{0}\\{1}", _ut2DatabaseFolder, database);
            string connectionString = SqliteApiSingleton.Instance.getApi().getConnectionString(dbPath);
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            Ut2DbFlightData flight = null;

            try
            {
                SQLiteCommand cmd = conn.CreateCommand();
                conn.Open();
                cmd.CommandText = string.Format(@"Select FlightNum, DepAirportICAO, ArrAirportICAO, DepTime, ArrTime, PrevFlightID, NextFlightID, CarrierCode, tailNumber from Flights where FlightID = {0}", flightId);
                SQLiteDataReader reader = cmd.ExecuteReader();

                // When no row matches, HasRows is false and flight stays null. The getter indexes
                // 0 to 8 follow the select list order, so changing the query means changing them
                // too.
                reader.Read();
                if (reader.HasRows)
                {
                    flight = new Ut2DbFlightData();
                    flight.dbId = flightId;
                    flight.flightNumber = reader.GetString(0);
                    flight.depAirport = reader.GetString(1);
                    flight.arrAirport = reader.GetString(2);
                    flight.depTime = reader.GetInt32(3);
                    flight.arrTime = reader.GetInt32(4);
                    flight.prevDBFlightID = reader.GetInt32(5);
                    flight.nextDBFlightID = reader.GetInt32(6);
                    flight.carrierCode = reader.GetString(7);
                    flight.registration = reader.GetString(8);

                }
            }
            finally
            {
                // Closing in finally releases the connection even when the open or the read
                // throws.
                if (conn != null)
                    conn.Close();
            }

            return flight;
        }

        public static Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId)
        {
            // Each lookup opens its own connection, so one call can open up to three.
            Ut2DbFlightData flight = GetFlight(database, flightId);
            if (flight == null)
                return null;

            Ut2DbFlightData nextFlight = null;
            // A link of -1 skips the lookup, and a link to a missing row also leaves the neighbour
            // null.
            if (flight.nextDBFlightID != Ut2SqliteData.NULL_FLIGHT_DB_ID)
                nextFlight = GetFlight(database, flight.nextDBFlightID);

            Ut2DbFlightData prevFlight = null;
            if (flight.prevDBFlightID != Ut2SqliteData.NULL_FLIGHT_DB_ID)
                prevFlight = GetFlight(database, flight.prevDBFlightID);

            Ut2DbFlightGroup group = new Ut2DbFlightGroup(flight, prevFlight, nextFlight);
            return group;


        }

        public static Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId)
        {
            Ut2DbFlightData flight = null;
            Ut2DbFlightGroup group;
            string errorMsg = null;

            if (flightId != Ut2SqliteData.NULL_FLIGHT_DB_ID)
            {

                flight = GetFlight(database, flightId);

                // If the flight and the turn around record for this aircraft are the same then there is no verification
                // required, the flight represents a session in the flight simulator that went from an earlier flight number
                // to a later flight number in a batch
                if (flight != null && flight.prevDBFlightID == flightId && flight.nextDBFlightID == flightId)
                {
                    group = new Ut2DbFlightGroup(flight, flight);
                    return group;
                }

                // Example: flight 10 with prev 7 and linkedFlightId 8 sets the message but does
                // not throw, and flight 8 is still fetched as the previous flight. When flightId
                // is -1, only the linked flight is read and current stays null.
                if (flight != null && linkedFlightId != flight.prevDBFlightID)
                    errorMsg = string.Format("Ut2SqliteAgent.GetGroundGroup: Mismatch between linkedFlightId {0} and PrevDBFlightId {1} in database {2} for flightId {3}.", linkedFlightId, flight.prevDBFlightID, database, flightId);
            }

            Ut2DbFlightData previousFlight = null;
            if (linkedFlightId != Ut2SqliteData.NULL_FLIGHT_DB_ID)
                previousFlight = GetFlight(database, linkedFlightId);

            group = new Ut2DbFlightGroup(flight, previousFlight, errorMsg);
            return group;
        }
    }
}
