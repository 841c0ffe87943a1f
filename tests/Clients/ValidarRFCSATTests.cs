/*
 * Tests the RFC status client. A 200 answer is read for status, LCO flag, message and payroll
 * data, with the RFC placed in the request path. A 422 answer surfaces as an Exception carrying
 * the service's mensaje.
 */
using APIValidarRFCSAT.src.Impl;
using APIValidarRFCSAT.src.Models_;
using Xunit;

namespace Tests.Clients
{
    public class ValidarRFCSATTests
    {
        [Fact]
        public void ConsultarReadsStatusLcoAndPayroll()
        {
            string answer = "{\"rfc\":\"AAA010101AAA\",\"mensaje\":\"RFC activo\",\"estatus\":true,\"lco\":true,\"nomina\":{\"SNCF\":\"NO\",\"subContratacion\":\"SI\"}}";
            using (var server = new LocalServer("VALIDARRFC_URL", r => LocalServer.Answer(200, answer)))
            {
                // The contract credentials ride in Usuario, whose RFC field here holds the
                // contract name.
                var parametros = new ParametrosValidar { RFC = "AAA010101AAA", Usuario = new Usuario { RFC = "CONTRATO", Password = "secreto" } };
                IValidarRFCEstatus resultado = new EstatusRFCImpl().consultar(parametros);

                Assert.Equal("/validarfc/v1.3/AAA010101AAA", server.Requests[0].Url.AbsolutePath);
                Assert.True(resultado.isEstatus());
                Assert.True(resultado.isLCO());
                Assert.Equal("RFC activo", resultado.getMensaje());
                // subContratacion is read from the nested nomina object as a plain string, SI, not
                // a boolean.
                Assert.Equal("SI", resultado.getNomina().subContratacion);
            }
        }

        [Fact]
        public void ConsultarRaisesTheServiceMessageOfA422()
        {
            using (var server = new LocalServer("VALIDARRFC_URL", r => LocalServer.Answer(422, "{\"mensaje\":\"RFC no registrado\"}")))
            {
                var parametros = new ParametrosValidar { RFC = "AAA010101AAA", Usuario = new Usuario { RFC = "CONTRATO", Password = "secreto" } };
                var ex = Assert.Throws<System.Exception>(() => new EstatusRFCImpl().consultar(parametros));

                Assert.Equal("RFC no registrado", ex.Message);
            }
        }
    }
}
