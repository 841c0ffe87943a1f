/*
 * These tests check the MySQL payroll deduction repositories against a database created for each
 * test: a search by origin joined to the local CFDI listing, an update of one deduction within a
 * receipt, and deletes that meet missing tables. Each test gets a connection string from
 * TestDatabase.Fresh and builds a Configuracion naming the same server and database. It creates
 * only the tables it needs with raw SQL and then calls the repositories on that one connection.
 */
using System.Linq;
using AccesoDatos.Repositorios.Nomina.Nomina12;
using V11 = AccesoDatos.Repositorios.Nomina.Nomina11;
using V12 = AccesoDatos.Repositorios.Nomina.Nomina122;
using D11 = AccesoDatos.Entities.Nomina.Nomina11.Deduccion;
using D12 = AccesoDatos.Entities.Nomina.Nomina12.Deduccion;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

namespace Tests.AccesoDatos
{
    public class DeduccionesRepositoryTests
    {
        [Fact]
        public void ReportSearchKeepsTheDeductionsOfTheListedCFDIsThatMatchTheFilters()
        {
            // The database names differ between the tests of this class, so the tables one test
            // creates are not looked up by another.
            const string database = "t001_deducciones";
            var cadena = TestDatabase.Fresh(database);
            // The repositories take this Configuracion besides the connection, so it has to point
            // at the same host, port, database and user as cadena; the port is fixed at 3306 here.
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;

            // The opened connection serves both the setup SQL and the repository, so the
            // repository reads the rows inserted just below.
            using (var connection = new MySqlConnection(cadena))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // The columns of the local listing that the search reads, and V12Deducciones
                    // as the DataMigrations migration creates it.
                    cmd.CommandText =
                        "CREATE TABLE cfdi_local (UUID VARCHAR(36) NOT NULL, Folio VARCHAR(40), Fecha DATETIME); " +
                        "CREATE TABLE V12Deducciones (IdGuidDeducciones VARCHAR(37) NOT NULL PRIMARY KEY, TotalOtrasDeducciones DECIMAL(15,6), " +
                        "TotalImpuestosRetenidos DECIMAL(15,6), UUID VARCHAR(36) NOT NULL, Procedencia VARCHAR(2), IdGuidNomina VARCHAR(37) NOT NULL); " +
                        "INSERT INTO cfdi_local VALUES ('AAAAAAAA-0000-0000-0000-000000000001', '101', '2024-03-01'), ('AAAAAAAA-0000-0000-0000-000000000002', '202', '2024-03-02'); " +
                        "INSERT INTO V12Deducciones VALUES " +
                        "('D1', 10, 1, 'AAAAAAAA-0000-0000-0000-000000000001', '2', 'N1'), " +
                        "('D2', 20, 2, 'AAAAAAAA-0000-0000-0000-000000000002', '2', 'N2'), " +
                        "('D3', 30, 3, 'AAAAAAAA-0000-0000-0000-000000000001', '1', 'N3'), " +
                        "('D4', 40, 4, 'AAAAAAAA-0000-0000-0000-000000000009', '2', 'N4')";
                    // One command runs all the ';'-separated CREATE and INSERT statements.
                    cmd.ExecuteNonQuery();
                }

                // The repository is given the already open connection.
                var repository = new DeduccionesRepository(connection, configuracion);

                // "2" is the local listing (TipoProcedencia.LISTADO_LOCAL): D3 is of the SAT listing,
                // D4 has no CFDI in cfdi_local, and the folio filter leaves out D2.
                var resultado = repository.findAllProcedenciaFull("2", new ParametrosBusquedaSQL { Folio = "101" });

