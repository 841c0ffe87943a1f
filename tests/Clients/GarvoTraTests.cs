/*
 * Runs the client against a LocalServer that answers every request with a fixed status and JSON
 * body and records each request it receives. The first test checks that a refused login raises the
 * service's own error text and posts the expected form fields. The second sends the login form
 * twice through a proxy that points back at the same server, once synchronously and once
 * asynchronously.
 */
using DrariVex;
using DrariVex.Impl;
using DrariVex.Impl.Http;
using DrariVex.Impl.Utils;
using GarvoTra;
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
                // Assert.Throws passes only if the thrown type is exactly Exception, not a
                // subclass.
                var ex = Assert.Throws<Exception>(() => new AuthenticationImp().login(new Credenciales { UserName = "AAA010101AAA", Password = "secreto" }));

                Assert.Equal("Usuario o password incorrecto", ex.Message);
                Assert.Equal("/drarivex/v2/login", server.Requests[0].Url.AbsolutePath);
                Assert.Contains("rfc=AAA010101AAA", server.Requests[0].Body);
                Assert.Contains("servicio=CSRN", server.Requests[0].Body);
            }
        }

        [Fact]
        public void PostThroughAProxySendsItsForm()
        {
            using (var server = new LocalServer("DRARIVEX_URL", r => LocalServer.Answer(200, "{\"token\":\"t\"}")))
            {
                // The proxy is the local server's own host and port, so proxied requests still
                // land in server.Requests.
                var proxy = new Proxy { IsProxy = true, Host = "127.0.0.1", Port = new Uri(server.Url).Port };
                Request request = new RequestFactory().newLoginRequest(new Credenciales { UserName = "AAA010101AAA", Password = "secreto" });
                request.setProxy(proxy);
                Assert.Equal(200, new UserAgent().open(request).Code);
                request = new RequestFactory().newLoginRequest(new Credenciales { UserName = "AAA010101AAA", Password = "secreto" });
                request.setProxy(proxy);
                Assert.Equal(200, new UserAgent().openAsync(request).GetAwaiter().GetResult().Code);
                // Requests[1] is the second request, so this checks the form sent by the
                // asynchronous call.
                Assert.Contains("rfc=AAA010101AAA", server.Requests[1].Body);
            }
        }
    }
}
