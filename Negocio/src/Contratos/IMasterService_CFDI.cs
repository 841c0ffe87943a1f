/*
 * Adds to IMasterServiceTemp a delete keyed by uuid and origin together, and a bulk delete by
 * origin alone.
 */
using Common.src.Entidades;
using Negocio.Contractos;

namespace Negocio.src.Contratos
{
    public interface IMasterService_CFDI<T, C> :
        IMasterServiceTemp<T,C>
    {
        bool delete(string uuid, string procedencia);
        bool deleteByProcedencia(string procedencia);
    }
}
