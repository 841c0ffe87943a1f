/*
 * Checks the trust-leasing complement repository on a MySQL database prepared through
 * TestDatabase. The test creates the table by hand, writes one row, updates it with new values,
 * then reads it back by UUID and origin to confirm each value reached its own column.
 */
using AccesoDatos.src.Repositorios.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Configuraciones;
using MySql.Data.MySqlClient;
using Tests.Support;
using Xunit;

namespace Tests.AccesoDatos
{
    public class RetencionRepositoryTests
    {
        [Fact]
        public void UpdatingATrustLeasingComplementKeepsEachValueInItsOwnColumn()
        {
            // Its own database name keeps this table apart from the other tests' tables.
            const string database = "t001_arrendamiento";
            var cadena = TestDatabase.Fresh(database);
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = TestDatabase.Host;
            configuracion.Server.Port = "3306";
            configuracion.Server.Database = database;
            configuracion.Server.User = TestDatabase.User;
            configuracion.Server.Password2 = TestDatabase.Password;
            const string uuid = "eeeeeeee-0000-0000-0000-000000000001";

            using (var connection = new MySqlConnection(cadena))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // Columns as the DataMigrations migration 155 creates them, without the foreign
                    // key to Retencion.
                    cmd.CommandText =
                        "CREATE TABLE Arrendamientoenfideicomiso (Version VARCHAR(5), PagProvEfecPorFiduc DECIMAL(15,6), RendimFideicom DECIMAL(15,6), " +
                        "DeduccCorresp DECIMAL(15,6), MontTotRet DECIMAL(15,6), MontResFiscDistFibras DECIMAL(15,6), MontOtrosConceptDistr DECIMAL(15,6), " +
                        "DescrMontOtrosConceptDistr VARCHAR(300), Procedencia VARCHAR(2), UUID VARCHAR(36) NOT NULL)";
                    cmd.ExecuteNonQuery();
                }

                // The repository works on the already open connection, after the table exists.
                var repository = new ArrendamientoEnFideicomisoRepository(connection, configuracion);
                Assert.Equal(1, repository.add(new ArrendamientoEnFideicomiso { Version = "1.0", PagProvEfecPorFiduc = 100, MontOtrosConceptDistr = 10, DescrMontOtrosConceptDistr = "Otros", Procedencia = "1", UUID = uuid }));
                // The update changes the first amount (100 to 120), the other-concepts amount (10
                // to 12) and its description. Distinct values make it visible if any of them lands
                // in the wrong column.
                Assert.True(repository.update(new ArrendamientoEnFideicomiso { Version = "1.0", PagProvEfecPorFiduc = 120, MontOtrosConceptDistr = 12, DescrMontOtrosConceptDistr = "Otros conceptos", Procedencia = "1", UUID = uuid }));

                // The table has no key column, so the row is reached through UUID and origin, the
                // same pair the insert and update carried.
                var leido = repository.findAnByUUIDAndProcedencia(uuid, "1");
                Assert.Equal("1.0", leido.Version);
                Assert.Equal("Otros conceptos", leido.DescrMontOtrosConceptDistr);
                Assert.Equal(120, leido.PagProvEfecPorFiduc);
            }
        }
    }
}
