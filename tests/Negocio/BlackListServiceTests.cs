/*
 * Checks that a black-list lookup for a listed RFC stores the taxpayer together with its
 * incidences. The test writes a YAML configuration with the encrypted password and builds Startup
 * on that folder. Two local servers, reached through the BLACKLIST_URL and VALIDARRFC_URL
 * settings, return fixed JSON while consultar and then save run. A separate connection then counts
 * the stored child rows of that taxpayer.
 */
using System.IO;
using Common.src.Model.BlackList;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Servicio.BlackList;
using Tests.Clients;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class BlackListServiceTests
    {
        /// <summary>
        /// Each incidence list (credit, not-located, nonexistent operation) has exactly one entry,
        /// none of them removed from the listing, which is why the expected counts are 1|1|1.
        /// </summary>
        private const string Listado = "{\"CONTRIBUYENTE\":{\"rfc\":\"GOMJ800101AB1\",\"razonSocial\":\"JUAN GOMEZ MARTINEZ\",\"tipoPersona\":\"FISICA\",\"incidencias\":{"
            + "\"creditos\":[{\"idCredito\":1,\"supuesto\":\"FIRMES\",\"fechaPrimeraPublicacion\":\"2025-01-15\",\"monto\":\"15000.00\",\"fechaRegistroMonto\":\"2025-01-15\",\"fechaActualizacion\":\"2025-01-15\",\"eliminadoDeListado\":false}],"
            + "\"localizacion\":[{\"supuesto\":\"NO_LOCALIZADOS\",\"fechaNoLocalizacion\":\"2025-02-01\",\"fechaEliminadoNoLocalizacion\":null,\"fechaActualizacion\":\"2025-02-01\",\"motivo\":\"No localizado\",\"eliminadoDeListado\":false}],"
            + "\"operacionInexistente\":[{\"situacion\":\"DEFINITIVO\",\"numeroOficioPresuncion\":\"500-05-2020\",\"fechaOficioPresuncion\":\"2020-03-01\",\"fechaPublicadoSatPresunto\":\"2020-03-10\",\"eliminadoDeListado\":false}]}}}";

        /// <summary>
        /// The employees screen's black-list search as it calls the service (consultar, then save on
        /// a hit): a listed RFC is stored with its credit, not-located and nonexistent-operation rows,
        /// each linked to the taxpayer row by its foreign key.
        /// </summary>
        [Fact]
        public void RFCListado_SeGuardaConSusIncidencias()
        {
            string cadena = TestDatabase.Fresh("seguimiento_lista_negra");
            string carpeta = Path.Combine(Path.GetTempPath(), "seguimiento_lista_negra");
            Directory.CreateDirectory(carpeta);
            // The password is written encrypted with EncryptAESHelp, and PathConfig points storage
            // at the same temp folder that holds this file.
            File.WriteAllText(Path.Combine(carpeta, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: seguimiento_lista_negra\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\nStorage:\n  PathConfig: {carpeta}\n");
            var startup = new Startup(carpeta);
            startup.init();
            var conexion = startup.getConnection();
            using (new LocalServer("BLACKLIST_URL", r => LocalServer.Answer(200, Listado)))
            using (new LocalServer("VALIDARRFC_URL", r => LocalServer.Answer(200, "{\"rfc\":\"GOMJ800101AB1\",\"mensaje\":\"RFC activo\",\"estatus\":true,\"lco\":false}")))
            {
                IBlackListService servicio = new BlackListService(conexion, Startup.Configuracion);
                // save runs only after consultar returns true, in the order the screen uses. Empty
                // contract credentials are enough because both local servers answer without
                // looking at the request.
                Assert.True(servicio.consultar(new ParametrosBlackListModel { RFC = "GOMJ800101AB1", RFCContratacion = "AAA010101AAA", PasswordContratacion = "", ID = "", Key = "" }));
                Assert.True(servicio.save());
            }

            using (var lectura = new MySql.Data.MySqlClient.MySqlConnection(cadena))
            using (var comando = lectura.CreateCommand())
            {
                lectura.Open();
                // Each subquery counts the rows of one child table whose IdGuidContribuyente
                // matches the taxpayer's. A child row stored without that key would leave a 0 in
                // its place.
                comando.CommandText = "SELECT CONCAT((SELECT COUNT(*) FROM BlackCreditos x WHERE x.IdGuidContribuyente = c.IdGuidContribuyente), '|', "
                    + "(SELECT COUNT(*) FROM BlackLocalizaciones x WHERE x.IdGuidContribuyente = c.IdGuidContribuyente), '|', "
                    + "(SELECT COUNT(*) FROM BlackOperacionesInexistentes x WHERE x.IdGuidContribuyente = c.IdGuidContribuyente)) FROM BlackContribuyentes c WHERE c.RFC = @rfc";
                comando.Parameters.AddWithValue("@rfc", "GOMJ800101AB1");
                Assert.Equal("1|1|1", System.Convert.ToString(comando.ExecuteScalar()));
            }
        }
    }
}
