/*
 * Round-trip tests for the tax repositories against a MySQL database. Each test gets a connection
 * string from TestDatabase.Fresh and builds a Configuracion that points at the same host, database
 * and user. It then opens one MySqlConnection, creates the tables it needs by hand, and passes
 * that open connection and the configuration to each repository it builds. Rows are written with
 * add and changed with update, then read back through the repository's own finders. The first test
 * checks that every field survives the trip. The other two check that update touches only the
 * intended row when other rows share the same UUID.
 */
using System.Linq;
using AccesoDatos.Repositorios;
using AccesoDatos.Repositorios.Pagos;
using Common.src.Entidades.Pago;
using Common.src.Entidades;
using Common.src.Entidades.ImpuestosLocales;
using AccesoDatos.src.Repositorios.Impuestos_locales;
using Common.src.Model.Configuraciones;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

namespace Tests.AccesoDatos
{
    /// <summary>
    /// Each test builds its own tables through a raw command before touching a repository, so the
    /// repositories under test never create schema themselves here.
    /// </summary>
    public class ImpuestoRepositoryTests
    {
        [Fact]
        public void ImpuestoWrittenThroughTheRepositoryIsReadBackByUUID()
        {
            // The database name is unique to this test, so its tables cannot meet those of the
            // other tests. The same name goes both to TestDatabase.Fresh and to Server.Database,
            // which keeps the connection string and the configuration on one database.
            const string database = "t001_impuestos";
            var cadena = TestDatabase.Fresh(database);
            // The repository receives this configuration along with the open connection, so its
            // server fields are set to the same host, port 3306, user and password that
            // TestDatabase supplies.
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;

            using (var connection = new MySqlConnection(cadena))
            {
                // The connection must be open and the table created before the repository is built
                // and used, because add and findOne run on this same connection.
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // Columns as the DataMigrations migration "Impuestos" creates them.
                    cmd.CommandText = "CREATE TABLE Impuestos (IdGuidImpuesto VARCHAR(37) NOT NULL PRIMARY KEY, " +
                        "TotalImpuestosRetenidos DECIMAL(15,6) NOT NULL, TotalImpuestosTrasladados DECIMAL(15,6) NOT NULL, " +
                        "UUID VARCHAR(36) NOT NULL, Procedencia VARCHAR(2) NULL, IdGuidComprobante VARCHAR(36) NOT NULL)";
                    cmd.ExecuteNonQuery();
                }

                var repository = new ImpuestoRepository(connection, configuracion);
                // 16.5 and 1.25 are exact in binary floating point and fit DECIMAL(15,6) without
                // rounding, so the exact double comparisons after the read-back hold.
                var impuesto = new Impuesto
                {
                    IdGuidImpuesto = "0b7e3f1a-5c2d-4e8f-9a61-3d2c1b0a9f87",
                    TotalImpuestosTrasladados = 16.5,
                    TotalImpuestosRetenidos = 1.25,
                    IdGuidComprobante = "6f1d2c3b-4a59-4e8d-b7c6-a5f4e3d2c1b0",
                    Procedencia = "L",
                    UUID = "9F86D081-884C-4D63-9F08-B2E3A1C4D5E6",
                };

                // A single row is written, so add is expected to report 1.
                Assert.Equal(1, repository.add(impuesto));

                // The UUID is stored and searched in one case (ConvertToLower.UUID), so the
                // lower-case form finds the row.
                var leido = repository.findOne(" 9f86d081-884c-4d63-9f08-b2e3a1c4d5e6");
                Assert.NotNull(leido);
                // The row comes back with the UUID in the upper case it was written in, even
                // though it was looked up in lower case.
                Assert.Equal("9F86D081-884C-4D63-9F08-B2E3A1C4D5E6", leido.UUID);
                Assert.Equal(16.5, leido.TotalImpuestosTrasladados);
                Assert.Equal(1.25, leido.TotalImpuestosRetenidos);
                Assert.Equal("6f1d2c3b-4a59-4e8d-b7c6-a5f4e3d2c1b0", leido.IdGuidComprobante);
                Assert.Equal("L", leido.Procedencia);
            }
        }

