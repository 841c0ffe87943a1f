using DrariVex;
using DrariVex.Impl;
using System;
using Xunit;

namespace Tests.Clients
{
    public class GarvoTraTests
    {
        [Fact]
        public void LoginRefusedByTheServiceRaisesItsMessage()
        {
            using (var server = new LocalServer("DRARIVEX_URL", r => LocalServer.Answer(400, "{\"error\":\"Usuario o password incorrecto\"}")))
            {
                // A 400 answer must surface as an Exception carrying the service's error text.
                var ex = Assert.Throws<Exception>(() => new AuthenticationImp().login(new Credenciales { UserName = "AAA010101AAA", Password = "secreto" }));

                Assert.Equal("Usuario o password incorrecto", ex.Message);
                Assert.Equal("/drarivex/v2/login", server.Requests[0].Url.AbsolutePath);
                // The RFC is sent as rfc, along with a fixed servicio of CSRN.
                Assert.Contains("rfc=AAA010101AAA", server.Requests[0].Body);
                Assert.Contains("servicio=CSRN", server.Requests[0].Body);
            }
        }
    }
}
