/*
 * Tests the phone validation client. With a LocalServer it checks the number and country sent in
 * the query string, and the validity, carrier and line type read back. With the variable pointing
 * at an unreachable port it checks which error escapes.
 */
using System.Web;
using ValidadorNumeroTelefonico.src;
using ValidadorNumeroTelefonico.src.Impl.Contractos;
using Xunit;

namespace Tests.Clients
{
    public class ValidadorNumeroTelefonicoTests
    {
        [Fact]
        public void ConsultaSendsNumberAndCountryAndReadsTheLine()
        {
            string answer = "{\"valid\":true,\"number\":\"525512345678\",\"local_format\":\"5512345678\",\"international_format\":\"+525512345678\","
                + "\"country_name\":\"Mexico\",\"location\":\"Ciudad de Mexico\",\"carrier\":\"Telcel\",\"line_type\":\"mobile\"}";
            using (var server = new LocalServer("TELEFONO_URL", r => LocalServer.Answer(200, answer)))
            {
                IConsulta consulta = new ConsultaTelefono().consulta(new Parametro { telefono = new Telefono("5512345678"), tipoPais = TipoPais.MX });

                var query = HttpUtility.ParseQueryString(server.Requests[0].Url.Query);
                Assert.Equal("5512345678", query["number"]);
                Assert.Equal("MX", query["country_code"]);
                Assert.True(consulta.isvalido());
                Assert.Equal("Telcel", consulta.getPortador());
                Assert.Equal("mobile", consulta.getTipoLinea());
            }
        }

        /// <summary>
        /// With the service unreachable the caller gets the network error, not a null reference.
        /// </summary>
        [Fact]
        public void ConsultaWithTheServiceDownRaisesTheNetworkError()
        {
            // Port 1 on loopback normally has no listener, so the connection is refused and no
            // LocalServer is needed.
            System.Environment.SetEnvironmentVariable("TELEFONO_URL", "http://127.0.0.1:1");
            try
            {
                Assert.Throws<System.Net.WebException>(() => new ConsultaTelefono().consulta(new Parametro { telefono = new Telefono("5512345678"), tipoPais = TipoPais.MX }));
            }
            finally
            {
                // Cleared in finally, so a failing assert does not leave the dead URL for later
                // tests that read this variable.
                System.Environment.SetEnvironmentVariable("TELEFONO_URL", null);
            }
        }
    }
}
