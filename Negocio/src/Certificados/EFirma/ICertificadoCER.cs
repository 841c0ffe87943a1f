/*
 * Declares a certificate holder built on Chilkat's Cert and CertChain types. It covers loading
 * from its own source or from PEM text, validity dates, serial number, subject RFC and a Base64
 * PEM form.
 */
using Chilkat;

namespace Negocio.src.Certificados.EFirma
{
    public interface ICertificadoCER
    {
        CertChain getCertChain();

        System.DateTime getFecheInicio();
        System.DateTime getFinVigencia();
        string getFolioModulo();

        string getNumeroSerie();
        string getPEMToBase64();
        string getSujectRFC();
        Cert getCer();
        bool isDalrozo();
        void isExpirado();
        void loadCer();
        void loadCerPem(string pem);
    }
}
