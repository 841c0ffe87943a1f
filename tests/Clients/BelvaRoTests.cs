/*
 * Checks the registration client against a LocalServer that always refuses. registrar sends the
 * user, and isRegistro turns the service's MENSAJE into the exception message.
 */
using BelvaRo.src.Impl;
using System;
using System.Text;
using System.Web;
using Xunit;

namespace Tests.Clients
{
    public class BelvaRoTests
    {
        [Fact]
        public void RegistrarSendsTheUserAndRefusalRaisesTheServiceMessage()
        {
            using (var server = new LocalServer("BELVARO_URL", r => LocalServer.Answer(200, "{\"ERRORPROCESO\":\"301\",\"MENSAJE\":\"El RFC ya está registrado\"}")))
            {
                var registro = new IxneToImpl();
                registro.registrar(new Usuario { RFC = "AAA010101AAA", Email = "demo@example.com", Password = "secreto" });

                var ex = Assert.Throws<Exception>(() => registro.isRegistro());
                Assert.Equal("El RFC ya está registrado", ex.Message);
                // The user travels as Base64-encoded JSON in the jsonRegistro query parameter, so
                // it is decoded before the field checks.
                string json = Encoding.UTF8.GetString(Convert.FromBase64String(HttpUtility.ParseQueryString(server.Requests[0].Url.Query)["jsonRegistro"]));
                Assert.Contains("\"RFC\":\"AAA010101AAA\"", json);
                Assert.Contains("\"USER\":\"demo@example.com\"", json);
            }
        }
    }
}
