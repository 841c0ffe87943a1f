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
        /// A normal CIEC query through the gateway (SOLSAREN_URL on this machine) leaves its row in
        /// the query history, as the history screen (HistorialConsultasForm) reads it.
        /// </summary>
        [Fact]
        public void LaConsultaCIECQuedaEnElHistorial()
        {
            const string baseDatos = "efirma_ciec";
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            Directory.CreateDirectory(raiz);
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n");
            var startup = new Startup(raiz);
            startup.init();

            Func<LocalServer.Seen, Tuple<int, string>> gateway = r =>
            {
                string ruta = r.Url.AbsolutePath;
                if (ruta.EndsWith("/consultar")) return LocalServer.Answer(200, "{\"data\":{\"uuid\":\"FOLIO-CIEC\",\"idContratacion\":\"C-1\",\"contratacion\":true,\"mensaje\":\"\"}}");
                if (ruta.EndsWith("/progreso")) return LocalServer.Answer(200, "{\"estado\":\"COMPLETADO\",\"encontrados\":0}");
                if (ruta.EndsWith("/resumen")) return LocalServer.Answer(200, "{\"total\":0,\"paginas\":0}");
                return LocalServer.Answer(404, "");
            };
            using (new LocalServer("SOLSAREN_URL", gateway))
            {
                var parametros = new ConsultaParametrosCS(new ConsultaParametrosBuilder
                {
                    SATCredenciales = new Credenciales { Usuario = new RFC("AAA010101AAA"), Password = EncryptAESHelp.EncryptKey("ciec") },
                    CSCredenciales = new Credenciales { Usuario = new RFC("CONTRATO"), Password = "secreto" },
                    FechaInicio = new DateTime(2024, 1, 1),
                    FechaFinal = new DateTime(2024, 1, 31),
                    Status = Status.VIGENTE,
                    Movimiento = Movimiento.RECIBIDAS,
                    TipoDescargaWS = TipoDescargaWS.WS_Gateway_CS,
                    TipoConfiguracionConsulta = TipoConfiguracionConsulta.NORMAL,
                    Configuracion = Startup.Configuracion,
                    TipoDatoConsulta = "CFDI",
                    TOKEN = "token",
                }) { DataID = "id", DataKey = "key" };

                new WSConsumerFactory().consumer(parametros, startup.getConnection());
            }

            var historial = new ConsultasWSSATService(startup.getConnection(), Startup.Configuracion)
                .findAllCIECAsync(new ParametrosBusquedaSQL(), 0, 12).Result.ToList();
            Assert.Single(historial);
            Assert.Equal("FOLIO-CIEC|AAA010101AAA|CIEC|COMPLETADO", $"{historial[0].UUID}|{historial[0].RFCSolicitante}|{historial[0].TipoConsulta}|{historial[0].Estatus}");
        }
    }
}
