/*
 * Looks up one result of the type parameter from three strings: UUIDRelacion, UUID and
 * TipoProcedencia.
 */
namespace Negocio.src.Contratos.CRUD
{
    public interface IGetUUIDRelacionUUIDProcedencia<T>
    {
        T getListByUUIDRelacionAndUUIDAndProcedenciaCFDI(string UUIDRelacion, string UUID, string TipoProcedencia);
    }
}
