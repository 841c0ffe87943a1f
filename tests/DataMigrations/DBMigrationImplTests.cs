using System.Collections.Generic;
using Common.DataBases;
using Common.Enum;
using DataMigrations.Impl;
using FluentMigrator.Runner;
using Microsoft.Extensions.DependencyInjection;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

namespace Tests.DataMigrations
{
    public class DBMigrationImplTests
    {
        /// <summary>
        /// The program's migration entry builds the schema on an empty MariaDB database: the
        /// tables that the AccesoDatos repositories query are there afterwards, the waybill and
        /// withholding tables whose migrations need their version attribute and a foreign key name
        /// of their own among them.
        /// </summary>
        [Fact]
        public void Migration_EmptyMariaDb_CreatesTheTablesTheRepositoriesQuery()
        {
            var connectionString = TestDatabase.Fresh("test014_migraciones");
            var migracion = new DBMigrationImpl();

            migracion.migration(new ParametrosSqlConnection { conType = TypeDB.Mysql, ConnectionStrings = connectionString }, null);

            Assert.True(migracion.isCorrect());
            var tablas = Tablas(connectionString);
            foreach (var tabla in new[] { "cfdi_sat", "Comprobantes", "Conceptos", "cfdi_local", "cfdi_todos", "CartaPorteMercancias", "Premios", "comercioDestinatarios", "comercioDestinatarioDomicilio", "PagoTrasladosDR", "PagosTotales",
                "CartaPorteUbicacion", "CartaPorteMercanciasTransporteAereo", "CartaPorteMercanciasMercancia", "CartaPorteAutotransporteRemolque", "Enajenaciones" })
                Assert.Contains(tabla, tablas, System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Rolling the schema back to version 84 undoes the later migrations that only added or
        /// widened columns or dropped a foreign key without dropping their tables: a stored SAT
        /// listing row stays, and so do comercioReceptores and ConsultasWSSAT, of which 89 and 124
        /// alter only columns. The rollback then goes on to version 0, through 86, whose table 94
        /// leaves in place.
        /// </summary>
        [Fact]
        public void Rollback_MigrationsThatOnlyAlterTables_KeepTheRowsAndReachVersionZero()
        {
            var connectionString = TestDatabase.Fresh("test014_rollback");
            new DBMigrationImpl().migration(new ParametrosSqlConnection { conType = TypeDB.Mysql, ConnectionStrings = connectionString }, null);
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                var insert = new MySqlCommand("INSERT INTO cfdi_sat (UUID, Version, UUIDConsulta) VALUES (@UUID, @Version, @UUIDConsulta)", connection);
                insert.Parameters.AddWithValue("@UUID", "5A1C2E77-0000-4000-8000-000000000001");
                insert.Parameters.AddWithValue("@Version", "4.0");
                insert.Parameters.AddWithValue("@UUIDConsulta", "5A1C2E77-0000-4000-8000-000000000002");
                insert.ExecuteNonQuery();
            }
            var services = new ServiceCollection().AddFluentMigratorCore()
                .ConfigureRunner(rb => rb.AddMySql5().WithGlobalConnectionString(connectionString).ScanIn(typeof(DBMigrationImpl).Assembly).For.Migrations())
                .BuildServiceProvider(false);
            using (var scope = services.CreateScope())
            {
                var runner = scope.ServiceProvider.GetRequiredService<IMigrationRunner>();

                runner.MigrateDown(84);
                using (var connection = new MySqlConnection(connectionString))
                {
                    connection.Open();
                    Assert.Equal(1L, new MySqlCommand("SELECT COUNT(*) FROM cfdi_sat", connection).ExecuteScalar());
                }
                Assert.Contains("comercioReceptores", Tablas(connectionString), System.StringComparer.OrdinalIgnoreCase);
                Assert.Contains("ConsultasWSSAT", Tablas(connectionString), System.StringComparer.OrdinalIgnoreCase);

                runner.MigrateDown(0);
            }
            Assert.Equal(new[] { "VersionInfo" }, Tablas(connectionString), System.StringComparer.OrdinalIgnoreCase);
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
