/*
 * Lazily builds one shared holder whose constructor asks the file helper for the path that
 * getUt2SimFile returns and creates the SQLite API from it; callers reach that API through
 * Instance then getApi.
 */
using PELRENIX.STB.Utilities;
using System;

namespace Ut2SqliteInterface
{
    /// <summary>
    /// The true flag makes any reference to this class a compile error.
    /// </summary>
    [Obsolete("Support for UT2 is no longer provided.",true)]
    public class SqliteApiSingleton
    {
        private static SqliteApiSingleton instance;
        private SqliteApiSingleton()
        {
            FileHelper fh = FileHelperFactory.Vend();
            string databaseFilePath = fh.getUt2SimFile("UltimateTraffic2.exe");
            api = SqliteApiFactory.vend(databaseFilePath);
        }
        public static SqliteApiSingleton Instance 
        {
            get {
                // Only the first access runs the constructor, so the path lookup and API creation
                // happen once.
                if (instance == null)
                    instance = new SqliteApiSingleton();
                return instance;
            }
        }
        public SqliteApi getApi()
        {
            return api;
        }
        private SqliteApi api;
    }
}
