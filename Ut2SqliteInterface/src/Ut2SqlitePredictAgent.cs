/*
 * Finds scheduled flights that depart from or arrive at one airport within a time window, by
 * querying the UT2 weekly and daily SQLite databases in the UT2 database folder. The constructor
 * stores the airport, the window and two density sliders, and lists the database files. Get splits
 * the window where it crosses the end of the week or day, then calls GetWeeklyPredictions and
 * GetDailyPredictions for departures and arrivals. Those run GetPredictions once per database
 * file. Each matching row becomes a Ut2DbPredictionData added to the shared _predictions list,
 * which is created at the first row found and cleared at the start of each Get. Both types carry
 * Obsolete with error set to true, so any code that uses them fails to compile.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using PELRENIX.STB.Utilities;


namespace Ut2SqliteInterface
{
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    [Serializable]
    public class Ut2DbPredictionData
    {
        /// <summary>
        /// FlightID column of the row, meaningful only together with the file name held in
        /// database.
        /// </summary>
        public int dbId;
        public string database;
        /// <summary>
        /// Set to CarrierCode and FlightNum joined by a comma, for example "AB,123"; stays null for
        /// general aviation rows.
        /// </summary>
        public string flightNumber;
        /// <summary>
        /// The airport at the other end of the flight: the arrival airport for a departure and the
        /// departure airport for an arrival.
        /// </summary>
        public string remoteAirport;
        public string remoteAirportName;
        /// <summary>
        /// Read as stored in the row. It is minutes of the week for weekly databases and minutes of
        /// the day for daily ones, matching the window the row was queried with.
        /// </summary>
        public int depTime;
        public int arrTime;
        /// <summary>
        /// PrevFlightID and NextFlightID are copied from the same row, so they refer to IDs in the
        /// same database file.
        /// </summary>
        public int prevDBFlightID;
        public int nextDBFlightID;
        /// <summary>
        /// Filled from AircraftTypeName.
        /// </summary>
        public string aircraftTitle;
        public string aircraftType;
        public string aircraftRegistration;
        /// <summary>
        /// The CarrierName column, replaced by the registration when the carrier name starts with
        /// "General Aviation".
        /// </summary>
        public string callsign;
        public Ut2SqliteData.DIRECTION direction;
    }

    [Obsolete ("Support for UT2 is no longer provided.", true)]
    public class Ut2SqlitePredictAgent
    {
        /// <summary>
        /// Files whose names match neither pattern in the folder are never queried by this class.
        /// </summary>
        private const string WEEKLY_DATABASE_FILTER = "UT2Weekly*.db";
        private const string DAILY_DATABASE_FILTER = "UT2Daily*.db";

        private string _airportICAO;
        /// <summary>
        /// Minutes of the week; _stop may be less than _start, which means the window wraps past
        /// the end of the week.
        /// </summary>
        private uint _start;
        private uint _stop;
        private byte _dailySlider;
        private byte _weeklySlider;
        private string[] _weeklyDatabases;
        private string[] _dailyDatabases;

        /// <summary>
        /// Null until some query returns a row, and shared by every GetPredictions call made during
        /// one Get.
        /// </summary>
        private List<Ut2DbPredictionData> _predictions;

        /// <summary>
        /// start and stop are minutes in the week; the sliders are used only when they are between
        /// 1 and 100.
        /// </summary>
        public Ut2SqlitePredictAgent(string airportICAO, uint start, uint stop, byte dailySlider, byte weeklySlider)
        {
            _airportICAO = airportICAO;
            _start = start;
            _stop = stop;
            _dailySlider = dailySlider;
            _weeklySlider = weeklySlider;

            // The file lists are taken once here, so databases added later are not seen by this
            // instance.
            _weeklyDatabases = Directory.GetFiles(Ut2SqliteAgent.ut2DatabaseFolder, WEEKLY_DATABASE_FILTER);
            _dailyDatabases = Directory.GetFiles(Ut2SqliteAgent.ut2DatabaseFolder, DAILY_DATABASE_FILTER);
        }

        /// <summary>
        /// Checks only that the folder exists. The constructor calls Directory.GetFiles on that
        /// folder, which throws if it is missing, so callers should check this first.
        /// </summary>
        public static bool ArePredictionsAvailable()
        {
            return Directory.Exists(Ut2SqliteAgent.ut2DatabaseFolder);
        }

        public List<Ut2DbPredictionData> Get()
        {
            // The same list object is cleared and then refilled, so a list returned from an
            // earlier Get is changed by the next call.
            if (_predictions != null)
                _predictions.Clear();

            if ((_weeklySlider > 0) && (_weeklySlider < 101))
            {
                // When stop is earlier than start the window wraps past the end of the week and is
                // split into two queries.
                if (_stop < _start)
                {
                    // For example, a start of 10000 and a stop of 500 queries from 10000 to
                    // MINUTES_PER_WEEK and then from 0 to 500, with both bounds inclusive in each
                    // query.
                    GetWeeklyPredictions(Ut2SqliteData.DIRECTION.DEPARTURE, _start, FsTime.MINUTES_PER_WEEK);
                    GetWeeklyPredictions(Ut2SqliteData.DIRECTION.DEPARTURE, 0, _stop);
                    GetWeeklyPredictions(Ut2SqliteData.DIRECTION.ARRIVAL, _start, FsTime.MINUTES_PER_WEEK);
                    GetWeeklyPredictions(Ut2SqliteData.DIRECTION.ARRIVAL, 0, _stop);
                }
                else
                {
                    GetWeeklyPredictions(Ut2SqliteData.DIRECTION.DEPARTURE, _start, _stop);
                    GetWeeklyPredictions(Ut2SqliteData.DIRECTION.ARRIVAL, _start, _stop);
                }
            }

            if ((_dailySlider > 0) && (_dailySlider < 101))
            {
                // Weekly minutes are reduced to minutes within the day before the daily databases
                // are searched.
                uint startDailyMinutes = _start % FsTime.MINUTES_PER_DAY;
                uint stopDailyMinutes = _stop % FsTime.MINUTES_PER_DAY;

                // A daily window can wrap past midnight even when the weekly window does not.
                if (stopDailyMinutes < startDailyMinutes)
                {
                    GetDailyPredictions(Ut2SqliteData.DIRECTION.DEPARTURE, startDailyMinutes, FsTime.MINUTES_PER_DAY);
                    GetDailyPredictions(Ut2SqliteData.DIRECTION.DEPARTURE, 0, stopDailyMinutes);
                    GetDailyPredictions(Ut2SqliteData.DIRECTION.ARRIVAL, startDailyMinutes, FsTime.MINUTES_PER_DAY);
                    GetDailyPredictions(Ut2SqliteData.DIRECTION.ARRIVAL, 0, stopDailyMinutes);
                }
                else
                {
                    GetDailyPredictions(Ut2SqliteData.DIRECTION.DEPARTURE, startDailyMinutes, stopDailyMinutes);
                    GetDailyPredictions(Ut2SqliteData.DIRECTION.ARRIVAL, startDailyMinutes, stopDailyMinutes);
                }
            }

            // Returns null when no database returned any rows.
            return _predictions;

        }

        /// <summary>
        /// Every daily database file gets the same window and slider. Results from all files are
        /// added to the one list.
        /// </summary>
        private void GetDailyPredictions(Ut2SqliteData.DIRECTION direction, uint start, uint stop)
        {
            foreach (string pathname in _dailyDatabases)
                GetPredictions(pathname, direction, start, stop, _dailySlider);
        }

        private void GetWeeklyPredictions(Ut2SqliteData.DIRECTION direction, uint start, uint stop)
        {
            foreach (string pathname in _weeklyDatabases)
                GetPredictions(pathname, direction, start, stop, _weeklySlider);
        }

        /// <summary>
        /// Adds every match to _predictions; both bounds of the window are inclusive.
        /// </summary>
        private void GetPredictions(string databasePath, Ut2SqliteData.DIRECTION direction, uint start, uint stop, byte slider)
        {
            // The file name is stored on each prediction because dbId is only unique within its
            // own file.
            string database = Path.GetFileName(databasePath);
            string connString = SqliteApiSingleton.Instance.getApi().getConnectionString(databasePath);
            SQLiteConnection conn = new SQLiteConnection(connString);
            try
            {
                SQLiteCommand cmd;
                SQLiteDataReader reader;
                // The command text is chosen after Open, and the parameters are bound once that
                // text is set.
                cmd = conn.CreateCommand();
                conn.Open();

                // For departures the remote airport is the arrival airport, and for arrivals it is
                // the departure airport.
                if (direction == Ut2SqliteData.DIRECTION.DEPARTURE)
                    cmd.CommandText = @"SELECT arrAirportICAO, DepTime, ArrTime, FlightID, PrevFlightID, NextFlightID, AircraftTypeName, 
                                                            TailNumber, CarrierName, Flights.CarrierCode, FlightNum
                                                        FROM Flights 
                                                        INNER JOIN Operators on Flights.OperatorCode = Operators.OperatorCode
                                                        AND Flights.CarrierCode = Operators.CarrierCode
                                                        WHERE Operators.Active = 1
                                                            AND DepAirportICAO = @airportICAO 
                                                            AND DepTime >= @start 
                                                            AND DepTime <= @stop 
                                                            AND TrafficDensity <= @slider";
                else

                    cmd.CommandText = @"SELECT DepAirportICAO, DepTime, ArrTime, FlightID, PrevFlightID, NextFlightID, AircraftTypeName, 
                                                             TailNumber, CarrierName, Flights.CarrierCode, FlightNum
                                                        FROM Flights 
                                                        INNER JOIN Operators on Flights.OperatorCode = Operators.OperatorCode 
                                                        AND  Flights.CarrierCode = Operators.CarrierCode
                                                        WHERE Operators.Active = 1
                                                            AND ArrAirportICAO = @airportICAO 
                                                            AND ArrTime >= @start 
                                                            AND ArrTime <= @stop 
                                                            AND TrafficDensity <= @slider";

                // The airport code and window are bound as parameters, so their values never
                // become part of the SQL text.
                cmd.Parameters.AddWithValue("@airportICAO", _airportICAO);
                cmd.Parameters.AddWithValue("@start", start);
                cmd.Parameters.AddWithValue("@stop", stop);
                cmd.Parameters.AddWithValue("@slider", slider);

                reader = cmd.ExecuteReader();

                // The first Read happens before the loop so the list can be created only when this
                // query found at least one row.
                bool hasRow = reader.Read();
                if (reader.HasRows && _predictions == null)
                    _predictions = new List<Ut2DbPredictionData>();

                // HasRows stays true after the last row, so the loop follows the result of Read
                // instead.
                while (hasRow)
                {
                    Ut2DbPredictionData prediction = new Ut2DbPredictionData();
                    prediction.remoteAirport = reader.GetString(0);
                    prediction.depTime = reader.GetInt32(1);
                    prediction.arrTime = reader.GetInt32(2);
                    prediction.dbId = reader.GetInt32(3);
                    prediction.prevDBFlightID = reader.GetInt32(4);
                    prediction.nextDBFlightID = reader.GetInt32(5);
                    prediction.aircraftTitle = reader.GetString(6);
                    prediction.aircraftRegistration = reader.GetString(7);
                    prediction.callsign = reader.GetString(8);
                    // General aviation rows take their registration as the callsign and leave
                    // flightNumber null.
                    if (prediction.callsign.StartsWith("General Aviation"))
                        prediction.callsign = prediction.aircraftRegistration;
                    else
                        prediction.flightNumber = string.Format("{0},{1}", reader.GetString(9), reader.GetString(10));
                    // The direction comes from the query that produced the row, not from any
                    // column.
                    prediction.direction = direction;
                    prediction.database = database;
                    _predictions.Add(prediction);
                    // Reading ends when Read returns false; rows from later queries are added
                    // after these.
                    hasRow = reader.Read();
                }
            }
            finally
            {
                // Closing in finally releases the database file even if a read throws; the
                // exception still reaches the caller after the connection is closed.
                if (conn != null)
                    conn.Close();
            }
        }
    }
}
