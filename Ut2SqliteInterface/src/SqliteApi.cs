using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;

namespace Ut2SqliteInterface
{
    /// <summary>
    /// The type of pseudo-encryption supported by the SQLite pseudo-encryption 
    /// wrapper to be used.  Prior to simulator V2.10 (pre-release) was a simple 
    /// wrapper for the standard Sqlite implementation that expected no password.  Since
    /// then the simulator uses a wrapper that uses a hard-coded obfuscating password.
    /// </summary>
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    public enum Ut2RepositoryType { NO_PASSWORD, PASSWORD };

    /// <summary>
    /// Provides a man in the middle pattern that isolates Ultimate Traffic 2 clients
    /// from changes to the method of connecting to the UT2 SQLite database.  Clients
    /// will not reference SqliteApi directly but will instead call SqliteApiFactory
    /// to vend an SqliteApi object that depends on the version of UT2 the user has 
    /// installed.
    /// </summary>
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    public class SqliteApi
    {
        #region SqliteApi members and constructors
        private string connectionTemplate;

        /// <summary>
        /// The repository type only picks which connection template is used; the path is filled in
        /// later by getConnectionString.
        /// </summary>
        public SqliteApi(Ut2RepositoryType repositoryType)
        {
            // Built-in pseudo-encryption in SQlite with a password that decodes correctly
            if (repositoryType == Ut2RepositoryType.PASSWORD)
                connectionTemplate = "Data Source={0};Synchronous=Off;Page Size=8192;Pooling=True;Enlist=Y;Legacy Format=False;Password=";
            // Built-in pseudo-encryption in SQLite with no password
            else
                connectionTemplate = "Data Source={0};Synchronous=Off;Page Size=8192;Pooling=True;Enlist=Y;Legacy Format=False;";
        }

        /// <summary>
        /// The path is substituted for {0} as given, so it is neither quoted nor escaped; a path
        /// holding a semicolon would split the connection string.
        /// </summary>
        public string getConnectionString(string path)
        {
            return string.Format(connectionTemplate, path);
        }
        #endregion
    }

