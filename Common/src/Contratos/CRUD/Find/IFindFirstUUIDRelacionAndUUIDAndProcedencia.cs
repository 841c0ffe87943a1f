/*
 * Returns a single T matched on relation UUID, UUID and procedencia.
 */
namespace Common.src.Contratos.CRUD.Find
{
    public interface IFindFirstUUIDRelacionAndUUIDAndProcedencia<T>
    {
        T findByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
    }
}
