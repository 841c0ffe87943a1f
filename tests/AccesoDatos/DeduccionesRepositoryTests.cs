using System.Linq;
using AccesoDatos.Repositorios.Nomina.Nomina12;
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
            // This database name is used by no other test here, so these tables meet no others.
            const string database = "t001_deducciones";
            var cadena = TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            // The configuration must name the same server and database as the connection string
            // the repository is handed.
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;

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
                    cmd.ExecuteNonQuery();
                }

                // Only D1 matches: it has value 10, procedencia '2', and UUID ...01, whose folio
                // is 101. D2's UUID carries folio 202.
                var repository = new DeduccionesRepository(connection, configuracion);

                // "2" is the local listing (TipoProcedencia.LISTADO_LOCAL): D3 is of the SAT listing,
                // D4 has no CFDI in cfdi_local, and the folio filter leaves out D2.
                var resultado = repository.findAllProcedenciaFull("2", new ParametrosBusquedaSQL { Folio = "101" });

                Assert.NotNull(resultado);
                // Comparing the whole array checks the count as well as the amount. A row joined
                // twice, or D2 let through, would give a longer array.
                Assert.Equal(new[] { 10.0 }, resultado.Select(d => d.TotalOtrasDeducciones).ToArray());
            }
        }
    }
}