    /// <summary>
    /// Vends SqliteApi objects based on the version of the Ultimate Traffic 2
    /// application installed on the host machine.
    /// </summary>
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    public class SqliteApiFactory
    {
        /// <summary>
        /// Throws a plain Exception on purpose so a caller's error handling can be exercised.
        /// </summary>
        public static void UnitTestException()
        {
            throw new Exception("Unit Test Exception");
        }

        public static string UnitTestString()
        {
            return "Unit Test String";
        }

        /// <summary>
        /// Returns null when every check passes, otherwise a message naming the first check that
        /// failed; later checks are skipped once one fails.
        /// </summary>
        public static string UnitTest()
        {
            string folder;
            string reason;
            Ut2DbFlightData flight;

            // vend must reject a null path with this exact InvalidOperationException message; any
            // other message is reported as a failure.
            try
            {

                vend(null);
                reason = "SqliteApi.UnitTest() failed on vend(null), an exception was not thrown.";
                return reason;
            }
            catch (InvalidOperationException e)
            {
                if (e.Message != "ConnectionStringFactory.vend(): A value for the Ultimate Traffic 2 Executable path was not supplied.")
                {
                    reason = "SqliteApi.UnitTest() failed on vend(null), unexpected exception message " + e.Message;
                    return reason;
                }
            }

            // A path to a file that does not exist must end in FileNotFoundException from reading
            // the assembly name.
            try
            {
                vend("rubbish");
                reason = "SqliteApi.UnitTest() failed on vend(rubbish), an exception was not thrown.";
                return reason;
            }
            catch (FileNotFoundException)
            {
                // OK
            }

            SqliteApi api;
            // The relative test folder depends on the working directory the test is run from.
            folder = @"..\..\..\..\..\UT2 Sqlite Interface\Ut2SqliteInterface\Test Files\";
            // A 2.09 executable must produce the template without a Password key.
            api = vend(folder + "UltimateTraffic2_0209.exe");
            string connectionString = api.getConnectionString("blah");
            if (connectionString != "Data Source=blah;Synchronous=Off;Page Size=8192;Pooling=True;Enlist=Y;Legacy Format=False;")
                reason = "SqliteApi.UnitTest() failed on vend(UT2 V2.09), unexpected connection string " + connectionString;
            else
            {
                // Row FlightID 0 of the 2.09 weekly database is expected to carry registration
                // YRRJC.
                connectionString = api.getConnectionString(folder + "UT2Weekly_Official.0209.db");
                flight = ReadFlightDatabaseForUnitTest(connectionString);
                if (flight.registration != "YRRJC")
                    reason = "SqliteApi.UnitTest() failed on 2.09 weekly flight, unexpected tail registration " + flight.registration;
                else
                {
                    // A 2.10 executable must produce the template ending in a Password key.
                    api = vend(folder + "UltimateTraffic2_0210.exe");
                    connectionString = api.getConnectionString("blah");
                    if (connectionString != "Data Source=blah;Synchronous=Off;Page Size=8192;Pooling=True;Enlist=Y;Legacy Format=False;Password=;")
                    {
                        reason = "SqliteApi.UnitTest() failed on vend(UT2 V2.10), unexpected connection string " + connectionString;
                    }
                    else {
                        folder = @"C:\Users\Test User\Desktop\";
                        connectionString = api.getConnectionString(folder + "UT2Weekly_Official.0210.db");
                        // If no row has FlightID 0, flight comes back null and reading its
                        // registration throws.
                        flight = ReadFlightDatabaseForUnitTest(connectionString);
                        if (flight.registration != "YRCIK")
                            reason = "SqliteApi.UnitTest() failed on 2.10 weekly flight, unexpected tail registration " + flight.registration;
                        else
                        {
                            reason = null;
                        }
                    }
                }
            }

            return reason;
        }

        /// <summary>
        /// Reads only the row with FlightID 0 and returns null when that row is absent.
        /// </summary>
        private static Ut2DbFlightData ReadFlightDatabaseForUnitTest(string connectionString)
        {
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            Ut2DbFlightData ut2Flight = null;

            try
            {
                SQLiteCommand cmd;
                SQLiteDataReader reader;
                cmd = conn.CreateCommand();
                conn.Open();

                cmd.CommandText = "Select FlightNum, DepAirportICAO, ArrAirportICAO, DepTime, ArrTime, PrevFlightID, NextFlightID, CarrierCode, tailNumber from Flights where FlightID = 0";
                reader = cmd.ExecuteReader();
                // Read is called before HasRows, so HasRows is checked only after the reader has
                // moved to the first row.
                reader.Read();
                if (reader.HasRows)
                {
                    ut2Flight = new Ut2DbFlightData();
                    ut2Flight.dbId = 0;
                    ut2Flight.flightNumber = reader.GetString(0);
                    ut2Flight.depAirport = reader.GetString(1);
                    ut2Flight.arrAirport = reader.GetString(2);
                    // GetInt32 throws on a NULL column, so each column read here must hold a
                    // value.
                    ut2Flight.depTime = reader.GetInt32(3);
                    ut2Flight.arrTime = reader.GetInt32(4);
                    ut2Flight.prevDBFlightID = reader.GetInt32(5);
                    ut2Flight.nextDBFlightID = reader.GetInt32(6);
                    ut2Flight.carrierCode = reader.GetString(7);
                    ut2Flight.registration = reader.GetString(8);
                }
                return ut2Flight;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
        }

        /// <summary>
        /// Static method vends a SqlliteApi object, the object based on simulator version idenified
        /// from the path to the simulator application file passed as an argument
        /// </summary>
        /// <param name="path">
        /// Path to the Ultimate_Traffic2.exe executable file in the install directory of the simulator
        /// </param>
        /// <returns>
        /// SqliteApi object configured for the simulator version at path
        /// </returns>
        public static SqliteApi vend(string path)
        {
            // A null path is rejected first, before the file is read.
            if (path == null)
                throw new InvalidOperationException("ConnectionStringFactory.vend(): A value for the Ultimate Traffic 2 Executable path was not supplied.");

            // Reads the file's assembly version; a missing file or a file that is not an assembly
            // throws here.
            Version version = AssemblyName.GetAssemblyName(path).Version;

            // Any version above 2.9 counts as PASSWORD, for example 2.10 or 3.0, while 2.9 and
            // below count as NO_PASSWORD.
            if (version.Major > 2 || (version.Major == 2 && version.Minor > 9))
            {
                return new SqliteApi(Ut2RepositoryType.PASSWORD);
            }
            // Built-in pseudo-encryption in SQLite with no password
            else
                return new SqliteApi(Ut2RepositoryType.NO_PASSWORD);
        }
    }
}
