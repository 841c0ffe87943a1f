using System.Collections.Generic;
using Common.DataBases;
using Common.Enum;
using DataMigrations.Impl;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

namespace Tests.DataMigrations
{
    public class DBMigrationImplTests
    {
        /// <summary>
        /// The program's migration entry builds the schema on an empty MariaDB database: the
        /// tables that the part 001 repositories query are there afterwards.
        /// </summary>
        [Fact]
        public void Migration_EmptyMariaDb_CreatesTheTablesTheRepositoriesQuery()
        {
            var connectionString = TestDatabase.Fresh("test014_migraciones");
            var migracion = new DBMigrationImpl();

            migracion.migration(new ParametrosSqlConnection { conType = TypeDB.Mysql, ConnectionStrings = connectionString }, null);

            Assert.True(migracion.isCorrect());
            var tablas = Tablas(connectionString);
            foreach (var tabla in new[] { "cfdi_sat", "Comprobantes", "Conceptos", "cfdi_local", "cfdi_todos", "CartaPorteMercancias", "Premios", "comercioDestinatarios", "comercioDestinatarioDomicilio", "PagoTrasladosDR" })
                Assert.Contains(tabla, tablas, System.StringComparer.OrdinalIgnoreCase);
        }

        private static List<string> Tablas(string connectionString)
        {
            var tablas = new List<string>();
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE()";
                    using (var reader = command.ExecuteReader())
                        while (reader.Read()) tablas.Add(reader.GetString(0));
                }
            }
            return tablas;
        }
    }
}
