/*
 * Builds the two payroll 1.1 earnings tables by hand in a fresh MySQL database, inserts one header
 * with two earning lines, and reads them back through PercepcionesService by the payroll key, UUID
 * and origin. It checks that the header comes back with both lines and that the taxable total
 * matches them. The test opens the connection itself and hands the open connection to the service.
 */
using System.Linq;
using Common.src.Model.Configuraciones;
using MySql.Data.MySqlClient;
using Negocio.src.Servicio.NominaService.Nomina11;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class PercepcionesServiceTests
    {
        [Fact]
        public void TheEarningsHeaderOfAPayrollComesBackWithItsEarningLines()
        {
            const string database = "t018_percepciones11";
            // TestDatabase.Fresh returns the connection string to a new database with the name
            // above; the Configuracion built next points the service at the same server and
            // database.
            var cadena = TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;
            const string uuid = "cccccccc-0000-0000-0000-000000000001";

            using (var connection = new MySqlConnection(cadena))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // V11Percepciones and V11Percepcion as the DataMigrations migrations create them,
                    // without the foreign keys to their parents: one header with two earning lines.
                    cmd.CommandText =
                        "CREATE TABLE V11Percepciones (IdGuidPercepciones VARCHAR(37) NOT NULL PRIMARY KEY, TotalGravado DECIMAL(15,6), " +
                        "TotalExento DECIMAL(15,6), UUID VARCHAR(36) NOT NULL, Procedencia VARCHAR(2), IdGuidNomina VARCHAR(37) NOT NULL); " +
                        "CREATE TABLE V11Percepcion (IdPercepcion INT NOT NULL AUTO_INCREMENT PRIMARY KEY, TipoPercepcion VARCHAR(15), Clave VARCHAR(18), " +
                        "Concepto TEXT, ImporteGravado DECIMAL(15,6), ImporteExento DECIMAL(15,6), UUID VARCHAR(36) NOT NULL, " +
                        "Procedencia VARCHAR(2), IdGuidPercepciones VARCHAR(37) NOT NULL); " +
                        "INSERT INTO V11Percepciones VALUES ('p1', 1500, 0, '" + uuid + "', '2', 'n1'); " +
                        "INSERT INTO V11Percepcion (TipoPercepcion, Clave, Concepto, ImporteGravado, ImporteExento, UUID, Procedencia, IdGuidPercepciones) VALUES " +
                        "('001', 'SUELDO', 'Sueldo', 1000, 0, '" + uuid + "', '2', 'p1'), ('002', 'AGUINALDO', 'Aguinaldo', 500, 0, '" + uuid + "', '2', 'p1')";
                    cmd.ExecuteNonQuery();
                }

                // The three arguments are the values the inserted rows carry: "n1" as the header's
                // IdGuidNomina, the UUID, and origin "2", which the header and both lines share.
                var percepciones = new PercepcionesService(connection, configuracion).getListByUUIDRelacionAndUUIDAndProcedenciaCFDI("n1", uuid, "2");

                // Keys are sorted before the comparison, so the order in which the service returns
                // the lines does not matter.
                Assert.Equal(new[] { "AGUINALDO", "SUELDO" }, percepciones.Percepciones.Select(p => p.Clave).OrderBy(c => c).ToArray());
                // 1500 is both the sum of the lines' ImporteGravado (1000 + 500) and the header's
                // stored TotalGravado.
                Assert.Equal(1500, percepciones.calcularTotalPercepcionGravado());
            }
        }
    }
}
