/*
 * Returns the T rows for a UUID text and procedencia as a sequence.
 */
using System.Collections.Generic;

namespace Common.src.Contratos.CRUD.Find
{
    public interface IFindListUUIDAndProcedencia<T>
    {
        IEnumerable<T> findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
