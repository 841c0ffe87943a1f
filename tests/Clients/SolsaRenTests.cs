/*
 * Tests the reporter client. One case sends a search to a LocalServer and reads the folio and
 * contract id from its data object. The other checks that buscar refuses a null or empty folio
 * with ArgumentNullException, so that case needs no server.
 */
using Common.Enum;
using Common.src.Utilerias.Security;
using SolsaRen;
using SolsaRen.src.Impl;
using System;
using Xunit;

namespace Tests.Clients
{
    public class SolsaRenTests
    {
        [Fact]
        public void ConsultarSendsTheSearchAndReadsTheFolioAndContract()
        {
            string answer = "{\"data\":{\"uuid\":\"FOLIO-1\",\"idContratacion\":\"C-7\",\"contratacion\":true,\"mensaje\":\"\"}}";
            using (var server = new LocalServer("SOLSAREN_URL", r => LocalServer.Answer(200, answer)))
            {
                Parametros parametros = new ParametrosBuilder()
                    .FechaInicio(new DateTime(2024, 1, 1)).FechaFin(new DateTime(2024, 1, 31))
                    .Status(Status.VIGENTE).Tipo(Movimiento.EMITIDAS)
                    .addTipoWS(TipoDescargaWS.WS_Gateway_CS).addDataId("id").addDataKey("key")
                    .Build();
                var reporter = new CSReporterImpl(new Credenciales("CONTRATO", "secreto"));

                // The taxpayer password is passed AES-encrypted, yet the body checked below holds
                // plain ciec, so the client decrypts it before sending.
                IConsulta consulta = reporter.consultar(new Credenciales("AAA010101AAA", EncryptAESHelp.EncryptKey("ciec")), parametros);

                Assert.Equal("FOLIO-1", consulta.getFolio());
                Assert.Equal("C-7", consulta.getIDContratacion());
                Assert.Equal("/v2/consultar", server.Requests[0].Url.AbsolutePath);
                // The bearer token joins the data id and key given to the builder with a colon.
                Assert.Equal("Bearer id:key", server.Requests[0].Headers["Authorization"]);
                Assert.Contains("\"password\":\"ciec\"", server.Requests[0].Body);
                Assert.Contains("\"tipo\":\"EMITIDAS\"", server.Requests[0].Body);
            }
        }

        [Fact]
        public void BuscarWithoutFolioIsRefusedBeforeAnyCall()
        {
            var reporter = new CSReporterImpl(new Credenciales("CONTRATO", "secreto"));

            Assert.Throws<ArgumentNullException>(() => reporter.buscar(null, null));
            Assert.Throws<ArgumentNullException>(() => reporter.buscar("", null));
        }
    }
}
