// Stand-in for Chilkat's Cert (outside code that no registry serves): the members 018 calls,
// handing on to System.Security.Cryptography.X509Certificates.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace Chilkat
{
    public class Cert
    {
        internal X509Certificate2 Certificado { get; private set; }

        /// <summary>
        /// This holds only the exception message, where Chilkat fills it with a step-by-step log of
        /// the call.
        /// </summary>
        public string LastErrorText { get; private set; } = "";

        public bool LoadFromFile(string path)
        {
            try
            {
                return cargar(File.ReadAllBytes(path));
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Toma el primer bloque CERTIFICATE del texto PEM.
        /// </summary>
        public bool LoadPem(string pem)
        {
            try
            {
                byte[] der = Pem.Bloque(pem, "CERTIFICATE");
                if (der == null)
                {
                    LastErrorText = "El PEM no contiene un certificado";
                    return false;
                }
                return cargar(der);
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        internal bool cargar(byte[] datos)
        {
            Certificado = new X509Certificate2(datos);
            LastErrorText = "";
            return true;
        }

        /// <summary>
        /// Número de serie en hexadecimal.
        /// </summary>
        public string SerialNumber => Certificado.SerialNumber;

        /// <summary>
        /// El sujeto como "CN=..., O=..., OID.2.5.4.45=...", con los atributos sin nombre corto
        /// escritos por su OID.
        /// </summary>
        public string SubjectDN
        {
            get
            {
                X509Name nombre = X509Name.GetInstance(Asn1Object.FromByteArray(Certificado.SubjectName.RawData));
                System.Collections.IList oids = nombre.GetOidList();
                System.Collections.IList valores = nombre.GetValueList();
                List<string> partes = new List<string>();
                for (int i = 0; i < oids.Count; i++)
                {
                    partes.Add(nombreCorto(((DerObjectIdentifier)oids[i]).Id) + "=" + valores[i]);
                }
                return string.Join(", ", partes);
            }
        }

        public string SubjectOU
        {
            get
            {
                X509Name nombre = X509Name.GetInstance(Asn1Object.FromByteArray(Certificado.SubjectName.RawData));
                System.Collections.IList ou = nombre.GetValueList(X509Name.OU);
                return ou.Count > 0 ? (string)ou[0] : "";
            }
        }

        public bool Expired => DateTime.Now > Certificado.NotAfter;

        public DateTime ValidFrom => Certificado.NotBefore;

        public DateTime ValidTo => Certificado.NotAfter;

        /// <summary>
        /// El certificado DER en base64.
        /// </summary>
        public string GetEncoded()
        {
            return Convert.ToBase64String(Certificado.RawData);
        }

        public PublicKey ExportPublicKey()
        {
            using (RSA rsa = Certificado.GetRSAPublicKey())
            {
                return new PublicKey(rsa.ExportParameters(false));
            }
        }

        /// <summary>
        /// La cadena con el propio certificado: las autoridades no se buscan fuera.
        /// </summary>
        public CertChain GetCertChain()
        {
            CertChain cadena = new CertChain();
            cadena.Certificados.Add(this);
            return cadena;
        }

        private static string nombreCorto(string oid)
        {
            switch (oid)
            {
                case "2.5.4.3": return "CN";
                case "2.5.4.10": return "O";
                case "2.5.4.11": return "OU";
                case "2.5.4.6": return "C";
                case "2.5.4.8": return "ST";
                case "2.5.4.7": return "L";
                case "2.5.4.5": return "SERIALNUMBER";
                case "1.2.840.113549.1.9.1": return "E";
                default: return "OID." + oid;
            }
        }
    }

    /// <summary>
    /// Stand-in for Chilkat's CertChain: the certificates that go with a private key.
    /// </summary>
    public class CertChain
    {
        internal List<Cert> Certificados { get; } = new List<Cert>();

        public int NumCerts => Certificados.Count;
    }

    /// <summary>
    /// Stand-in for Chilkat's PublicKey: RSA public key as XML.
    /// </summary>
    public class PublicKey
    {
        private readonly RSAParameters _parametros;

        internal PublicKey(RSAParameters parametros)
        {
            _parametros = parametros;
        }

        public string GetXml()
        {
            return Pem.XmlRsa(_parametros, false);
        }
    }

    internal static class Pem
    {
        internal static byte[] Bloque(string pem, string tipo)
        {
            string inicio = "-----BEGIN " + tipo + "-----";
            string fin = "-----END " + tipo + "-----";
            int i = pem.IndexOf(inicio, StringComparison.Ordinal);
            if (i < 0)
            {
                return null;
            }
            i += inicio.Length;
            int j = pem.IndexOf(fin, i, StringComparison.Ordinal);
            return Convert.FromBase64String(pem.Substring(i, j - i).Replace("\r", "").Replace("\n", "").Trim());
        }

        internal static string Texto(string tipo, byte[] der)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("-----BEGIN ").Append(tipo).Append("-----\r\n");
            string b64 = Convert.ToBase64String(der);
            for (int i = 0; i < b64.Length; i += 64)
            {
                sb.Append(b64.Substring(i, Math.Min(64, b64.Length - i))).Append("\r\n");
            }
            sb.Append("-----END ").Append(tipo).Append("-----\r\n");
            return sb.ToString();
        }

        internal static string XmlRsa(RSAParameters p, bool privada)
        {
            StringBuilder sb = new StringBuilder("<RSAKeyValue>");
            sb.Append("<Modulus>").Append(Convert.ToBase64String(p.Modulus)).Append("</Modulus>");
            sb.Append("<Exponent>").Append(Convert.ToBase64String(p.Exponent)).Append("</Exponent>");
            if (privada)
            {
                sb.Append("<P>").Append(Convert.ToBase64String(p.P)).Append("</P>");
                sb.Append("<Q>").Append(Convert.ToBase64String(p.Q)).Append("</Q>");
                sb.Append("<DP>").Append(Convert.ToBase64String(p.DP)).Append("</DP>");
                sb.Append("<DQ>").Append(Convert.ToBase64String(p.DQ)).Append("</DQ>");
                sb.Append("<InverseQ>").Append(Convert.ToBase64String(p.InverseQ)).Append("</InverseQ>");
                sb.Append("<D>").Append(Convert.ToBase64String(p.D)).Append("</D>");
            }
            sb.Append("</RSAKeyValue>");
            return sb.ToString();
        }
    }
}
