using Common.src.Enum;
using Common.Utilerias;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Negocio.src.Helpers
{
    /// <summary>
    /// Verifies an RSA signature in base64 over the UTF-8 bytes of the original string, using the
    /// public key of a base64-encoded X.509 certificate.
    /// </summary>
    public class SelloDigital
    {
        /*
         * Comprobar sello digital basado en el certificado y e la cadena original
         */

        public static bool validarSello(string sello, string certificado, string version, string cadenaOriginal, TipoSHA tipoSHA)
        {
            // A TipoSHA value other than SHA1 or SHA256 leaves this false, so the stamp is
            // reported as invalid.
            bool isValido = false;
            try
            {
                // These checks only throw when a value is both empty and longer than zero, so they
                // never throw; nulls and empty strings fail later in decoding or hashing.
                validarSello(sello);
                validarCeritificado(certificado);
                validarVersion(version);
                validarCadenaOriginal(cadenaOriginal);

                //paso sello para convertir a base64 encoding
                byte[] digitalStampBytes = Convert.FromBase64String(sello);
                byte[] originalStringBytes = Encoding.UTF8.GetBytes(cadenaOriginal);

                // consturctor para cargar certificate X509, with constructor technique
                byte[] originalCertificateBytes = Convert.FromBase64String(certificado);
                var X509Certificate = new X509Certificate2(originalCertificateBytes);

                //paso apublickey certificado para poder verificar el hashdata
                string publicKeyString =
                    X509Certificate.PublicKey.Key.ToXmlString(false);

                //Here we are using asymentric algoritm for compute ,create and verficate our hashdata
                
                AsymmetricAlgorithm rsaCryptoObject = AsymmetricAlgorithm.Create();
                //cargar publikkey in object crypto rsa
                rsaCryptoObject.FromXmlString(publicKeyString);
                //convert AsymmetricAlgorithm to RSACryptoServiceProvider ( rsacrytpo is the specific type of asymentric algoritm
                RSACryptoServiceProvider cryptoServiceProvider =
                    (RSACryptoServiceProvider)rsaCryptoObject;

                switch (tipoSHA)
                {
                    case TipoSHA.SHA1:
                        isValido = verifyHashSHA1(originalStringBytes, digitalStampBytes, cryptoServiceProvider);
                        break;

                    case TipoSHA.SHA256:
                        isValido =
                            verifyHashSHA256(originalStringBytes, digitalStampBytes, cryptoServiceProvider);
                        break;
                }
            }
            catch (Exception e)
            {
                // Rethrows with only the message, so the original exception type and stack trace
                // are lost to callers.
                throw new Exception(e.Message);
            }

            return isValido;
        }


        private static bool verifyHashSHA256(byte[] cadena_byte, byte[] sello_byte, RSACryptoServiceProvider rsa)
        {
            bool isValido = false;
            try
            {
                //In order to ensure that you obtain the same cryptographic result 
                //on all platforms, you must use PKCS#1. No special action is required when using RSACryptoServiceProvider
                //and RSACng, as both use PKCS#1 1.5 hashes by default. However, when
                //using RSAOpenSSL, you must specify RSASignaturePadding.Pkcs1
                SHA256CryptoServiceProvider sha256Cryptography = new SHA256CryptoServiceProvider();

                //compute a secury hash https://learn.microsoft.com/en-us/dotnet/api/system.security.cryptography.sha256?view=net-7.0
                byte[] hashComputeOriginalBytes = sha256Cryptography.ComputeHash(cadena_byte);
                //Gets the OID (object identifier) associated with the specific hash algorithm
                //we compare every element with our original hashvalue
                isValido = rsa.VerifyHash(hashComputeOriginalBytes,
                    CryptoConfig.MapNameToOID("SHA256"), sello_byte);
            }
            catch (Exception e)
            {
                throw;
            }

            return isValido;
        }

        private static bool verifyHashSHA1(byte[] cadena_byte, byte[] sello_byte, RSACryptoServiceProvider rsa)
        {
            bool isValido = false;

            try
            {
                SHA1CryptoServiceProvider sha1Cryptography = new SHA1CryptoServiceProvider();
                byte[] hashComputeOriginalBytes = sha1Cryptography.ComputeHash(cadena_byte);
                isValido = rsa.VerifyHash(hashComputeOriginalBytes,
                    CryptoConfig.MapNameToOID("SHA1"), sello_byte);
            }
            catch (Exception e)
            {
                throw;
            }

            return isValido;
        }

        private static void validarSello(string sello)
        {
            if (string.IsNullOrEmpty(sello) && sello.Length > 0) throw new ArgumentNullException("Sello no declarado.");
        }

        private static void validarCeritificado(string certificado)
        {
            if (string.IsNullOrEmpty(certificado) && certificado.Length > 0)
                throw new ArgumentNullException("Certificado no declarado.");
        }

        private static void validarVersion(string version)
        {
            if (string.IsNullOrEmpty(version) && version.Length > 0)
                throw new ArgumentNullException("versión no declarado.");
        }

        private static void validarCadenaOriginal(string cadenaOriginal)
        {
            if (string.IsNullOrEmpty(cadenaOriginal) && cadenaOriginal.Length > 0)
                throw new ArgumentNullException("Cadena original no declarado.");
        }
    }
}
