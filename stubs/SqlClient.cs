// Stand-in for SQL Server through SqlClient (System.Data.SqlClient): no SQL Server can be had
// here, so the connection string's Data Source names an SQLite database file instead.
using Microsoft.Data.Sqlite;
using Stubs;

namespace System.Data.SqlClient {
    public class SqlConnection : StandInConnection {
        public SqlConnection(string ConnectionString) : base(ConnectionString) {
        }
    }

    public class SqlCommand : SqliteCommand {
        public SqlCommand(string CommandText, SqlConnection Connection) : base(CommandText, Connection) {
        }
    }

    public class SqlDataAdapter : StandInDataAdapter {
        public SqlDataAdapter(string SelectCommandText, string ConnectionString)
            : base(SelectCommandText, new SqlConnection(ConnectionString)) {
        }
    }
}
