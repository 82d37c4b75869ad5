using System.IO;
using SQLite;
using StandIn;

namespace MivaRio.Host
{
    /// <summary>The app's iSQLite on this machine: one SQLite file per database name in the phone's data folder.</summary>
    public class SQLiteService : iSQLite
    {
        static string PathOf(string sqliteFilename) => Path.Combine(Phone.Folder("Databases"), sqliteFilename + ".db3");

        public SQLiteConnection GetConnection(string sqliteFilename) => new SQLiteConnection(PathOf(sqliteFilename));

        public bool CheckConnection(string sqliteFilename)
        {
            try
            {
                using (var connection = GetConnection(sqliteFilename))
                    return connection.ExecuteScalar<int>("select 1") == 1;
            }
            catch (SQLiteException)
            {
                return false;
            }
        }
    }
}
