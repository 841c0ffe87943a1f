/*
 * Stands in for the SAT web services during tests. An HttpListener on a free loopback port is
 * served by a background thread that reads each request and records its SOAPAction, Authorization
 * header and body in Recibidos. It then writes back whatever the supplied function returns for
 * that action and body. Dispose closes the listener, which makes the blocking GetContext throw and
 * ends the thread. Two static helpers build throwaway e.firma material with BouncyCastle: a PFX,
 * or a .cer/.key pair written to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.Negocio
{
    /// <summary>
    /// HttpListener en 127.0.0.1 que contesta cada SOAPAction con la respuesta que le dé la prueba
    /// y guarda lo recibido.
    /// </summary>
    internal sealed class SatListener : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<string, string, string> _responder;
        /// <summary>
        /// Requests in arrival order; the authorization entry is null when the request had no
        /// Authorization header. Additions take a lock on the list itself.
        /// </summary>
        public readonly List<(string accion, string autorizacion, string cuerpo)> Recibidos = new List<(string, string, string)>();
        public string Url { get; }

        public SatListener(Func<string, string, string> responder)
        {
            _responder = responder;
            // Port 0 lets the OS pick a free port; the TcpListener is stopped right away so that
            // HttpListener can bind the same port.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            // HttpListener prefixes must end with "/", so the URL does too.
            Url = "http://127.0.0.1:" + puerto + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            // A background thread does not keep the test process alive if the listener is never
            // disposed.
            new Thread(atender) { IsBackground = true }.Start();
        }

        private void atender()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                // Close on Dispose makes GetContext throw, and the loop returns; this is the only
                // way the thread ends.
                try { ctx = _listener.GetContext(); } catch { return; }
                // Reads the whole body as UTF-8 before replying, so the recorded body is the
                // complete request.
                string cuerpo = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // The SOAPAction value usually arrives quoted, so the quotes are trimmed before
                // matching; a missing header becomes an empty string.
                string accion = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"');
                // The request is recorded before the reply is sent, so by the time the client has
                // its answer, the entry is already in Recibidos.
                lock (Recibidos) Recibidos.Add((accion, ctx.Request.Headers["Authorization"], cuerpo));
                byte[] salida = Encoding.UTF8.GetBytes(_responder(accion, cuerpo));
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(salida, 0, salida.Length);
                // Closing the response sends it and ends this exchange before the loop waits for
                // the next request.
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>
        /// e.firma de prueba: un certificado RSA autofirmado en PFX.
        /// </summary>
        public static byte[] PfxDePrueba(string password)
        {
            // Creates a new 2048-bit RSA key pair on each call, so every PFX is different.
            var generadorLlaves = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
            generadorLlaves.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new Org.BouncyCastle.Security.SecureRandom(), 2048));
            var llaves = generadorLlaves.GenerateKeyPair();
            var nombre = new Org.BouncyCastle.Asn1.X509.X509Name("CN=PRUEBA");
            var generador = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            // The serial number comes from the current ticks, and the certificate is valid from a
            // day ago to a year ahead, so it is already valid when used.
            generador.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.ValueOf(DateTime.Now.Ticks));
            generador.SetIssuerDN(nombre);
            generador.SetSubjectDN(nombre);
            generador.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generador.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generador.SetPublicKey(llaves.Public);
            var cert = generador.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WITHRSA", llaves.Private));
            var almacen = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().Build();
            // Stores the private key under the alias "efirma", with a chain of just the
            // self-signed certificate.
            almacen.SetKeyEntry("efirma", new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(llaves.Private), new[] { new Org.BouncyCastle.Pkcs.X509CertificateEntry(cert) });
            using (var salida = new MemoryStream())
            {
                // The PKCS#12 data is protected with the given password, which callers must pass
                // again when opening it (the test uses "clave").
                almacen.Save(salida, password.ToCharArray(), new Org.BouncyCastle.Security.SecureRandom());
                return salida.ToArray();
            }
        }

        /// <summary>
        /// e.firma de prueba como la entrega el SAT: el .cer (DER, con el RFC en el atributo
        /// 2.5.4.45) y el .key (PKCS#8 cifrado con la contraseña).
        /// </summary>
        public static void EFirmaDePrueba(string cerPath, string keyPath, string rfc, string password)
        {
            var generadorLlaves = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
            generadorLlaves.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(new Org.BouncyCastle.Security.SecureRandom(), 2048));
            var llaves = generadorLlaves.GenerateKeyPair();
            var nombre = new Org.BouncyCastle.Asn1.X509.X509Name(
                new System.Collections.ArrayList { Org.BouncyCastle.Asn1.X509.X509Name.CN, new Org.BouncyCastle.Asn1.DerObjectIdentifier("2.5.4.45") },
                new System.Collections.ArrayList { "EMPRESA DE PRUEBA", rfc + " / XAXX010101000" });
            var generador = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            generador.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.ValueOf(DateTime.Now.Ticks));
            generador.SetIssuerDN(nombre);
            generador.SetSubjectDN(nombre);
            generador.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generador.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generador.SetPublicKey(llaves.Public);
            var cert = generador.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WITHRSA", llaves.Private));
            // The .cer file is the certificate's DER encoding, with no PEM wrapping.
            File.WriteAllBytes(cerPath, cert.GetEncoded());
            // The key is stored as encrypted PKCS#8, using password-based SHA with 3-key triple
            // DES, a fixed 8-byte salt and 2048 iterations. Readers need the same password to
            // decrypt it.
            var llaveCifrada = Org.BouncyCastle.Pkcs.EncryptedPrivateKeyInfoFactory.CreateEncryptedPrivateKeyInfo(
                Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc.Id, password.ToCharArray(), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 2048, llaves.Private);
            File.WriteAllBytes(keyPath, llaveCifrada.GetEncoded());
        }
    }
}
