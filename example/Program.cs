using System;
using System.Data;
using MyDatabaseLibrary;

namespace Example {
    public static class Program {
        /// <summary>
        /// Asks for a connection, runs each statement given on the command line and prints the
        /// database's tables.
        /// </summary>
        public static void Main(string[] args) {
            MySqlData SqlData = new MySqlData();
            MyDatabase.GenerateConnectionString(ref SqlData);
            // A cancelled dialog sets no connection.
            if (SqlData.MyConnectionString == null) {
                return;
            }
            foreach (string Sql in args) {
                SqlData.MySQLString = Sql;
                if (Sql.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase)) {
                    foreach (DataRow Row in MyDatabase.GetDataTable(SqlData).Rows) {
                        Console.WriteLine(string.Join("\t", Row.ItemArray));
                    }
                }
                else {
                    MyDatabase.RunSqlCommands(SqlData);
                }
            }
            Console.WriteLine("Tables:");
            foreach (DataRow Row in MyDatabase.GetDataBaseSchema(SqlData).Rows) {
                Console.WriteLine(Row["TABLE_NAME"]);
            }
        }
    }
}
