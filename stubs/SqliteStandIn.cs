// The part shared by the stand-ins for Jet through OLE DB and for SQL Server through SqlClient,
// neither of which these machines have: both hand on to an SQLite database file, named by the
// connection string's Data Source, through Microsoft.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace Stubs {
    public class StandInConnection : SqliteConnection {
        public StandInConnection(string ConnectionString) : base(ToSqlite(ConnectionString)) {
        }

        // Only Data Source means anything to SQLite; the provider's other pairs are dropped.
        private static string ToSqlite(string ConnectionString) {
            DbConnectionStringBuilder Pairs = new DbConnectionStringBuilder();
            Pairs.ConnectionString = ConnectionString;
            object DataSource;
            if (!Pairs.TryGetValue("Data Source", out DataSource)) {
                throw new ArgumentException("The connection string names no Data Source.");
            }
            SqliteConnectionStringBuilder Sqlite = new SqliteConnectionStringBuilder();
            Sqlite.DataSource = (string)DataSource;
            return Sqlite.ToString();
        }

        /// <summary>
        /// "Tables" gives a row per table and view, named as in the OLE DB schema; SQLite's own
        /// tables are left out.
        /// </summary>
        public override DataTable GetSchema(string CollectionName) {
            if (CollectionName != "Tables") {
                return base.GetSchema(CollectionName);
            }
            DataTable Tables = new DataTable("Tables");
            using (SqliteCommand Command = CreateCommand()) {
                Command.CommandText = "SELECT name AS TABLE_NAME, upper(type) AS TABLE_TYPE FROM sqlite_master " +
                    "WHERE type IN ('table', 'view') AND substr(name, 1, 7) <> 'sqlite_' ORDER BY name";
                using (SqliteDataReader Reader = Command.ExecuteReader()) {
                    Tables.Load(Reader);
                }
            }
            return Tables;
        }
    }

    public class StandInDataAdapter : DbDataAdapter {
        public StandInDataAdapter(string SelectCommandText, SqliteConnection Connection) {
            SelectCommand = new SqliteCommand(SelectCommandText, Connection);
        }
    }
}
