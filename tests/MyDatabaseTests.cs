/*
 * Exercises MyDatabase end to end: the connection prompt, running statements, queries, the table
 * list and saving a DataSet, each against a new database file per test. The helpers build a
 * MySqlData and set its MySQLString before every call, because each MyDatabase call here takes its
 * statement from that shared object, not from a parameter. The prompt test feeds its input through
 * Console.In. The save test loads a DataSet through an OleClass and then hands that same OleClass,
 * table and MySqlData back as an object array for each update.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using MyDatabaseLibrary;
using Xunit;

namespace MyDatabaseLibrary.Tests {
    // One class, so that the tests that set Console.In never run in parallel with each other.
    public class MyDatabaseTests {
        private static MySqlData NewDatabase(DatabaseProvider Provider) {
            MySqlData SqlData = new MySqlData();
            SqlData.MyDatabaseProvider = Provider;
            // Every call makes its own temporary directory, so no two tests share a file. No
            // Provider pair is given, so the provider is only what is set above.
            SqlData.MyConnectionString = "Data Source=" + Path.Combine(Directory.CreateTempSubdirectory().FullName, "test.mdb");
            return SqlData;
        }

        private static void Run(MySqlData SqlData, string Sql) {
            SqlData.MySQLString = Sql;
            MyDatabase.RunSqlCommands(SqlData);
        }

        private static DataTable Query(MySqlData SqlData, string Sql) {
            SqlData.MySQLString = Sql;
            return MyDatabase.GetDataTable(SqlData);
        }

        [Theory]
        [InlineData("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=people.mdb", DatabaseProvider.MicrosoftJet, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=people.mdb")]
        [InlineData("Provider=SQLOLEDB.1;Initial Catalog=shop;Data Source=shop.db", DatabaseProvider.MicrosoftSQL, "Initial Catalog=shop;Data Source=shop.db")]
        // No line at all is the dialog cancelled: nothing is set.
        [InlineData("", (DatabaseProvider)0, null)]
        public void GenerateConnectionStringTakesTheProviderFromTheDataLink(string Line, DatabaseProvider Provider, string ConnectionString) {
            // Console.In belongs to the whole process, so the old reader is put back in finally
            // even when an assertion fails.
            TextReader In = Console.In;
            Console.SetIn(new StringReader(Line));
            try {
                MySqlData SqlData = new MySqlData();
                MyDatabase.GenerateConnectionString(ref SqlData);
                // For Jet the whole line is expected back, while for SQLOLEDB.1 the Provider pair
                // is expected to be dropped. An empty line gives a reader whose first ReadLine
                // returns null, so the prompt returns null and both values stay unset.
                Assert.Equal(Provider, SqlData.MyDatabaseProvider);
                Assert.Equal(ConnectionString, SqlData.MyConnectionString);
            }
            finally {
                Console.SetIn(In);
            }
        }

        [Theory]
        [InlineData(DatabaseProvider.MicrosoftJet)]
        [InlineData(DatabaseProvider.MicrosoftSQL)]
        public void RunSqlCommandsWritesWhatGetDataTableReads(DatabaseProvider Provider) {
            MySqlData SqlData = NewDatabase(Provider);
            Run(SqlData, "CREATE TABLE People (ID INTEGER PRIMARY KEY, Name TEXT)");
            Run(SqlData, "INSERT INTO People (Name) VALUES ('Ann'), ('Bob')");
            DataTable People = Query(SqlData, "SELECT Name FROM People ORDER BY ID");
            Assert.Equal(new object[] { "Ann", "Bob" }, People.Rows.Cast<DataRow>().Select(Row => Row["Name"]));
        }

        [Fact]
        public void GetDataTableRunsNothingForAnotherProvider() {
            MySqlData SqlData = NewDatabase(DatabaseProvider.MicrosoftJet);
            Run(SqlData, "CREATE TABLE People (Name TEXT)");
            // Only the provider changes after the table exists, so an empty result comes from the
            // provider choice, not from a missing table.
            SqlData.MyDatabaseProvider = DatabaseProvider.MySQL;
            DataTable People = Query(SqlData, "SELECT Name FROM People");
            Assert.Empty(People.Columns);
        }

        [Theory]
        [InlineData(DatabaseProvider.MicrosoftJet)]
        [InlineData(DatabaseProvider.MicrosoftSQL)]
        public void GetDataBaseSchemaNamesTheTables(DatabaseProvider Provider) {
            MySqlData SqlData = NewDatabase(Provider);
            // AUTOINCREMENT makes SQLite add sqlite_sequence, which the schema listing skips, so
            // only the table and the view remain, sorted by name: "Names VIEW", then "People
            // TABLE".
            Run(SqlData, "CREATE TABLE People (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT)");
            Run(SqlData, "CREATE VIEW Names AS SELECT Name FROM People");
            DataTable Tables = MyDatabase.GetDataBaseSchema(SqlData);
            Assert.Equal(new[] { "Names VIEW", "People TABLE" },
                Tables.Rows.Cast<DataRow>().Select(Row => Row["TABLE_NAME"] + " " + Row["TABLE_TYPE"]));
        }

        [Fact]
        public void DBUpdateDataSetSavesAddedChangedAndDeletedRows() {
            MySqlData SqlData = NewDatabase(DatabaseProvider.MicrosoftJet);
            Run(SqlData, "CREATE TABLE People (ID INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, Name TEXT)");
            Run(SqlData, "INSERT INTO People (Name) VALUES ('Ann'), ('Bob'), ('Cy')");
            SqlData.MySQLString = "SELECT ID, Name FROM People";
            OleClass OleStuff = new OleClass();
            DataSet DS = new DataSet();
            MyDatabase.DBLoadDataSet(ref OleStuff, ref DS, SqlData, "People");
            DataTable People = DS.Tables["People"];
            // Rows.Find and the null ID passed to Rows.Add below both rely on this key and its
            // auto-increment flag.
            Assert.Equal("ID", Assert.Single(People.PrimaryKey).ColumnName);
            Assert.True(People.PrimaryKey[0].AutoIncrement);

            People.Rows.Add(null, "Dee");
            // SQLite INTEGER values load as long, hence 2L as the key.
            People.Rows.Find(2L)["Name"] = "Bea";
            // The first save writes the added and the changed row, and the second writes the
            // delete. That leaves Bea, Cy, Dee in ID order.
            MyDatabase.DBUpdateDataSet(new object[] { OleStuff, People, SqlData });
            People.Rows.Find(1L).Delete();
            MyDatabase.DBUpdateDataSet(new object[] { OleStuff, People, SqlData });

            DataTable Saved = Query(SqlData, "SELECT Name FROM People ORDER BY ID");
            Assert.Equal(new object[] { "Bea", "Cy", "Dee" }, Saved.Rows.Cast<DataRow>().Select(Row => Row["Name"]));

            // Someone else deletes the row, so saving the change to it is a concurrency violation,
            // after which the connection must be closed again.
            Run(SqlData, "DELETE FROM People WHERE Name = 'Cy'");
            People.Rows.Find(3L)["Name"] = "Cyd";
            // Query last changed MySQLString, so it is set back to the select the DataSet was
            // loaded with.
            SqlData.MySQLString = "SELECT ID, Name FROM People";
            Assert.Throws<DBConcurrencyException>(() => MyDatabase.DBUpdateDataSet(new object[] { OleStuff, People, SqlData }));
            Assert.Equal(ConnectionState.Closed, OleStuff.OleConn.State);
        }
    }
}
