// Stand-in for Microsoft Jet through OLE DB (System.Data.OleDb), which needs Windows: the
// connection string's Data Source names an SQLite database file in place of the .mdb.
using System.Data.Common;
using Microsoft.Data.Sqlite;
using Stubs;

namespace System.Data.OleDb {
    public class OleDbConnection : StandInConnection {
        public OleDbConnection(string ConnectionString) : base(ConnectionString) {
        }
    }

    public class OleDbCommand : SqliteCommand {
        public OleDbCommand(string CommandText, OleDbConnection Connection) : base(CommandText, Connection) {
        }
    }

    public class OleDbDataAdapter : StandInDataAdapter {
        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        public OleDbDataAdapter(string SelectCommandText, OleDbConnection Connection) : base(SelectCommandText, Connection) {
        }

        public OleDbDataAdapter(string SelectCommandText, string ConnectionString)
            : base(SelectCommandText, new OleDbConnection(ConnectionString)) {
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs Args) {
            if (RowUpdating != null) {
                RowUpdating(this, Args);
            }
        }
    }

    public class OleDbCommandBuilder : DbCommandBuilder {
        public OleDbCommandBuilder(OleDbDataAdapter Adapter) {
            DataAdapter = Adapter;
        }

        protected override void ApplyParameterInfo(DbParameter Parameter, DataRow Row, StatementType Type, bool WhereClause) {
            // The base class sets Size to 0, which SQLite takes as a limit that empties strings.
            Parameter.Size = -1;
        }

        protected override string GetParameterName(int ParameterOrdinal) {
            return "@p" + ParameterOrdinal;
        }

        protected override string GetParameterName(string ParameterName) {
            return "@" + ParameterName;
        }

        protected override string GetParameterPlaceholder(int ParameterOrdinal) {
            return GetParameterName(ParameterOrdinal);
        }

        // The base class calls this before it stores a new adapter, so meeting the stored one
        // here means that one is being let go.
        protected override void SetRowUpdatingHandler(DbDataAdapter Adapter) {
            if (Adapter == DataAdapter) {
                ((OleDbDataAdapter)Adapter).RowUpdating -= OnRowUpdating;
            }
            else {
                ((OleDbDataAdapter)Adapter).RowUpdating += OnRowUpdating;
            }
        }

        private void OnRowUpdating(object Sender, RowUpdatingEventArgs Args) {
            RowUpdatingHandler(Args);
        }
    }
}
