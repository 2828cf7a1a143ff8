/*
 * Runs SQL against a Jet (OLE DB) or SQL Server database and reads query results or table lists
 * into DataTables. Which of the two is used depends on the provider held in a MySqlData.
 * GenerateConnectionString fills a MySqlData from the OLE DB Data Link dialog, and the other
 * methods read its connection string, SQL text and provider. DBLoadDataSet and DBUpdateDataSet
 * share an OleClass, and the load must run first because the update reuses the connection that the
 * load stored.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using ADODB;
using MSDASC;

namespace MyDatabaseLibrary {
    public static class MyDatabase {
        /// <summary>
        /// Any provider other than MicrosoftJet goes through SqlClient, including MySQL, Oracle and
        /// the zero default. The connection is opened before the try, so a failed Open leaves
        /// nothing to close, while a failing command still closes it.
        /// </summary>
        public static void RunSqlCommands(MySqlData _MySQLData) {
            if (_MySQLData.MyDatabaseProvider == DatabaseProvider.MicrosoftJet) {

                OleDbConnection MyConnection = new OleDbConnection(_MySQLData.MyConnectionString);
                OleDbCommand MyCommand = new OleDbCommand(_MySQLData.MySQLString,
                    MyConnection);
                MyCommand.Connection.Open();

                try {
                    MyCommand.ExecuteNonQuery();
                }
                finally {
                    MyCommand.Connection.Close();
                }
            }
            else {
                SqlConnection MyConnection = new SqlConnection(_MySQLData.MyConnectionString);
                SqlCommand MyCommand = new SqlCommand(_MySQLData.MySQLString,
                    MyConnection);
                MyCommand.Connection.Open();

                try {
                    MyCommand.ExecuteNonQuery();
                }
                finally {
                    MyCommand.Connection.Close();
                }
            }
        }

        public static void GenerateConnectionString(ref MySqlData _MySqlData) {
            DataLinksClass DataLinks = new DataLinksClass();

            Connection Conn = (Connection)DataLinks.PromptNew();
            // PromptNew returns null when the user cancels; the caller's data is left as it was.
            if (Conn == null) {
                return;
            }

            // Only this exact provider string counts as Jet, and its OLE DB string is kept whole
            // because OleDbConnection needs the Provider entry.
            if (Conn.Provider == "Microsoft.Jet.OLEDB.4.0") {
                _MySqlData.MyDatabaseProvider = DatabaseProvider.MicrosoftJet;
                _MySqlData.MyConnectionString = Conn.ConnectionString;
            }
            else {
                // Every other provider chosen in the dialog is recorded as MicrosoftSQL.
                _MySqlData.MyDatabaseProvider = DatabaseProvider.MicrosoftSQL;
                _MySqlData.MyConnectionString = Conn.ConnectionString;
                // Drops everything up to and including the first semicolon, because SqlConnection
                // does not accept a Provider keyword. For example, "Provider=SQLOLEDB.1;Integrated
                // Security=SSPI" has its semicolon at index 19, so the result starts at 20 and
                // reads "Integrated Security=SSPI". With no semicolon, IndexOf gives -1 and the
                // whole string is kept.
                _MySqlData.MyConnectionString = _MySqlData.MyConnectionString.Substring(_MySqlData.MyConnectionString.IndexOf(";") + 1, _MySqlData.MyConnectionString.Length - (_MySqlData.MyConnectionString.IndexOf(";") + 1));
            }
        }

        /// <summary>
        /// The adapters open and close the connection themselves during Fill. A provider other than
        /// Jet or MicrosoftSQL returns an empty table with no columns.
        /// </summary>
        public static DataTable GetDataTable(MySqlData _MySQLData) {
            DataTable DT = new DataTable();
            if (_MySQLData.MyDatabaseProvider == DatabaseProvider.MicrosoftJet) {
                OleDbDataAdapter OleDBAdapter = new OleDbDataAdapter(_MySQLData.MySQLString, _MySQLData.MyConnectionString);
                OleDBAdapter.Fill(DT);
            }
            else if (_MySQLData.MyDatabaseProvider == DatabaseProvider.MicrosoftSQL) {
                SqlDataAdapter SqlAdapter = new SqlDataAdapter(_MySQLData.MySQLString, _MySQLData.MyConnectionString);
                SqlAdapter.Fill(DT);
            }
            return DT;
        }

        /// <summary>
        /// Returns the rows of the connection's "Tables" schema collection, and an empty table for
        /// any other provider.
        /// </summary>
        public static DataTable GetDataBaseSchema(MySqlData _MySQLData) {
            DataTable DT = new DataTable();
            if (_MySQLData.MyDatabaseProvider == DatabaseProvider.MicrosoftJet) {
                OleDbConnection OleConn = new OleDbConnection(_MySQLData.MyConnectionString);
                OleConn.Open();
                DT = OleConn.GetSchema("Tables");
                OleConn.Close();
            }
            else if (_MySQLData.MyDatabaseProvider == DatabaseProvider.MicrosoftSQL) {
                SqlConnection SqlConn = new SqlConnection(_MySQLData.MyConnectionString);
                SqlConn.Open();
                DT = SqlConn.GetSchema("Tables");
                SqlConn.Close();
            }
            return DT;
        }

        /*Data functions start here*/
        public static void DBLoadDataSet(ref OleClass OleStuff, ref DataSet DS, MySqlData SqlData, string TableName) {
            // Stores the connection, adapter and builder in the caller's OleClass so that
            // DBUpdateDataSet can reuse the connection. The provider field is not checked, so the
            // connection string must be an OLE DB one.
            OleStuff.OleConn = new OleDbConnection(SqlData.MyConnectionString);
            OleStuff.OleAdpt = new OleDbDataAdapter(SqlData.MySQLString, OleStuff.OleConn);
            OleStuff.OleCommBld = new OleDbCommandBuilder(OleStuff.OleAdpt);
            // AddWithKey brings the primary key into the DataSet table along with the columns.
            OleStuff.OleAdpt.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
            OleStuff.OleAdpt.Fill(DS, TableName);
        }

        /// <summary>
        /// Expects the OleClass at index 0, the DataTable at 1 and the MySqlData at 2, and any
        /// other layout fails the casts.
        /// </summary>
        public static void DBUpdateDataSet(object[] DataObjects) {
            OleClass OleStuff = (OleClass)DataObjects[0];
            DataTable DT = (DataTable)DataObjects[1];
            MySqlData SqlData = (MySqlData)DataObjects[2];

            // A new adapter and builder replace those from the load and are built from the SQL
            // text in the passed MySqlData.
            OleStuff.OleAdpt = new OleDbDataAdapter(SqlData.MySQLString, OleStuff.OleConn);
            OleStuff.OleCommBld = new OleDbCommandBuilder(OleStuff.OleAdpt);
            // The insert command is created and assigned explicitly, and its connection is opened
            // by hand so that Update runs on that open connection; it is closed even when Update
            // fails, so that a later call can open it again.
            OleStuff.OleAdpt.InsertCommand = OleStuff.OleCommBld.GetInsertCommand();
            OleStuff.OleAdpt.InsertCommand.Connection = OleStuff.OleConn;
            OleStuff.OleAdpt.InsertCommand.Connection.Open();
            try {
                // Update sends each added, changed or deleted row of DT and then accepts those
                // changes.
                OleStuff.OleAdpt.Update(DT);
            }
            finally {
                OleStuff.OleAdpt.InsertCommand.Connection.Close();
            }
        }

    }
    public class MySqlData {
        private string _MyConnectionString = default;
        private string _MySQLString = default;
        /// <summary>
        /// DatabaseProvider starts at 1, so this default of 0 matches no member. GetDataTable and
        /// GetDataBaseSchema return an empty table for it, while RunSqlCommands takes the SqlClient
        /// branch.
        /// </summary>
        private DatabaseProvider _MyDatabaseProvider = default;

        public string MyConnectionString {
            get { return _MyConnectionString; }
            set { _MyConnectionString = value; }
        }
        public string MySQLString {
            get { return _MySQLString; }
            set { _MySQLString = value; }
        }
        public DatabaseProvider MyDatabaseProvider {
            get { return _MyDatabaseProvider; }
            set { _MyDatabaseProvider = value; }
        }
    }

    /// <summary>
    /// Holds the OLE DB objects that DBLoadDataSet creates and DBUpdateDataSet reuses.
    /// </summary>
    public class OleClass {
        private OleDbConnection _OleConn = default;
        private OleDbDataAdapter _OleAdpt = default;
        private OleDbCommandBuilder _OleCommBld = default;

        public OleDbConnection OleConn {
            get { return _OleConn; }
            set { _OleConn = value; }
        }
        public OleDbDataAdapter OleAdpt {
            get { return _OleAdpt; }
            set { _OleAdpt = value; }
        }
        public OleDbCommandBuilder OleCommBld {
            get { return _OleCommBld; }
            set { _OleCommBld = value; }
        }
    }
}
