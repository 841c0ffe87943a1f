/*
 * Declares a private-key holder that returns a Chilkat PrivateKey and a folio string.
 */
using Chilkat;

namespace Negocio.src.Certificados.EFirma
{
    public interface ICertificadoKey
    {
        string getFolioModulo();
        PrivateKey getPrivateKey();
    }
}
