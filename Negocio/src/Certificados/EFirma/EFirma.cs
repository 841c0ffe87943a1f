/*
 * Turns either a .cer/.key pair or an existing .pfx into an EmpresaFIELModel. load first decrypts
 * the stored password with EncryptAESHelp. It then branches on whether a PFX path was given.
 * Without one, it checks the file extensions, loads the certificate and key, fills CerModel and
 * KeyModel, and writes a new .pfx named after the subject RFC into _pathCertificadoPFX. With one,
 * it opens that .pfx, reloads the certificate from its PEM to read the RFC, and blanks the
 * .cer/.key paths. Every exception is rethrown as a plain Exception with the same message, so
 * callers cannot tell CertException from KeyException.
 */
using System;
using System.IO;
using Chilkat;
using Common.src.Model.Certificados;
using Common.src.Utilerias.Security;

namespace Negocio.src.Certificados.EFirma
{
    /*
     * Clase que genera el objeto de carga del certificado, a partir de Chilkat
     */
    public class EFirma : IEFirma
    {
        private static String EXTENSION_KEY = ".key";
        private static String EXTENSION_PFX = ".pfx";
        private static String EXTENSION_CER = ".cer";
        private String _pathCert;
        private String _pathKey;
        private readonly String _pathCertificadoPFX;
        private readonly String _pathPFX;
        private readonly String _rfcEmpresa;
        private readonly String _password;
        private ICertificadoCER _cerfificadoCer;
        private ICertificadoKey _certificadoKey;

        /// <summary>
        /// Injected certificate objects are replaced inside load: the .cer branch builds both anew,
        /// and the .pfx branch builds a new certificate and does not use the key.
        /// </summary>
        public EFirma(String pathCert, String pathKey, String password, String pathCertificadoPFX, String pathPFX = null, String rfcEmpresa =null, ICertificadoCER cerfificadoCer = null, ICertificadoKey certificadoKey = null)
        {
            _pathCert = pathCert;
            _pathKey = pathKey;
            _pathCertificadoPFX = pathCertificadoPFX;
            _pathPFX = pathPFX;
            _rfcEmpresa = rfcEmpresa;
            _password = password;
            _cerfificadoCer = cerfificadoCer;
            _certificadoKey = certificadoKey;
            _cerfificadoCer = cerfificadoCer;
            _certificadoKey = certificadoKey;
        }

        public EmpresaFIELModel load()
        {
            EmpresaFIELModel empresaFirma = new EmpresaFIELModel();
            String passwordDecrypt = "";
            CerModel firmaCER = null;
            KeyModel firmaKEY = null;
            String pathPFX = "";
            String rfc = "";
            String noCertificado = "";
            try
            {
                //desincriptando contraseña 
                if (_password != "") {
                    passwordDecrypt = EncryptAESHelp.DecryptKey(_password);
                }
                //validando que sea un FIEL
                if (String.IsNullOrWhiteSpace(_pathPFX))
                {
                    isPathCert();
                    isPathKey();
                    _cerfificadoCer = new CertificadoCER(_pathCert);
                    _certificadoKey = new CertificadoKey(_pathKey, passwordDecrypt);
                    firmaCER = new CerModel
                    {
                        FechaInicio = _cerfificadoCer.getFecheInicio(),
                        FechaFinal = _cerfificadoCer.getFinVigencia(),
                        Folio = _cerfificadoCer.getFolioModulo(),
                        NumeroCertificado = _cerfificadoCer.getNumeroSerie(),
                        RFC = _cerfificadoCer.getSujectRFC()
                    };
                    // Stores the still-encrypted password, not the decrypted one, and leaves
                    // NumeroCertificado empty.
                    firmaKEY = new KeyModel
                    {
                        Password = _password,
                        Folio = _certificadoKey.getFolioModulo(),
                        NumeroCertificado = ""
                    };
                    //crea el pfx 
                    pathPFX = System.IO.Path.Combine(_pathCertificadoPFX,_cerfificadoCer.getSujectRFC()+".pfx");
                    Pfx pfxFirma = new Pfx();
                    // The certificate is added with its chain, and the private key is attached
                    // with that same chain so the .pfx holds a complete identity.
                    pfxFirma.AddCert(_cerfificadoCer.getCer(), true);
                    pfxFirma.AddPrivateKey(_certificadoKey.getPrivateKey(), _cerfificadoCer.getCertChain());
                    if (!pfxFirma.ToFile(passwordDecrypt, pathPFX)) {
                        throw new CertException("No se pudo guardar el archivo .pfx");
                    }
                    String textoPem = pfxFirma.ToPem();
                    rfc = firmaCER.RFC;
                    noCertificado = firmaCER.NumeroCertificado;
                }
                else
                {
                    isPathPFX();
                    Pfx pfxFirma = new Pfx();
                    // Any load failure, including a damaged file, is reported as a wrong password.
                    if (!pfxFirma.LoadPfxFile(_pathPFX, passwordDecrypt)) {
                        throw new KeyException("Contraseña incorrecta");
                    }

                    String textoPem = pfxFirma.ToPem();
                    pathPFX = _pathPFX;
                    rfc = _rfcEmpresa;
                    // The RFC in the result comes from the certificate inside the .pfx, read
                    // through a PEM round trip into a fresh CertificadoCER.
                    _cerfificadoCer = new CertificadoCER();
                    _cerfificadoCer.loadCerPem(textoPem);
                    rfc = _cerfificadoCer.getSujectRFC();
                    //no debe ser una firma no debe cargar key ni cer 
                    _pathCert = "";
                    _pathKey = ""; 
                }


                empresaFirma.PathCerFull = _pathCert;
                empresaFirma.PathKeyFull = _pathKey;
                // The model keeps the encrypted password, matching what the caller passed in.
                empresaFirma.Password = _password;
                empresaFirma.Cer = firmaCER;
                empresaFirma.Key = firmaKEY;
                empresaFirma.NumeroCertificado = noCertificado; 
                empresaFirma.PathPxfFull = pathPFX;
                empresaFirma.RFC = rfc;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return empresaFirma;
        }



        /*
         * Valida que el archivo 
         * que se pretende cargar sea un .cer
         */
        private void isPathCert() {
            // Uses Contains, not EndsWith, so the extension may appear anywhere in the path. Only
            // all-lowercase or all-uppercase forms pass, so ".Cer" is rejected.
            if (!_pathCert.Contains(EXTENSION_CER) && !_pathCert.Contains(EXTENSION_CER.ToUpper())) {
                throw new CertException("El archivo que está tratando de cargar no es un .cer");
            }
        }

        /*
         * Valida que el archivo que se preteden
         * cargar sea un .key
         */
        private void isPathKey() {
            if (!_pathKey.Contains(EXTENSION_KEY) && !_pathKey.Contains(EXTENSION_KEY.ToUpper())) {
                throw new CertException("El archivo que está tratando de cargar no es un .key");
            }
        }

        /*
         * Valida que el archivo que
         * se pretende cargar sea un .pfx
         */
        private void isPathPFX()
        {
            if (!_pathPFX.Contains(EXTENSION_PFX) && !_pathPFX.Contains(EXTENSION_PFX.ToUpper()))
            {
                throw new CertException("El archivo que está tratando de cargar no es un .pfx");
            }
        }
    }
}
