/*
 * Synchronously returns a single T matched on UUID text and procedencia.
 */
namespace Common.src.Contratos.CRUD.Find
{
    public interface IFindFirstUUIDAndProcedencia<T>
    {
        T findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