                Assert.NotNull(resultado);
                // Tracing the rows: D1 has UUID ...001, origin "2" and folio 101, so it passes; D2
                // has folio 202; D3 has origin "1"; D4 has a UUID absent from cfdi_local. Exactly
                // one value, 10, is expected, and any second value means a condition was not
                // applied.
                Assert.Equal(new[] { 10.0 }, resultado.Select(d => d.TotalOtrasDeducciones).ToArray());
            }
        }

        [Fact]
        public void UpdatingOneDeductionOfAReceiptLeavesItsOtherDeductionsAsTheyWere()
        {
            const string database = "t001_deduccion";
            var cadena = TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;
            // The same UUID is used for the V12 and V11 rows; they live in separate tables and
            // have different relation ids ("d12", "d11").
            const string uuid = "bbbbbbbb-0000-0000-0000-000000000001";

            using (var connection = new MySqlConnection(cadena))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // V12Deduccion and V11Deduccion as the DataMigrations migrations create them,
                    // without the foreign keys to their parents.
                    cmd.CommandText =
                        "CREATE TABLE V12Deduccion (idDeduccion INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TipoDeduccion VARCHAR(10) NOT NULL, " +
                        "Clave VARCHAR(10) NOT NULL, Concepto VARCHAR(100) NOT NULL, Importe DECIMAL(15,6) NOT NULL, UUID VARCHAR(36) NOT NULL, " +
                        "Procedencia VARCHAR(2), IdGuidDeducciones VARCHAR(37) NOT NULL); " +
                        "CREATE TABLE V11Deduccion (IdDeduccion INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TipoDeduccion VARCHAR(5), Clave VARCHAR(50), " +
                        "Concepto TEXT, ImporteGravado DECIMAL(15,6), ImporteExento DECIMAL(15,6), UUID VARCHAR(36) NOT NULL, " +
                        "Procedencia VARCHAR(2), IdGuidDeducciones VARCHAR(37) NOT NULL)";
                    // Neither table has foreign keys, so rows can be added without parent
                    // Deducciones or Nomina rows.
                    cmd.ExecuteNonQuery();
                }

                // Two deductions of one receipt: social security (001) and ISR (002).
                var v12 = new V12.DeduccionRepository(connection, configuracion);
                // Both deductions share relation "d12", UUID and origin "2"; only TipoDeduccion,
                // Clave and Importe tell them apart.
                v12.add(new D12 { TipoDeduccion = "001", Clave = "IMSS", Concepto = "Seguridad social", Importe = 100, Procedencia = "2", IdGuidDeducciones = "d12", UUID = uuid });
                v12.add(new D12 { TipoDeduccion = "002", Clave = "ISR", Concepto = "ISR", Importe = 200, Procedencia = "2", IdGuidDeducciones = "d12", UUID = uuid });
                // The update object carries no idDeduccion, only the same relation, UUID, origin
                // and TipoDeduccion "002" with a new Importe of 250. It must return true and
                // change only the ISR row.
                Assert.True(v12.update(new D12 { TipoDeduccion = "002", Clave = "ISR", Concepto = "ISR", Importe = 250, Procedencia = "2", IdGuidDeducciones = "d12", UUID = uuid }));
                // The results are sorted so the check does not depend on the order rows come back
                // in. "IMSS 100" still being present shows the update did not overwrite the other
                // deduction of the receipt.
                Assert.Equal(new[] { "IMSS 100", "ISR 250" },
                    v12.findAnyByUUIRelacionAndUUIDAndProcedencia("d12", uuid, "2").Select(d => d.Clave + " " + d.Importe).OrderBy(d => d).ToArray());

                var v11 = new V11.DeduccionRepository(connection, configuracion);
                // The V11 entity keeps the amount in ImporteGravado, so the same scenario is
                // repeated with that field under relation "d11".
                v11.add(new D11 { TipoDeduccion = "001", Clave = "IMSS", Concepto = "Seguridad social", ImporteGravado = 100, Procedencia = "2", IdGuidDeducciones = "d11", UUID = uuid });
                v11.add(new D11 { TipoDeduccion = "002", Clave = "ISR", Concepto = "ISR", ImporteGravado = 200, Procedencia = "2", IdGuidDeducciones = "d11", UUID = uuid });
                Assert.True(v11.update(new D11 { TipoDeduccion = "002", Clave = "ISR", Concepto = "ISR", ImporteGravado = 250, Procedencia = "2", IdGuidDeducciones = "d11", UUID = uuid }));
                Assert.Equal(new[] { "IMSS 100", "ISR 250" },
                    v11.findAnyByUUIRelacionAndUUIDAndProcedencia("d11", uuid, "2").Select(d => d.Clave + " " + d.ImporteGravado).OrderBy(d => d).ToArray());
            }
        }

        [Fact]
        public void DeletingDeductionsByOriginReportsAFailedDeleteAsFalseInsteadOfThrowing()
        {
            // A database without the deduction tables: the delete fails with a MySQL error.
            const string database = "t001_deduccion_sin_tablas";
            // No tables are created in this database, so every delete below runs against a missing
            // table.
            var cadena = TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;

            // The connection is not opened in this test before the repositories are called.
            using (var connection = new MySqlConnection(cadena))
            {
                var v11 = new V11.DeduccionRepository(connection, configuracion);
                // Each delete must return false; if one threw, the test would fail with that
                // exception instead of the assertion.
                Assert.False(v11.deleteWhereProcedencia("2"));
                Assert.False(v11.deleteWhereUUIDAndProcedencia("bbbbbbbb-0000-0000-0000-000000000001", "2"));
                // The other payroll repositories whose delete by origin let such an error through.
                Assert.False(new V11.DeduccionesRepository(connection, configuracion).deleteWhereProcedencia("2"));
                Assert.False(new V12.DeduccionRepository(connection, configuracion).deleteWhereProcedencia("2"));
                Assert.False(new OtrosPagoRepository(connection, configuracion).deleteWhereProcedencia("2"));
                // And those whose delete by UUID and origin did.
                Assert.False(new V11.DeduccionesRepository(connection, configuracion).deleteWhereUUIDAndProcedencia("bbbbbbbb-0000-0000-0000-000000000001", "2"));
                Assert.False(new V12.DeduccionRepository(connection, configuracion).deleteWhereUUIDAndProcedencia("bbbbbbbb-0000-0000-0000-000000000001", "2"));
            }
        }
    }
}
