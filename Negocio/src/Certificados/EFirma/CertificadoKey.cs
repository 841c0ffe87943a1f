/*
 * Loads an encrypted PKCS#8 private key from a path and password as soon as it is built. Any load
 * failure, whether a bad password or an unreadable file, is reported as KeyException "Contraseña
 * incorrecta". It exposes the key's modulus, in the same form as CertificadoCER.getFolioModulo,
 * and the Chilkat key itself.
 */
using System;
using Chilkat;
using Common.src.Model.Certificados;
using Common.src.Utilerias.Security;
using System.Xml.Linq;

namespace Negocio.src.Certificados.EFirma
{
    public class CertificadoKey : ICertificadoKey
    {
        private PrivateKey ChilkatKey;
        private String _path = "";
        private String _password = "";
        public CertificadoKey(String path, String password)
        {
            _path = path;
            _password = password;
            ChilkatKey = new PrivateKey();
            loadKey();
        }

        private void loadKey() {
            if (!ChilkatKey.LoadPkcs8EncryptedFile(_path, _password))
            {
                throw new KeyException("Contraseña incorrecta");
            }
        }
        public string getFolioModulo()
        {
            XElement xelement = XElement.Parse(ChilkatKey.GetXml());
            return xelement.Element("Modulus").Value.ToString();
        }

        public PrivateKey getPrivateKey()
        {
            return ChilkatKey;
        }
    }
}
