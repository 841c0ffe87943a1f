/*
 * Walks the three-call CSF flow against one LocalServer that routes by path. A POST creates
 * request SOL-1, a status query reports EXITO with document DOC-9, and a download returns the pdf
 * field. Any other path gets 404 with a mensaje body.
 */
using APIBouzonTributariaSAT.src.Impl;
using APIBouzonTributariaSAT.src.Models;
using Xunit;

namespace Tests.Clients
{
    public class BuzonTributarioTests
    {
        [Fact]
        public void CsfIsRequestedVerifiedAndDownloaded()
        {
            using (var server = new LocalServer("BUZON_TRIBUTARIO_URL", r =>
            {
                if (r.Method == "POST" && r.Url.AbsolutePath == "/buzon-tributario/csf")
                    return LocalServer.Answer(201, "{\"id\":\"SOL-1\",\"status\":\"EN_PROCESO\"}");
                if (r.Url.AbsolutePath == "/queries/SOL-1")
                    return LocalServer.Answer(200, "{\"id\":\"SOL-1\",\"status\":\"EXITO\",\"document\":{\"id\":\"DOC-9\"}}");
                if (r.Url.AbsolutePath == "/csf/DOC-9")
                    return LocalServer.Answer(200, "{\"id\":\"DOC-9\",\"pdf\":\"JVBERi0xLjQ=\"}");
                return LocalServer.Answer(404, "{\"mensaje\":\"no existe\"}");
            }))
            {
                var parametros = new Parametros(new ParametrosBuilderCsfOc()
                    .addCredecialesCS(new CredencialesAuthModel("CONTRATO", "secreto"))
                    .addCredecialesSAT(new CredencialesSATModel("AAA010101AAA", "ciec")));
                var consulta = new ConsultaImplCsfOC(parametros);

                ResponseProgreso solicitud = consulta.solicitudCSF();
                consulta.VerificarSolicitudCsfOC(solicitud.id, parametros);
                // The document id is not hard-coded: it is taken from getEstatusFinal, read after
                // the verification call.
                document documento = consulta.DescargarCSF(consulta.getEstatusFinal().document.id, parametros);

                Assert.Equal("SOL-1", solicitud.id);
                Assert.Equal("EXITO", consulta.verificarEstatusConsulta());
                Assert.Equal("JVBERi0xLjQ=", documento.pdf);
                // The first recorded request is the CSF POST, whose JSON body carries the SAT RFC
                // as X_RFC.
                Assert.Contains("\"X_RFC\":\"AAA010101AAA\"", server.Requests[0].Body);
            }
        }
    }
}
