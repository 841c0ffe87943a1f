/*
 * Declares a single load operation that returns an EmpresaFIELModel.
 */
using Common.src.Model.Certificados;

namespace Negocio.src.Certificados.EFirma
{
    public interface IEFirma
    {
        EmpresaFIELModel load();
    }
}
