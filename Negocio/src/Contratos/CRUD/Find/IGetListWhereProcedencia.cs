/*
 * Synchronous listing of items for a given procedencia string.
 */
using System.Collections.Generic;

namespace Negocio.src.Contratos.CRUD.Find
{
    public interface IGetListWhereProcedencia<T>
    {
        IEnumerable<T> getAllProcedenciaCFDI(string procedencia);
    }
}
