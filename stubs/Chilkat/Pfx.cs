// Stand-in for Chilkat's Pfx (outside code that no registry serves): builds, saves and reads
// PKCS#12 files with BouncyCastle; the certificates are framework X509Certificate2 objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Chilkat
{
    public class Pfx
    {
        private readonly List<Cert> _certificados = new List<Cert>();
        private PrivateKey _llave;

        public string LastErrorText { get; private set; } = "";

        /// <summary>
        /// includeChain is ignored and only this certificate is added, while Chilkat also adds its
        /// chain when the flag is true.
        /// </summary>
        public bool AddCert(Cert cert, bool includeChain)
        {
            if (cert?.Certificado == null)
            {
                LastErrorText = "Certificado vacío";
                return false;
            }
            _certificados.Add(cert);
            return true;
        }

        /// <summary>
        /// La llave queda ligada a la cadena dada; sus certificados se agregan si faltan.
        /// </summary>
        public bool AddPrivateKey(PrivateKey privKey, CertChain chain)
        {
            if (privKey?.Llave == null)
            {
                LastErrorText = "Llave vacía";
                return false;
            }
            _llave = privKey;
            foreach (Cert cert in chain.Certificados)
            {
                if (!_certificados.Any(c => c.Certificado.Thumbprint == cert.Certificado.Thumbprint))
                {
                    _certificados.Insert(0, cert);
                }
            }
            return true;
        }

        public bool ToFile(string password, string path)
        {
            try
            {
                Pkcs12Store almacen = new Pkcs12StoreBuilder().Build();
                X509CertificateParser lector = new X509CertificateParser();
                X509CertificateEntry[] cadena = _certificados.Select(c => new X509CertificateEntry(lector.ReadCertificate(c.Certificado.RawData))).ToArray();
                string alias = _certificados.Count > 0 ? _certificados[0].Certificado.Thumbprint : "llave";
                if (_llave != null)
                {
                    almacen.SetKeyEntry(alias, new AsymmetricKeyEntry(_llave.Llave), cadena);
                }
                else
                {
                    for (int i = 0; i < cadena.Length; i++)
                    {
                        almacen.SetCertificateEntry(alias + i, cadena[i]);
                    }
                }
                using (FileStream salida = File.Create(path))
                {
                    almacen.Save(salida, (password ?? "").ToCharArray(), new SecureRandom());
                }
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        public bool LoadPfxFile(string path, string password)
        {
            try
            {
                Pkcs12Store almacen = new Pkcs12StoreBuilder().Build();
                using (FileStream entrada = File.OpenRead(path))
                {
                    almacen.Load(entrada, (password ?? "").ToCharArray());
                }
                _certificados.Clear();
                _llave = null;
                foreach (string alias in almacen.Aliases.Cast<string>().ToList())
                {
                    if (almacen.IsKeyEntry(alias))
                    {
                        PrivateKey llave = new PrivateKey();
                        llave.cargar(almacen.GetKey(alias).Key);
                        _llave = llave;
                        foreach (X509CertificateEntry entrada in almacen.GetCertificateChain(alias) ?? new X509CertificateEntry[0])
                        {
                            agregar(entrada);
                        }
                    }
                    else if (almacen.IsCertificateEntry(alias))
                    {
                        agregar(almacen.GetCertificate(alias));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Los certificados y, si la hay, la llave privada sin cifrar (PKCS#8) en PEM.
        /// </summary>
        public string ToPem()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Cert cert in _certificados)
            {
                sb.Append(Pem.Texto("CERTIFICATE", cert.Certificado.RawData));
            }
            if (_llave != null)
            {
                sb.Append(Pem.Texto("PRIVATE KEY", PrivateKeyInfoFactory.CreatePrivateKeyInfo(_llave.Llave).GetDerEncoded()));
            }
            return sb.ToString();
        }

        private void agregar(X509CertificateEntry entrada)
        {
            byte[] der = entrada.Certificate.GetEncoded();
            Cert cert = new Cert();
            cert.cargar(der);
            if (!_certificados.Any(c => c.Certificado.Thumbprint == cert.Certificado.Thumbprint))
            {
                _certificados.Add(cert);
            }
        }
    }
}
