// Stand-in for the Windows Data Link dialog (the COM components MSDASC and ADODB), which these
// machines lack: instead of showing the dialog it reads one OLE DB connection string from
// standard input.
using System;
using System.Data.Common;

namespace ADODB {
    public class Connection {
        public string Provider { get; set; }
        public string ConnectionString { get; set; }
    }
}

namespace MSDASC {
    public class DataLinksClass {
        /// <summary>
        /// Returns an ADODB.Connection for the line read, or null at the end of input, as the
        /// dialog returns null when the user cancels it.
        /// </summary>
        public object PromptNew() {
            // The prompt goes to standard error so that standard output keeps only results.
            Console.Error.Write("OLE DB connection string: ");
            string Line = Console.ReadLine();
            if (Line == null) {
                return null;
            }
            DbConnectionStringBuilder Pairs = new DbConnectionStringBuilder();
            Pairs.ConnectionString = Line;
            object Provider;
            Pairs.TryGetValue("Provider", out Provider);
            ADODB.Connection Conn = new ADODB.Connection();
            Conn.Provider = (string)Provider;
            Conn.ConnectionString = Line;
            return Conn;
        }
    }
}
