using PELRENIX.STB.Utilities;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace Ut2SqliteInterface
{
    /// <summary>
    /// This class supports Ut2SqlitePreScheduleService and Ut2SqliteReporter
    /// It enumerates the flight ID ranges in each database, by inspecting the  
    /// UT2 Sqlite Database.  It will support multi-databases and also multi-database
    /// instances created by the simulator.  It should ensure that no two UT2 Databases 
    /// have the same flight IDs and that the entire 32 bit ranges are enumerated.
    /// </summary>
    [Obsolete ("Support for UT2 is no longer provided.", true)]
    public static class Ut2IdMapper
    {
        private const string DATABASE_FILTER = "*.db";
        /// <summary>
        /// Returns null when the runtime or the database folder is missing, or when every database
        /// is empty.
        /// </summary>
        public static Dictionary<string, Ut2SqliteData.ID_MAP> MakeMap()
        {
            FileHelper fileHelper = FileHelper.Instance;
            if (!fileHelper.isUt2RuntimeInstalled())
                return null;

            // Capture the single ut2 database folder as the first part of its full path
            if (!Directory.Exists(Ut2SqliteAgent.ut2DatabaseFolder))
                return null;

            // Initialize the first flight id of the mapping, the value that all other flightIds are offset from
            UInt32 rangeStart = 3500000000;
            // Stays null until a non-empty database is found, so callers must check for null as
            // well as for entries.
            Dictionary<string, Ut2SqliteData.ID_MAP> ids = null;

            // The order of the files returned decides which range each database gets, so a
            // different order changes the mapping.
            string[] databasePaths = Directory.GetFiles(Ut2SqliteAgent.ut2DatabaseFolder, DATABASE_FILTER);

            foreach (string databasePath in databasePaths)
            {
                string connectionString = SqliteApiSingleton.Instance.getApi().getConnectionString(databasePath);
                SQLiteConnection conn = new SQLiteConnection(connectionString);
                try
                {
                    SQLiteDataReader reader;
                    UInt32 rangeEnd;

                    try
                    {
                        conn.Open();
                        SQLiteCommand cmd = conn.CreateCommand();

                        cmd.CommandText = "SELECT COUNT(*) from flights";
                        reader = cmd.ExecuteReader();
                    }   
                    catch (SQLiteException e)
                    {
                        throw new InvalidOperationException(string.Format("Ut2IdMapper.MakeMap: An exception while trying to read the flights table in database {0}.", databasePath), e);
                    }

                    reader.Read();
                    if (!reader.HasRows)
                        throw new InvalidOperationException(string.Format("Ut2IdMapper.MakeMap: UT2 Database {0} did not return a row count for select count.", databasePath));
                    // The count is read as an Int32 and then cast, so a negative value would wrap
                    // around.
                    UInt32 recordCount = (UInt32)reader.GetInt32(0);

                    // Empty databases (no imports) will have no rows in the flights table
                    if (recordCount == 0)
                        continue; 

                    SQLiteCommand cmd2 = conn.CreateCommand();

                    // The range width comes from the highest FlightID and not from the row count,
                    // so gaps in the IDs still fit in the range.
                    cmd2.CommandText = "SELECT MAX(flightId) from flights";
                    reader = cmd2.ExecuteReader();

                    reader.Read();
                    if (!reader.HasRows)
                        throw new InvalidOperationException(string.Format("Ut2IdMapper.MakeMap: UT2 Database {0} did not return a row count for select max.", databasePath));

                    if (ids == null)
                        ids = new Dictionary<string, Ut2SqliteData.ID_MAP>();

                    UInt32 count = 0;
                    try
                    {
                        // A NULL maximum can throw InvalidCastException, which is wrapped with the
                        // database path.
                        count = (UInt32)reader.GetInt32(0);
                    }
                    catch (InvalidCastException e)
                    {
                        throw new InvalidOperationException(string.Format("An error occurred reading UT2 database {0}.", databasePath), e);
                    }
                    // The end is inclusive; for example a start of 3500000000 and a maximum ID of
                    // 99 gives 3500000000 to 3500000099, and the next range starts at 3500000100.
                    rangeEnd = rangeStart + count;

                    Ut2SqliteData.ID_MAP idMap = new Ut2SqliteData.ID_MAP(rangeStart, rangeEnd);
                    // Add throws if two paths share a file name.
                    ids.Add(Path.GetFileName(databasePath), idMap);
                    // Move the start of the next range
                    rangeStart = rangeEnd + 1;
                    if (rangeStart > 3999999999 || rangeStart < 3500000000)
                        throw new InvalidOperationException(string.Format("Ut2IdMapper.MakeMap: All UT2 schedule IDs have been used ({0}).", rangeStart));
                }
                finally
                {
                    if (conn != null)
                        conn.Close();
                }
            }
            return ids;
        }
    }
}