        [Fact]
        public void UpdatingOneTaxRowOfAPaymentLeavesItsOtherTaxRowsAsTheyWere()
        {
            // Its own database name keeps these payment tax tables apart from the other tests.
            const string database = "t001_pagoimpuestos";
            var cadena = TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;
            // Every row below shares this UUID, payment key "p1" and origin "2". Within each table
            // only the tax code tells the rows apart.
            const string uuid = "cccccccc-0000-0000-0000-000000000001";

            using (var connection = new MySqlConnection(cadena))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // Columns as the DataMigrations migrations of the payment taxes create them
                    // (with Base from migration 118), without the foreign keys to PagoImpuesto.
                    cmd.CommandText =
                        "CREATE TABLE PagoImpuestosTrasladados (IdPagoImpuestoTraslado INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Impuesto VARCHAR(10) NOT NULL, " +
                        "TipoFactor VARCHAR(10) NOT NULL, TasaCouta VARCHAR(30) NOT NULL, Importe DECIMAL(15,6) NOT NULL, UUID VARCHAR(36) NOT NULL, " +
                        "Procedencia VARCHAR(2), IdGuidPagoImpuesto VARCHAR(37) NOT NULL, Base DECIMAL(15,6)); " +
                        "CREATE TABLE PagoImpuestosRetenidos (IdPagoImpuestoRetenido INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Impuesto VARCHAR(10) NOT NULL, " +
                        "Importe DECIMAL(15,6) NOT NULL, UUID VARCHAR(36) NOT NULL, Procedencia VARCHAR(2), IdGuidPagoImpuesto VARCHAR(37) NOT NULL)";
                    cmd.ExecuteNonQuery();
                }

                // One payment with IVA at 16 % and IEPS at 8 % transferred, and ISR and IVA withheld.
                var trasladados = new PagoImpuestoTrasladadoRepository(connection, configuracion);
                // Two transferred taxes of the same payment are stored, codes 002 and 003 with
                // amounts 16 and 8.
                trasladados.add(new PagoImpuestoTrasladado { Impuesto = "002", TipoFactor = "Tasa", TasaCouta = "0.160000", Importe = 16, Base = 100, Procedencia = "2", IdGuidPagoImpuesto = "p1", UUID = uuid });
                trasladados.add(new PagoImpuestoTrasladado { Impuesto = "003", TipoFactor = "Tasa", TasaCouta = "0.080000", Importe = 8, Base = 100, Procedencia = "2", IdGuidPagoImpuesto = "p1", UUID = uuid });
                // The update carries code 002 with amount 32 and base 200. Only the row with that
                // code may change: if update picked rows by payment, UUID and origin alone, the
                // 003 row would also read 32.
                Assert.True(trasladados.update(new PagoImpuestoTrasladado { Impuesto = "002", TipoFactor = "Tasa", TasaCouta = "0.160000", Importe = 32, Base = 200, Procedencia = "2", IdGuidPagoImpuesto = "p1", UUID = uuid }));
                // Each row is reduced to "code amount" and the strings are sorted, so the check
                // does not depend on the order the finder returns rows. The expected pair is 002
                // at 32 and 003 still at 8.
                Assert.Equal(new[] { "002 32", "003 8" },
                    trasladados.findAnyByUUIRelacionAndUUIDAndProcedencia("p1", uuid, "2").Select(t => t.Impuesto + " " + t.Importe).OrderBy(t => t).ToArray());

