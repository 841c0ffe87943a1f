/*
 * Checks EmpleadoRepository on a fresh MySQL database whose schema comes from the DataMigrations
 * migrations. The test adds an employee, changes only the black-list mark through
 * updateBlackListUpdate, and reads the row back by RFC. A second read with an RFC that was never
 * written must return null. The repository gets both an open-able MySqlConnection and a
 * Configuracion describing the same database.
 */
using System;
using AccesoDatos.src.Contratos.Catalogos;
using Common.DataBases;
using Common.Enum;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Configuraciones;
using DataMigrations.Impl;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class EmpleadoRepositoryTests
    {
        /// <summary>
        /// The employees catalogue on the schema of the DataMigrations migrations: an employee written
        /// by RFC is read back, and the black-list mark set afterwards is what the next read sees.
        /// </summary>
        [Fact]
        public void EmployeeWrittenByRfcIsReadBackWithItsBlackListMark()
        {
            const string database = "t018_empleados";
            // Fresh returns the connection string that both the migration and the repository
            // connection use.
            var cadena = TestDatabase.Fresh(database);
            var migracion = new DBMigrationImpl();
            migracion.migration(new ParametrosSqlConnection { conType = TypeDB.Mysql, ConnectionStrings = cadena }, null);
            // Checked before any repository call, so a failed migration fails the test here and
            // not later as a missing table.
            Assert.True(migracion.isCorrect());

            // Mirrors the connection string field by field; the password goes into Password2 as
            // that property stands.
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;

            using (var connection = new MySqlConnection(cadena))
            {
                var repository = new EmpleadoRepository(connection, configuracion);
                var empleado = new Empleado
                {
                    RFC = "PEGJ800101AB1",
                    RazonSocial = "JUAN PEREZ GOMEZ",
                    FechaPrimeraFactura = new DateTime(2023, 1, 15),
                    FechaUltimaFactura = new DateTime(2023, 6, 30),
                    IsBlackList = "false",
                    OrigenProcedencia = "3",
                };

                // add reports the number of rows written, one for this employee.
                Assert.Equal(1, repository.add(empleado));
                empleado.IsBlackList = "true";
                Assert.True(repository.updateBlackListUpdate(empleado));

                var leido = repository.findOne("PEGJ800101AB1");
                Assert.NotNull(leido);
                Assert.Equal("JUAN PEREZ GOMEZ", leido.RazonSocial);
                Assert.Equal(new DateTime(2023, 6, 30), leido.FechaUltimaFactura);
                Assert.Equal("true", leido.IsBlackList);
                Assert.Equal("3", leido.OrigenProcedencia);
                // An RFC that was never stored returns null rather than throwing.
                Assert.Null(repository.findOne("XAXX010101000"));
            }
        }
    }
}
