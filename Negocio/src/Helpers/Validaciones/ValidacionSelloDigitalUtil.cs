/*
 * Checks a CFDI's digital seal against its certificate. The constructor stores the invoice object,
 * the stylesheet directory and the XML file path. validar reads the version, certificate and seal
 * from the invoice, builds the original string from the XML file and passes everything to
 * SelloDigital.validarSello. IsValido and Mensaje hold the outcome, so validar must run before
 * they are read.
 */
using System.Xml.Xsl;
using Common.src.Enum;
using CFDI.src;
using System.IO;
using Common.Utilerias;

namespace Negocio.src.Helpers.Validaciones
{
    public class ValidacionSelloDigitalUtil
    {
        private readonly Comprobante comprobante;
        private readonly string _pathXSLTtDir;
        private readonly string PATH_XML;
        /// <summary>
        /// Stays false until validar finishes, so reading IsValido before calling validar reports
        /// an invalid seal.
        /// </summary>
        private bool isValido = false;
        /// <summary>
        /// Stays empty when the seal is valid; only a failed check writes a message.
        /// </summary>
        private string mensaje = "";

        public ValidacionSelloDigitalUtil(Comprobante comprobante, string pathXSLTtDir,
            string pathXML)
        {
            this.comprobante = comprobante;
            _pathXSLTtDir = pathXSLTtDir;
            PATH_XML = pathXML;
        }

        //Validar Sello
        public void validar()
        {
            string cadenaOriginal = "";
            string sello = "";
            string certificado = "";
            string version = "";
            TipoSHA shaVersion = TipoSHA.SHA256;
            string cadenaOriginalXSLT = "";
            string pathXSLT = "";
            // Selects the original-string XSLT and digest by CFDI version: 3.3 and 4.0 use
            // SHA-256, while 3.2 and 3.0 use SHA-1.
            version = comprobante.getVersion();
            certificado = comprobante.getCertificado();
            sello = comprobante.getSello();
            if (version == "3.3")
            {
                pathXSLT = Path.Combine(_pathXSLTtDir, "Sello\\3.3\\cadenaoriginal_3_3.xslt");
                shaVersion = TipoSHA.SHA256;
            }
            else if (version == "3.2")
            {
                pathXSLT = Path.Combine(_pathXSLTtDir, "Sello\\3.2\\cadenaoriginal_3_2.xslt");
                shaVersion = TipoSHA.SHA1;
            }
            else if (version == "3.0")
            {
                pathXSLT = Path.Combine(_pathXSLTtDir, "Sello\\3.0\\cadenaoriginal_3_0.xslt");
                shaVersion = TipoSHA.SHA1;
            }
            else if (version == "4.0")
            {
                pathXSLT = Path.Combine(_pathXSLTtDir, "Sello\\4.0\\cadenaoriginal_4_0.xslt");
                shaVersion = TipoSHA.SHA256;
            }
            // For any other version the path stays empty while SHA-256 remains the default, so the
            // original-string transform receives no stylesheet.
            cadenaOriginalXSLT = pathXSLT;
            // The original string comes from the file at PATH_XML, not from the comprobante
            // object, while the seal and certificate come from the object, so both must describe
            // the same document.
            cadenaOriginal = Common.Utilerias.CadenaOrinal.getCadenaOriginalCFDI(
                PATH_XML, cadenaOriginalXSLT);

            // Verification exceptions propagate from here; isValido is set only when verification
            // completes.
            isValido =
                SelloDigital.validarSello(sello, certificado, version, cadenaOriginal, shaVersion);

            // Mensaje is written only on failure and never cleared, so after a failed call it
            // keeps the failure text even if a later call succeeds.
            if (!isValido)
                mensaje = string.Format("Sello inválido");
        }

        public string Mensaje => mensaje;

        public bool IsValido => isValido;
    }
}
