// Stand-in for Chilkat's PrivateKey (outside code that no registry serves): loads an encrypted
// PKCS#8 key (the e.firma .key) through BouncyCastle and keeps it as framework RSA parameters.
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace Chilkat
{
    public class PrivateKey
    {
        internal RsaPrivateCrtKeyParameters Llave { get; private set; }

        public string LastErrorText { get; private set; } = "";

        public bool LoadPkcs8EncryptedFile(string path, string password)
        {
            try
            {
                AsymmetricKeyParameter llave = PrivateKeyFactory.DecryptKey((password ?? "").ToCharArray(), File.ReadAllBytes(path));
                return cargar(llave);
            }
            catch (Exception ex)
            {
                LastErrorText = ex.Message;
                return false;
            }
        }

        internal bool cargar(AsymmetricKeyParameter llave)
        {
            Llave = llave as RsaPrivateCrtKeyParameters;
            if (Llave == null)
            {
                LastErrorText = "La llave no es RSA";
                return false;
            }
            LastErrorText = "";
            return true;
        }

        /// <summary>
        /// La llave como XML RSAKeyValue (Modulus, Exponent y las partes privadas).
        /// </summary>
        public string GetXml()
        {
            RSAParameters parametros = DotNetUtilities.ToRSAParameters(Llave);
            return Pem.XmlRsa(parametros, true);
        }
    }
}
