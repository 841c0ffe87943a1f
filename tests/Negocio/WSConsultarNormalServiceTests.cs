/*
 * Runs WSConsultarNormalService.consultar against a local server registered under SOLSAREN_URL
 * that answers with a fixed JSON body, then checks both sides: what the service reads back from
 * that answer and the path and body of the request it sent.
 */
using System;
using Common.Enum;
using Common.src.Utilerias.Security;
using Negocio.src.Models;
using Negocio.src.Models.Auth;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.WS_CS;
using Tests.Clients;
using Xunit;

namespace Tests.Negocio
{
    public class WSConsultarNormalServiceTests
    {
        /// <summary>
        /// The CIEC download screen's normal query: the service sends the search with the SAT
        /// credentials to the gateway (SOLSAREN_URL on this machine) and reads the folio and the
        /// contract from its answer.
        /// </summary>
        [Fact]
        public void Consultar_GatewayCIEC_EnviaLaBusquedaYLeeElFolio()
        {
            // The getFolio and getIdContratacion assertions read back data.uuid and
            // data.idContratacion from this body.
            string respuesta = "{\"data\":{\"uuid\":\"FOLIO-9\",\"idContratacion\":\"C-3\",\"contratacion\":true,\"mensaje\":\"\"}}";
            // Every request gets status 200 and the same body, and each one is recorded in
            // Requests for the checks below.
            using (var gateway = new LocalServer("SOLSAREN_URL", r => LocalServer.Answer(200, respuesta)))
            {
                // The SAT user is given in lower case; the getEmpresa assertion expects it
                // upper-cased.
                var parametros = new ConsultaParametrosCS(new ConsultaParametrosBuilder
                {
                    SATCredenciales = new Credenciales { Usuario = new RFC("aaa010101aaa"), Password = EncryptAESHelp.EncryptKey("ciec") },
                    CSCredenciales = new Credenciales { Usuario = new RFC("CONTRATO"), Password = "secreto" },
                    FechaInicio = new DateTime(2024, 1, 1),
                    FechaFinal = new DateTime(2024, 1, 31),
                    Status = Status.VIGENTE,
                    Movimiento = Movimiento.RECIBIDAS,
                    TipoDescargaWS = TipoDescargaWS.WS_Gateway_CS,
                }) { DataID = "id", DataKey = "key" };
                var servicio = new WSConsultarNormalService();

                servicio.consultar(parametros);

                Assert.Equal("FOLIO-9", servicio.getFolio());
                Assert.Equal("C-3", servicio.getIdContratacion());
                Assert.Equal("AAA010101AAA", servicio.getEmpresa());
                // Requests[0] is the first call recorded; its body carries the upper-cased RFC and
                // the Movimiento value's name.
                Assert.Equal("/v2/consultar", gateway.Requests[0].Url.AbsolutePath);
                Assert.Contains("\"rfcContribuyente\":\"AAA010101AAA\"", gateway.Requests[0].Body);
                Assert.Contains("\"tipo\":\"RECIBIDAS\"", gateway.Requests[0].Body);
            }
        }
    }
}