                // The withheld taxes repeat the same check on their own table: codes 001 and 002
                // with amounts 10 and 11.
                var retenidos = new PagoImpuestoRetenidoRepository(connection, configuracion);
                retenidos.add(new PagoImpuestoRetenido { Impuesto = "001", Importe = 10, Procedencia = "2", IdGuidPagoImpuesto = "p1", UUID = uuid });
                retenidos.add(new PagoImpuestoRetenido { Impuesto = "002", Importe = 11, Procedencia = "2", IdGuidPagoImpuesto = "p1", UUID = uuid });
                // Only code 001 is updated, to 20. The 002 row must stay at 11.
                Assert.True(retenidos.update(new PagoImpuestoRetenido { Impuesto = "001", Importe = 20, Procedencia = "2", IdGuidPagoImpuesto = "p1", UUID = uuid }));
                // The sorted strings expect "001 20" and "002 11".
                Assert.Equal(new[] { "001 20", "002 11" },
                    retenidos.findAnyByUUIRelacionAndUUIDAndProcedencia("p1", uuid, "2").Select(t => t.Impuesto + " " + t.Importe).OrderBy(t => t).ToArray());
            }
        }

        [Fact]
        public void UpdatingTheLocalTaxesOfOneOriginLeavesTheSameInvoicesRowsOfTheOtherOriginAsTheyWere()
        {
            // Its own database name keeps the local tax tables apart from the other tests.
            const string database = "t001_impuestoslocales";
            var cadena = TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;
            // Both origins use this one UUID, so the origin (Procedencia) is the only thing that
            // separates their rows.
            const string uuid = "dddddddd-0000-0000-0000-000000000001";

            using (var connection = new MySqlConnection(cadena))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // Columns as the DataMigrations migrations 41 and 42 create them, without the
                    // foreign keys to Comprobantes and ImpuestosLocales.
                    cmd.CommandText =
                        "CREATE TABLE ImpuestosLocales (IdGuidImpuestoLocal VARCHAR(36) NOT NULL PRIMARY KEY, Version VARCHAR(4), " +
                        "TotalImpuestosTrasladados DECIMAL(15,6), TotalImmpuestosRetenidos DECIMAL(15,6), UUID VARCHAR(36) NOT NULL, " +
                        "Procedencia VARCHAR(2), IdGuidComprobante VARCHAR(36) NOT NULL); " +
                        "CREATE TABLE ImpuestosRetenidosLocales (IdImpuestoRetenidoLocal INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Impuesto VARCHAR(100) NOT NULL, " +
                        "Tasa VARCHAR(50), Importe DECIMAL(15,6), UUID VARCHAR(36) NOT NULL, Procedencia VARCHAR(2), IdGuidImpuestoLocal VARCHAR(36) NOT NULL)";
                    cmd.ExecuteNonQuery();
                }

                // One invoice in the SAT listing (1) and in the local listing (2).
                var locales = new ImpuestoLocalRepository(connection, configuracion);
                // The same invoice UUID is stored once with origin "1" and once with origin "2",
                // each with 5 withheld.
                locales.add(new ImpuestosLocales { IdGuidImpuestoLocal = "il1", Version = "1.0", TotalImmpuestosRetenidos = 5, Procedencia = "1", IdGuidComprobante = "c1", UUID = uuid });
                locales.add(new ImpuestosLocales { IdGuidImpuestoLocal = "il2", Version = "1.0", TotalImmpuestosRetenidos = 5, Procedencia = "2", IdGuidComprobante = "c2", UUID = uuid });
                // The update names origin "2" and raises the total to 7. The origin "1" row must
                // keep 5, which fails if update matches by UUID alone.
                Assert.True(locales.update(new ImpuestosLocales { IdGuidImpuestoLocal = "il2", Version = "1.0", TotalImmpuestosRetenidos = 7, Procedencia = "2", IdGuidComprobante = "c2", UUID = uuid }));
                // findAll returns every row, reduced here to "id origin total" and sorted. The
                // result must read il1 1 5 and il2 2 7.
                Assert.Equal(new[] { "il1 1 5", "il2 2 7" },
                    locales.findAll().Select(i => i.IdGuidImpuestoLocal + " " + i.Procedencia + " " + i.TotalImmpuestosRetenidos).OrderBy(i => i).ToArray());

                var retenidos = new ImpuestoLocalRetenidosRepository(connection, configuracion);
                // The withheld-tax detail rows follow the same pattern: one per origin, same UUID,
                // both at 5.
                retenidos.add(new ImpuestosRetenidosLocales { Impuesto = "ISN", Tasa = "3", Importe = 5, Procedencia = "1", IdGuidImpuestoLocal = "il1", UUID = uuid });
                retenidos.add(new ImpuestosRetenidosLocales { Impuesto = "ISN", Tasa = "3", Importe = 5, Procedencia = "2", IdGuidImpuestoLocal = "il2", UUID = uuid });
                // Only the origin "2" row is updated, to 7.
                Assert.True(retenidos.update(new ImpuestosRetenidosLocales { Impuesto = "ISN", Tasa = "3", Importe = 7, Procedencia = "2", IdGuidImpuestoLocal = "il2", UUID = uuid }));
                // The sorted "origin amount" strings must be "1 5" and "2 7", so the origin "1"
                // row is untouched.
                Assert.Equal(new[] { "1 5", "2 7" },
                    retenidos.findAll().Select(i => i.Procedencia + " " + i.Importe).OrderBy(i => i).ToArray());
            }
        }
    }
}
