// Stand-in for Oracle.ManagedDataAccess.Client.OracleConnection (Oracle's ADO.NET client, which no
// registry serves for net48). It keeps the connection string and state like any DbConnection, but
// there is no Oracle client here: opening it fails, so nothing runs against a pretend database.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : DbConnection
    {
        private string _database = "";

        public OracleConnection()
        {
        }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database => _database;

        public override string DataSource
        {
            get
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? "" };
                return builder.TryGetValue("Data Source", out var value) ? Convert.ToString(value) : "";
            }
        }

        public override string ServerVersion => "";

        public override ConnectionState State => ConnectionState.Closed;

        public override void ChangeDatabase(string databaseName)
        {
            _database = databaseName;
        }

        public override void Close()
        {
        }

        public override void Open()
        {
            throw new InvalidOperationException("No hay cliente de Oracle en esta instalación; configure otro gestor de base de datos.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("La conexión de Oracle no está abierta.");
        }

        protected override DbCommand CreateDbCommand()
        {
            throw new InvalidOperationException("La conexión de Oracle no está abierta.");
        }
    }
}
