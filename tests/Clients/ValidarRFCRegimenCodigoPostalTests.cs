/*
 * Checks the RFC, regime and postal code validator against a LocalServer. The RFC and postal code
 * go in the query of /validarfc/v2 and the contract credentials go as Basic auth. codigo and
 * descripcion come back through getCodigo and getMensaje.
 */
using APIValidarRFCRegimenCodigoPostal.src.Impl;
using APIValidarRFCRegimenCodigoPostal.src.Models;
using System.Text;
using System.Web;
using Xunit;

namespace Tests.Clients
{
    public class ValidarRFCRegimenCodigoPostalTests
    {
        [Fact]
        public void ConsultarSendsRfcNameAndPostalCodeAndReadsTheAnswer()
        {
            using (var server = new LocalServer("VALIDARRFC_REGIMEN_URL", r => LocalServer.Answer(200, "{\"codigo\":\"V01\",\"descripcion\":\"RFC, nombre y código postal coinciden\"}")))
            {
                var parametros = new ParametrosValidarRFCRegimenCodigoPostal { RFC = "AAA010101AAA", Nombre = "EMPRESA DEMO", CodigoPostal = "06000" };
                IValidarRFCRegimenCodigoPostal resultado = new ValidarRFCRegimenCodigoImpl().consultar(new Credenciales("CONTRATO", "secreto"), parametros);

                Assert.Equal("V01", resultado.getCodigo());
                Assert.Equal("RFC, nombre y código postal coinciden", resultado.getMensaje());
                var query = HttpUtility.ParseQueryString(server.Requests[0].Url.Query);
                Assert.Equal("/validarfc/v2", server.Requests[0].Url.AbsolutePath);
                Assert.Equal("AAA010101AAA", query["rfc"]);
                Assert.Equal("06000", query["domicilio_fiscal"]);
                // The expected header is built the standard Basic way: Base64 of the user, a colon
                // and the password, in ASCII.
                Assert.Equal("Basic " + System.Convert.ToBase64String(Encoding.ASCII.GetBytes("CONTRATO:secreto")), server.Requests[0].Headers["Authorization"]);
            }
        }
    }
}
