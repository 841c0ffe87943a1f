/*
 * Wraps a Chilkat Cert loaded either from a .cer file or from a PEM string, and reads identity
 * data from it: validity dates, decimal serial number, public-key modulus, RFC from the subject,
 * encoded form and chain. The path constructor loads at once and throws CertException carrying
 * Chilkat's LastErrorText when loading fails. The parameterless constructor leaves the certificate
 * empty, so loadCerPem has to run before any getter. isExpirado and isDalrozo report by throwing
 * CertException rather than by returning a result.
 */
using Chilkat;
using Common.src.Model.Certificados;
using Common.src.Utilerias.Security;
using System;
using System.Globalization;
using System.Numerics;
using System.Text;
using System.Xml.Linq;

namespace Negocio.src.Certificados.EFirma
{
    /*
     * Clase que se encarga de obtener los datos del Cer del certificad
     * los datos que captura son: 
     * FechaInicio de Vigencia
     * FechaFin de Vigencia
     * Folio 
     * NoCertificado
     * RFC 
     */
    public class CertificadoCER : ICertificadoCER
    {
        /// <summary>
        /// Set only by the path constructor; after the parameterless constructor it is null, so
        /// loadCer then has no file to load.
        /// </summary>
        private readonly string path;
        private Cert ChilkatCer;
        private String numeroCerficado = "";
        public CertificadoCER(String path)
        {
            this.path = path;
            ChilkatCer = new Cert();
            loadCer();
        }

        public CertificadoCER() {
            this.ChilkatCer = new Cert();
        }

        public void loadCer() {
            if (!ChilkatCer.LoadFromFile(path))
            {
                throw new CertException(ChilkatCer.LastErrorText);
            }
        }

        public void loadCerPem(String pem) {
            if (!ChilkatCer.LoadPem(pem)) {
                throw new CertException(ChilkatCer.LastErrorText);
            }
        }

        /// <summary>
        /// Chilkat gives the serial as hexadecimal text, and BigInteger.Parse with HexNumber turns
        /// it into its decimal string; for example "1A" becomes "26".
        /// </summary>
        private String extraerSerialNumber()
        {
            String numeroCertificado = "";
            byte[] bytes = Encoding.ASCII.GetBytes(ChilkatCer.SerialNumber);
            String converted = Encoding.UTF8.GetString(bytes);
            numeroCertificado = BigInteger.Parse(ChilkatCer.SerialNumber, NumberStyles.HexNumber).ToString();
            return numeroCertificado;
        }

        /// <summary>
        /// Splits the subject DN on commas and keeps the last part containing OID.2.5.4.45. The
        /// prefix "OID.2.5.4.45=" is 13 characters, so Substring(13, 13) takes the 13 characters
        /// after it, and Trim drops trailing spaces. A part shorter than 26 characters, including
        /// the empty string when no part matched, makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private String extractRFCSuject(){
            string[] parts = ChilkatCer.SubjectDN.Split(',');
            String rfc = "";
            foreach (string part in parts)
            {
                if (part.Contains("OID.2.5.4.45")) {
                    rfc = part.Trim();
                }
            }
            String rfcCapturado = rfc.Substring(13, 13);
            return rfcCapturado.Trim();
        }

        /// <summary>
        /// Returns nothing on success; an expired certificate surfaces only as a CertException.
        /// </summary>
        public void isExpirado() {
            if (ChilkatCer.Expired) {
                throw new CertException("Certificado ¡EXPIRADO! por favor cargue otro certificado");
            }
        }

        /// <summary>
        /// Never returns true: a non-empty SubjectOU throws CertException, and otherwise the result
        /// is false.
        /// </summary>
        public bool isDalrozo() {
            bool isDalrozo = false;
            if (ChilkatCer.SubjectOU.Length != 0)
            {
                throw new CertException("El certificado que intentas cargar es una Key, por favor cargar la e.Firma");
            }
            return isDalrozo;
        }

        public string getPEMToBase64()
        {
            return ChilkatCer.GetEncoded();
        }

        /// <summary>
        /// Reads the Modulus element from the public key's XML export.
        /// CertificadoKey.getFolioModulo reads the same element from the private key, so the two
        /// values can be compared to pair a certificate with its key.
        /// </summary>
        public String getFolioModulo()
        {
            XElement xelement = XElement.Parse(ChilkatCer.ExportPublicKey().GetXml());
            return xelement.Element("Modulus").Value.ToString();
        }

        public string getNumeroSerie()
        {
            return this.extraerSerialNumber();
        }

        public string getSujectRFC()
        {
            return this.extractRFCSuject();
        }

        public DateTime getFecheInicio()
        {
            DateTime fechaInicio = ChilkatCer.ValidFrom;
            return fechaInicio; 
        }

        public DateTime getFinVigencia()
        {
            DateTime fechaInicio = ChilkatCer.ValidTo;
            return fechaInicio;
        }

        public CertChain getCertChain()
        {
            return ChilkatCer.GetCertChain();
        }

        public Cert getCer()
        {
            return ChilkatCer;
        }
    }
}
