/*
 * Returns the T rows kept under one procedencia value as a sequence.
 */
using System.Collections.Generic;

namespace Common.src.Contratos.CRUD
{
    public interface IFindListProcedencia<T>
    {
        IEnumerable<T> findAllProcedencia(string procedencia);
    }
}
