/*
 * Returns a sequence of T rows matched on three values: relation UUID, UUID and procedencia.
 */
using System.Collections.Generic;

namespace Common.src.Contratos.CRUD.Find
{
    public interface IFindListUUIDRelacionAndProcedencia<T>
    {
        IEnumerable<T> findAnyByUUIRelacionAndUUIDAndProcedencia(string UUIDRelacion, string UUID, string procedencia);
    }
}
