/*
 * Carries database connection settings as plain settable properties with no validation. A new
 * instance starts with conType set to Sqlite and DatabaseSqlite copied from the private static
 * default file name.
 */
using Common.Enum;

namespace Common.DataBases {
    public class ParametrosSqlConnection {

        public TypeDB conType { get; set; } = TypeDB.Sqlite;
        private static string sqlDbFileName { get; set; } = "CFD.db";

        public string DataSource { get; set; }

        public string UserID { get; set; }

        public string Password { get; set; }

        public string Port { get; set; }

        public string Database { get; set; }

        public string ConnectionStrings { get; set; }

        public string PathSqlite { get; set; }

        /// <summary>
        /// The value is copied once per instance from sqlDbFileName, so changing this property
        /// later leaves the static default unchanged.
        /// </summary>
        public string DatabaseSqlite { get; set; } = sqlDbFileName;

        public ParametrosSqlConnection() { }

    }
}
