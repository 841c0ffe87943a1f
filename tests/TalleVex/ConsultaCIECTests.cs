/*
 * Runs a CIEC metadata query for received invoices and checks both of its results. It builds a
 * fresh database and a settings file with only a Server section, then answers the gateway's routes
 * from a LocalServer registered under SOLSAREN_URL. WSConsumerFactory.consumer is called with the
 * CIEC parameters. Afterwards the history row is read through ConsultasWSSATService, as the
 * history screen reads it, and the stored invoice is read from cfdi_sat with plain SQL.
 */
using System;
using System.IO;
using System.Linq;
using Common.Enum;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Security;
using global::TalleVex.src.Impl;
using Negocio;
using Negocio.src.Models;
using Negocio.src.Models.Auth;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.Certificados;
using Tests.Clients;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class ConsultaCIECTests
    {
        /// <summary>
        /// A normal CIEC metadata query for received invoices through the gateway (SOLSAREN_URL on
        /// this machine) leaves its row in the query history, as the history screen
        /// (HistorialConsultasForm) reads it, and stores the invoice it found as received.
        /// </summary>
        [Fact]
        public void LaConsultaCIECQuedaEnElHistorialYGuardaLoEncontrado()
        {
            const string baseDatos = "efirma_ciec";
            const string uuid = "5FB2822E-396D-4725-8521-CDC4BDD20CCF";
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            Directory.CreateDirectory(raiz);
            // The password is encrypted with EncryptAESHelp because the program decrypts the value
            // it reads from this file.
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n");
            var startup = new Startup(raiz);
            startup.init();

            // Routes are matched by path suffix in order. /consultar returns the folio FOLIO-CIEC,
            // /progreso reports COMPLETADO with one found, /resumen one page, and /FOLIO-CIEC/1
            // that page with the single invoice. Any other path gets a 404, so an unexpected
            // request does not receive data.
            Func<LocalServer.Seen, Tuple<int, string>> gateway = r =>
            {
                string ruta = r.Url.AbsolutePath;
                if (ruta.EndsWith("/consultar")) return LocalServer.Answer(200, "{\"data\":{\"uuid\":\"FOLIO-CIEC\",\"idContratacion\":\"C-1\",\"contratacion\":true,\"mensaje\":\"\"}}");
                if (ruta.EndsWith("/progreso")) return LocalServer.Answer(200, "{\"estado\":\"COMPLETADO\",\"encontrados\":1}");
                if (ruta.EndsWith("/resumen")) return LocalServer.Answer(200, "{\"total\":1,\"paginas\":1}");
                if (ruta.EndsWith("/FOLIO-CIEC/1")) return LocalServer.Answer(200, "[{\"folio\":\"" + uuid + "\",\"emisor\":{\"rfc\":\"EKU9003173C9\",\"razonSocial\":\"E\"},\"receptor\":{\"rfc\":\"XAXX010101000\",\"razonSocial\":\"R\"},\"PACCertificador\":{\"rfc\":\"SAT970701NN3\"},\"fechaEmision\":\"2024-01-10T10:00:00\",\"fechaCertificacion\":\"2024-01-10T10:01:00\",\"tipo\":\"I\",\"status\":\"Vigente\",\"url\":\"\",\"total\":1160}]");
                return LocalServer.Answer(404, "");
            };
            using (new LocalServer("SOLSAREN_URL", gateway))
            {
                // The SAT user becomes the history row's RFCSolicitante, and RECIBIDAS is expected
                // to be stored as RECIBIDA on the invoice.
                var parametros = new ConsultaParametrosCS(new ConsultaParametrosBuilder
                {
                    SATCredenciales = new Credenciales { Usuario = new RFC("XAXX010101000"), Password = EncryptAESHelp.EncryptKey("ciec") },
                    CSCredenciales = new Credenciales { Usuario = new RFC("CONTRATO"), Password = "secreto" },
                    FechaInicio = new DateTime(2024, 1, 1),
                    FechaFinal = new DateTime(2024, 1, 31),
                    Status = Status.VIGENTE,
                    Movimiento = Movimiento.RECIBIDAS,
                    IsMetadata = true,
                    TipoDescargaWS = TipoDescargaWS.WS_Gateway_CS,
                    TipoConfiguracionConsulta = TipoConfiguracionConsulta.NORMAL,
                    Configuracion = Startup.Configuracion,
                    TipoDatoConsulta = "Metadata",
                    TOKEN = "token",
                }) { DataID = "id", DataKey = "key" };

                // The call is made inside the using, so the server still answers while it runs.
                // The checks below rely on the query having finished by the time it returns.
                new WSConsumerFactory().consumer(parametros, startup.getConnection());
            }

            // Page 0 with size 12 is enough because the fresh database holds only this query;
            // .Result blocks until the rows arrive.
            var historial = new ConsultasWSSATService(startup.getConnection(), Startup.Configuracion)
                .findAllCIECAsync(new ParametrosBusquedaSQL(), 0, 12).Result.ToList();
            Assert.Single(historial);
            // The four fields are joined into one string so that a mismatch shows all of them.
            // FOLIO-CIEC and COMPLETADO come from the /consultar and /progreso answers.
            Assert.Equal("FOLIO-CIEC|XAXX010101000|CIEC|COMPLETADO", $"{historial[0].UUID}|{historial[0].RFCSolicitante}|{historial[0].TipoConsulta}|{historial[0].Estatus}");
            using (var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database={baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            using (var comando = conexion.CreateCommand())
            {
                conexion.Open();
                // In MySQL, CONCAT returns NULL if any argument is NULL, so IFNULL keeps a missing
                // Movimiento visible as the text NULL instead of blanking the whole value.
                comando.CommandText = "SELECT CONCAT(Origen, '|', UUIDConsulta, '|', IFNULL(Movimiento, 'NULL')) FROM cfdi_sat WHERE UUID = @uuid";
                comando.Parameters.AddWithValue("@uuid", uuid);
                // UUIDConsulta equal to FOLIO-CIEC ties the stored invoice to the query that found
                // it.
                Assert.Equal("1|FOLIO-CIEC|RECIBIDA", Convert.ToString(comando.ExecuteScalar()));
            }
        }
    }
}
